/*
 * Scrolls the renderer's main texture horizontally at _speed offset units per second, starting 0.2
 * seconds after Start; for example, a _speed of 0.1 shifts the offset x by 0.1 each second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NubeMovHorizontal : MonoBehaviour
{
    [SerializeField] private float _speed;
    private bool _nubeIsMoving;
    
    private Material _nubes;
    private Vector2 _offSet;
    
    private void Start() 
    {
        Invoke("NubeDelay", 0.2f);
    }
    
    private void Update() 
    {
        _nubes = GetComponent<Renderer>().material;
        _offSet = new Vector2(_speed, 0);

        if (_nubeIsMoving)
        {
            _nubes.mainTextureOffset += _offSet * Time.deltaTime;
        }
        
    }
    
    public void NubeDelay()
    {
        _nubeIsMoving = true;
    }
}
