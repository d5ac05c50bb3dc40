using UnityEngine;

/// <summary>
/// A breakable floor piece. It loses resistance from hits, shows a cracked look at 100 or below,
/// and falls when no neighbour holds it.
/// </summary>
public class Surface : MonoBehaviour
{
    [SerializeField] private GameObject _smallExplosionEffect;
    [SerializeField] private GameObject _cayendoEffect;

    [SerializeField] private bool _fragmentoAutoSostenido; //lo que hace es que si es true el fragmento no hace el cudado el raycast
    [SerializeField] private bool _sinApoyo; // es el estado cuando la pieza no tiene un raycast 
    [SerializeField] private bool _indestructible;

    [SerializeField] private GameObject _fragmamentoNormal;
    [SerializeField] private GameObject _fragmamentoRoto;
    [SerializeField] private float _rayoUno;
    [SerializeField] private float _rayoDos;
    private CameraEffects _shake;

    [SerializeField] private float _resistencia = 300f;
    [SerializeField] private float _alturaRayo = 4.4f; //el rayo esta con desface al punto central, primero acomodas el x1 y desde el x1 te desface la distancia que tiene haste el punto central
    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
        if (!_indestructible)
        {
            _fragmamentoNormal.SetActive(true);
            _fragmamentoRoto.SetActive(false);
        }
        // Starts supported; the raycast check in the first Update decides if it is really
        // unsupported.
        _sinApoyo = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Support is checked before damage, so an unsupported piece falls even with resistance
        // left.
        AutoDetectCollision();
        if (_sinApoyo)//si se da condicion se destruye el propio gameobject
        {
            // Runs every frame while unsupported, so several delayed destroy calls pile up; after
            // the first one removes the object, the rest do not run.
            AutoDestroy();
        }
        if (!_indestructible)
        {
            ShowIssues();//muestra las partes rotas del fragmento cuando su vida es >100f
            Destroy();
        }
    }



    private void OnTriggerEnter2D(Collider2D other) //cuando el rayo de piso detecta un objeto con el tag pequeño meteoro se destruye ambos, y se resta vida al fragmento lo mismo si detecta un tag venenosey un tag gran meteoro
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();
        if (other.gameObject.tag == "SmallMeteor")
        {
            Destroy(other.gameObject);
            GameObject smallexplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            // SmallMeteor and Veneno objects must carry a DamageDealer or this throws.
            _resistencia -= damageDealer.GetDamage();
            _shake.CameraShake();
            Destroy(smallexplosion, 3.7f);
        }
        if (other.gameObject.tag == "Veneno")
        {
            Destroy(other.gameObject);
            GameObject smallexplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _resistencia -= damageDealer.GetDamage();
            _shake.CameraShake();
            Destroy(smallexplosion, 3.7f);
        }
        // A big meteor reaching the floor ends the game and is not destroyed here.
        if (other.gameObject.tag == "BigMeteor")
        {
            GameObject smallexplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _resistencia -= damageDealer.GetDamage();
            _shake.CameraShake();
            Destroy(smallexplosion, 3.7f);
            FindObjectOfType<ManagerScenes>().GameOver();
        }
    }

    private void AutoDetectCollision()
    {

        // Rays start at a fixed height _alturaRayo and are offset from the centre by _rayoUno and
        // _rayoDos, so they reach out past the piece's own edges toward its neighbours.
        Vector2 origin1 = new Vector2(transform.position.x + _rayoUno, _alturaRayo); // el tamaño del piso es de 1.570 y desde el centro el origen tiene que estar a la mitad;  0.25/0.2=0.357
        Vector2 origin2 = new Vector2(transform.position.x - _rayoDos, _alturaRayo); //origen de un rayo raycast es un punto desde donde se dibuja el raycast


        // Each ray is 0.5 units long; a neighbour farther away than that counts as missing.
        RaycastHit2D hitRight = Physics2D.Raycast(origin1, Vector2.right, 0.5f); //Raycast("Desde donde se hace cast","hacia donde se proyecta el rayo", "Longitud del rayo");
        Debug.DrawRay(origin1, Vector2.right * 0.5f, Color.green);

        RaycastHit2D hitLeft = Physics2D.Raycast(origin2, Vector2.left, 0.5f); //Raycast("Desde donde se hace cast","hacia donde se proyecta el rayo", "Longitud del rayo");
        Debug.DrawRay(origin2, Vector2.left * 0.5f, Color.red);

        // Self-supported pieces skip this check, so _sinApoyo stays false and they never fall for
        // lack of support.
        if (!_fragmentoAutoSostenido) //Si no hay auto sostenimiento, de que lado el objeto detecta la proyeccion del rayo, si detecta en la derecha no destruye el objeto. Y por el contrario si no detecta nadfa de ambos lados si destruye el objeto
        {
            // One neighbour on either side is enough to keep the piece up.
            if (hitRight.collider != null || hitLeft.collider != null)
            {

                _sinApoyo = false;
            }
            else if (hitRight.collider == null && hitLeft.collider == null)
            {
                _sinApoyo = true;
            }
        }

    }

    private void AutoDestroy()
    {
        // The 0.1 second delay gives the effect and destroy step a short lag after support is
        // lost.
        Invoke("AutoDestroyEffect", 0.1f);
    }
    private void AutoDestroyEffect()
    {
        GameObject _destrucction = Instantiate(_cayendoEffect, transform.position, Quaternion.identity);
        _shake.CameraShake();
        Destroy(_destrucction, 3.7f);
        Destroy(this.gameObject);
    }
    private void ShowIssues()
    {
        // The cracked model shows once resistance drops to 100 or below, for example after 200
        // damage taken from the default 300.
        if (_resistencia <= 100f)
        {
            _fragmamentoNormal.SetActive(false);
            _fragmamentoRoto.SetActive(true);
         
        }
      
    }

    private void Destroy()
    {
        // Checked every frame after ShowIssues, so a piece at zero resistance is removed in the
        // same Update.
        if (_resistencia <= 0)//si la resistencia del piso es negativor o cero, emit particulas y se destruye el piso
        {
            GameObject _destrucction = Instantiate(_cayendoEffect, transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(_destrucction, 3.7f);

            Destroy(this.gameObject);
        }
    }
}
