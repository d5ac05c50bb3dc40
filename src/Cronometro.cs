/*
 * Countdown display: Update lowers a 20 s value by frame time and shows it in whole seconds in a
 * TextMeshPro text. Restart sets it back by running Start again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;


public class Cronometro : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _numerosText;
    
    
    private float _tiempoL1U1;
    private void Start() {
       
        _tiempoL1U1 = 20f;
        
    }

    

    public void Update() {

        
        Crono();
        

        

    }
    
    public void Crono() {

        
        
        if(_tiempoL1U1 > 0) {
            _tiempoL1U1 -= Time.deltaTime;
            // "f0" rounds to whole seconds, so 12.6 shows as 13.
            _numerosText.text = string.Empty + _tiempoL1U1.ToString("f0");
        }
        else if(_tiempoL1U1 <= 0) {
            Debug.Log("terminado");
        }
        
        
    }
    
    public void Restart() {

        
        
        Start();
        
    }

}
