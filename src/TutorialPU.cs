/*
 * Drives a tutorial power-up that falls until a short downward raycast finds ground, which
 * advances the tutorial. Touching the player adds score and advances it again. _derecha picks
 * which pair of steps it drives: the right power-up calls 3B on landing and 3C on pickup, and the
 * left one calls 3D and 4A.
 */
using UnityEngine;

public class TutorialPU : MonoBehaviour
{
    //Que hacemos en este script?
    // 1 - PowerUp cae.
    // 2 - PowerUp es recogido, se suman puntos, se avanza el tutorial, eliminación de powerUp.

    //Movimiento

    [SerializeField] private float _speed = 5f;
    [SerializeField] private LayerMask _groundLayer;

    [SerializeField] int _PUscoreValue = 100;

    public bool _derecha;
    public Animator _PowerUpAnimator; 

    //Booleanos
    private bool _grounded;
    private CameraEffects _shake;

    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
    }


    void Update()
    {
        Move();
        Grounded();
    }

    private void Move()
    {
        if(_grounded == false)
            transform.Translate(Vector2.down * _speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            FindObjectOfType<GameSession>().AddScore(_PUscoreValue);
            // Off at once, or this frame's Update would show the grounded step again.
            enabled = false;

            if(_derecha)
            {
                FindObjectOfType<tutorial>().Paso3C();
                Destroy(this.gameObject);
            }
            else if(_derecha == false)
            {
                FindObjectOfType<tutorial>().Paso4A();
                Destroy(this.gameObject);
            }
        }
    }

    private void Grounded()
    {
        // Casts 0.3 units straight down against _groundLayer only. A hit sets _grounded, so Move
        // stops the fall from the next frame, because Move runs before this check in Update.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 0.3f, _groundLayer.value);
        Debug.DrawRay(transform.position, Vector2.down * 0.3f, Color.green);

        if(hit.collider != null)
        {
            // This branch runs on every frame while the power-up rests on ground, so the animator
            // trigger and the tutorial step call repeat each frame until pickup.
            _PowerUpAnimator.SetTrigger("Grounded");
            _grounded = true;

            if(_derecha)
            {
                FindObjectOfType<tutorial>().Paso3B();
            }
            else if(_derecha == false)
            {
                FindObjectOfType<tutorial>().Paso3D();
            }
        }
        else
            _grounded = false;
    }

}
