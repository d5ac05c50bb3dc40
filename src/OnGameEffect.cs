/*
 * Floats its GameObject upward at 2 units per second and destroys it about 1.7 seconds after its
 * first frame, roughly 3.4 units up.
 */
using UnityEngine;

public class OnGameEffect : MonoBehaviour
{
    private float _speed = 2f;

    void Start()
    {

    }

    void Update()
    {
        Move();
        Destroy();
    }

    private void Move()
    {
        transform.Translate(Vector2.up * _speed * Time.deltaTime);
    }

    private void Destroy() 
    {
        Destroy(this.gameObject, 1.7f); 
    }
}
