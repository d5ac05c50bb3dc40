/*
 * Turns on a green or red light from progress kept in the GameSession. Start copies the total
 * score and the universe-passed flags once. Every frame, Update then shows exactly one of the two
 * objects, according to the type flags set in the Inspector.
 */
using UnityEngine;

public class Semaforo : MonoBehaviour
{
    [SerializeField] private GameObject _verde;
    [SerializeField] private GameObject _rojo;

    // CHOOSE TYPE
    public bool _Semaforo120k;
    public bool _Semaforo300k;
    public bool _SemaforoUniversoUno;
    public bool _SemaforoUniversoDos;

    public int _totalScore;
    public bool _UniverseOnePassed;
    public bool _UniverseTwoPassed;
    public bool _UniverseThreePassed;

    private GameSession _gameSession;
    void Start()
    {
        _gameSession = FindObjectOfType<GameSession>();
        // These values are copied only here, so score or progress that changes later in the scene
        // leaves the light as it was.
        _totalScore = _gameSession._totalScore;
        _UniverseOnePassed = _gameSession._UniverseOnePassed;
        _UniverseTwoPassed = _gameSession._UniverseTwoPassed;
    }

    // Update is called once per frame
    void Update()
    {
        // UNIVERSOS PASADOS
        if (_SemaforoUniversoUno & _UniverseOnePassed)
        {
            _verde.SetActive(true);
            _rojo.SetActive(false);
        }
        else if (_SemaforoUniversoUno & !_UniverseOnePassed)
        {
            _verde.SetActive(false);
            _rojo.SetActive(true);
        }
        if (_SemaforoUniversoDos & _UniverseTwoPassed)
        {
            _verde.SetActive(true);
            _rojo.SetActive(false);
        }
        else if (_SemaforoUniversoDos & !_UniverseTwoPassed)
        {
            _verde.SetActive(false);
            _rojo.SetActive(true);
        }
        //SCORES DEL JUEGO
        if (_Semaforo120k & _totalScore >= 120000)
        {

            // Example: a total of 150000 reaches the 120000 threshold, so green shows.
            _verde.SetActive(true);
            _rojo.SetActive(false);
        }
        else if (_Semaforo120k & _totalScore <120000)
        {

            _verde.SetActive(false);
            _rojo.SetActive(true);
        }
        // When several type flags are set, each later block overwrites the earlier ones, so the
        // last check decides. With 150000 and both score flags set, the light ends red.
        if (_Semaforo300k & _totalScore >= 300000)
        {

            _verde.SetActive(true);
            _rojo.SetActive(false);
        }
        else if (_Semaforo300k & _totalScore < 300000)
        {

            _verde.SetActive(false);
            _rojo.SetActive(true);
        }
    }
}
