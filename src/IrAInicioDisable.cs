/*
 * Destroys the whole GameObject carrying this component when called from a click.
 */
using UnityEngine;

public class IrAInicioDisable : MonoBehaviour
{
    public void DestroyOnClick() {
        Destroy(gameObject);
    }
}
