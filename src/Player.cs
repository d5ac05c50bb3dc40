/*
 * Controls the player character: joystick movement along the ground, firing projectiles that use
 * up ammo, health loss from hazards, timed weapon power-ups and the low-ammo challenge flow. In
 * each frame where the game is neither won nor over, Update moves, fires, checks for death,
 * rechecks grounding and evaluates the ammo thresholds. It then drops the player if no ground was
 * found. Running out of ammo asks CardManager to show its board after a delay. TableroOn,
 * TableroOff, ChalengeON and ChalengeOFF are the public entry points for the board and the
 * challenge, and while the challenge is on, firing costs no ammo. Other managers are looked up by
 * type each time they are needed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Player : MonoBehaviour
{
    // Caracteristicas jugador
    [Header("CARACTERISTICAS JUGADOR")]
    [SerializeField]
    private float _speed = 3f;
    [SerializeField]
    private float _startVida = 300f;
    [SerializeField]
    private float _startMunicion = 100f;
    [SerializeField]
    private float _startChallengeMunicion;
    [SerializeField]
    private float _pojectile01Speed = 10f;
    [SerializeField]
    private float _pojectile02Speed = 10f;
    [SerializeField]
    private float _pojectile03Speed = 10f;
    [SerializeField]
    private float _pojectile04Speed = 10f;
    [SerializeField]
    private float _fireRate = 0.25f;

    // Imagenes vinculadas (Barras vida...)
    [Header("IMAGENES VINCULADAS (BARRA VIDA...)")]
    [SerializeField]
    private GameObject _impactEffect;
    [SerializeField]
    private GameObject _chivatoPocaMunicion;
    public Image _barraDeVida;
    public Image _barraMunicion;
    public Animator _pocoPoderAnim;

    [HideInInspector]
    private float _vida;
    /// <summary>
    /// Ammo is held as a float. Each normal shot subtracts 1, and the bar shows the count as a
    /// fraction of _startMunicion.
    /// </summary>
    [HideInInspector]
    public float _municion;

    // Proyectiles
    [Header("PROYECTILES")]
    public bool _useProjectile001;
    public bool _useProjectile002;
    public bool _useProjectile003;
    public bool _useProjectile004;

    [SerializeField]
    private GameObject[] _pojectile001;
    [SerializeField]
    private GameObject[] _pojectile002;
    [SerializeField]
    private GameObject[] _pojectile003;
    [SerializeField]
    private GameObject[] _pojectile004;
    /// <summary>
    /// The earliest Time.time at which the next shot is allowed; each shot pushes it _fireRate
    /// seconds ahead.
    /// </summary>
    private float _canFire;

    // Booleanos juego
    [Header("BOOLEANOS JUEGO")]
    public bool _iscardActive;
    public bool _isChallengeON;
    [SerializeField]
    private LayerMask _groundLayer;
    [SerializeField]
    private bool _grounded;
    [SerializeField]
    private GameObject _vidaEffectIN;
    public float _xMinPlayerPos;
    public float _xMaxPlayerPos;

    private PlayerAnimation _anim;
    private SpriteRenderer _sprite;
    private bool _die;
    private bool _nextlevel;
    private bool _disabledControls;
    private bool _chivatoON;
    public bool _youWin;
    public bool _gameOver;
    private bool _uiReady;
    private bool _vidaEffectOn;
    private bool _playingTutorial;

    // Controles
    [Header("CONTROLES")]
    public Joystick _joystick;
    public GameObject _playerControls;

    // Setings programacion
    [Header("SETTINGS PROGRAMACION")]
    [SerializeField]
    private float _padding = 0.3f;
    [SerializeField]
    private float _fallingSpeed = 3.4f;
    public Vector3 Xmin { get; private set; }


    void Start()
    {
        MarcarLimitesEnrelacionALaCamara();

        // _uiReady becomes true 5 s after Start, and until then FireControl skips the ammo display
        // animation. The assignment of false further down runs immediately, within this same Start
        // call.
        Invoke("UiReady", 5f);

        _vida = _startVida;
        _municion = _startMunicion;
        _iscardActive = true;
        _isChallengeON = false;
        _die = false;
        _gameOver = false;
        _useProjectile001 = true;

        _anim = GetComponent<PlayerAnimation>();
        _sprite = GetComponentInChildren<SpriteRenderer>();

        _playerControls.SetActive(true);
        _chivatoPocaMunicion.SetActive(false);

        _nextlevel = false;
        _disabledControls = false;
        _chivatoON = false;
        _youWin = false;
        _uiReady = false;
        _vidaEffectIN.SetActive(false);
        _vidaEffectOn = false;
        _playingTutorial = false;
    }

    void Update()
    {
        // Presence is reported to CardManager and GameSession every frame until game over, which
        // keeps GameSession's _isPlayerActive set.
        if (!_gameOver) // Partida activa
        {
            FindObjectOfType<CardManager>().PlayerExist();
            FindObjectOfType<GameSession>().PlayerExist();
        }

        if (!_youWin && !_gameOver) // Partida activa y no has completdo el universo
        {
            Move();
            Fire();
            Die();

            isGrounded();
            MunitionBarSizeUpdate();
            PREChallengeActivation();
            ChallengeActivation();

            // Grounding was just rechecked above, so a player with no ground under either ray
            // starts falling in this same frame.
            if (!_grounded)
            {
                Falling();
            }
        }
    }

    private void MarcarLimitesEnrelacionALaCamara()
    {
        Camera _mainCamera = Camera.main;
        _xMinPlayerPos = -4.756536f;
        _xMaxPlayerPos = 4.756536f;
    }

    private void UiReady()
    {
        _uiReady = true;
    }

    private void isGrounded()
    {
        // Two rays, 0.32 to the left and right of centre, each 1.1 units long. A hit from either
        // one counts as grounded, so standing with one side over a ledge edge still holds.
        Vector2 _position = new Vector2(transform.position.x + 0.32f, transform.position.y);
        Vector2 _position2 = new Vector2(transform.position.x - 0.32f, transform.position.y);

        RaycastHit2D hit = Physics2D.Raycast(_position, Vector2.down, 1.1f, _groundLayer.value);
        Debug.DrawRay(_position, Vector2.down * 1.1f, Color.green);

        RaycastHit2D hit2 = Physics2D.Raycast(_position2, Vector2.down, 1.1f, _groundLayer.value);
        Debug.DrawRay(_position2, Vector2.down * 1.1f, Color.red);

        if (hit.collider != null || hit2.collider != null)
        {
            _grounded = true;
        }
        else
        {
            _grounded = false;
        }
    }

    private void Move()
    {
        // There is no horizontal movement while airborne; movement and the move animation update
        // only on the ground.
        if (_grounded)
        {
            if (!_disabledControls)
            {
                
                float x = _joystick.Horizontal * _speed * Time.deltaTime;
                // Input is bucketed: |h| >= 0.08 gives full speed, 0.01 to 0.08 gives 55% and
                // below 0.01 gives none. With _speed 3 and a 0.02 s frame, h 0.5 moves 0.06 and h
                // 0.05 moves 0.033.
                if (_joystick.Horizontal >= 0.08f)
                {
                    x = _speed * Time.deltaTime;
                }
                else if (_joystick.Horizontal <= -0.08f)
                {
                    x = - _speed * Time.deltaTime;
                }
                else if (_joystick.Horizontal <= 0.08f && _joystick.Horizontal >= 0.01f)
                {
                    x = _speed * 0.55f * Time.deltaTime;
                }
                else if (_joystick.Horizontal >= - 0.08f && _joystick.Horizontal <= -0.01f)
                {
                    x = - _speed * 0.55f * Time.deltaTime;
                }
                else 
                {
                    x = 0;
                }

                // Facing changes only on nonzero movement, so releasing the stick keeps the last
                // direction.
                if (x > 0)
                {
                    _sprite.flipX = false;
                }
                else if (x < 0)
                {
                    _sprite.flipX = true;
                }

                // Clamped to ±4.756536, set in Start. For example, at x 4.74 a step of 0.06 stops
                // at 4.756536.
                float clampedX = Mathf.Clamp(transform.position.x + x, _xMinPlayerPos, _xMaxPlayerPos);

                transform.position = new Vector2(clampedX, transform.position.y);
                _anim.Move(x);
            }

            else
            {
                _anim.ForceIdle();
            }
        }

    }

    void Fire()
    {
        // Firing needs at least one ammo unless the challenge is on, and it also requires being
        // grounded.
        if(_municion >= 1 || _isChallengeON)
        {
            if (_grounded) 
            {
                // Called in every grounded frame where firing is possible, not only when a shot is
                // made.
                FindObjectOfType<CardManager>().PlayerConMunicion();

                // MODO JUEGO NORMAL

                if(!_isChallengeON)
                {
                    if (CrossPlatformInputManager.GetButtonDown("Fire") && Time.time > _canFire)
                    {
                        _anim.Fire();
                        FireControl();
                        _canFire = Time.time + _fireRate;
                        if(!_playingTutorial)
                        {
                            // Shots are free in the tutorial, but the bar is still recalculated:
                            // for example, 99/100 gives 0.99.
                            _municion--;
                        }
                        _barraMunicion.fillAmount = _municion / _startMunicion;
                    }
                }

                // RETO ON PAUSA LA MUNICION DISPONIBLE PARA REDUCIRSE

                else if(_isChallengeON)
                {
                    if (CrossPlatformInputManager.GetButtonDown("Fire") && Time.time > _canFire)
                    {
                        _anim.Fire();
                        FireControl();
                        _canFire = Time.time + _fireRate;
                    }
                }
            }
         }
    }

    public void Falling()
    {
        transform.Translate(Vector2.down * _fallingSpeed * Time.deltaTime);
    }

    public void PREChallengeActivation()
    {
        // Ammo below 4 shows the warning, above 4 hides it, and exactly 4 changes neither. The
        // second test reads as (ammo > 4 and not game over) or challenge on, so an active
        // challenge always hides the warning.
        if (_municion < 4 && !_gameOver && !_isChallengeON)
        {
            _chivatoPocaMunicion.SetActive(true);
            _pocoPoderAnim.SetBool("PocoPoder", true);
            FindObjectOfType<MusicPlayer>().Universe1Chivato();
            FindObjectOfType<GameSession>().PocaMunicion();
        }
        
        if (_municion > 4 && !_gameOver || _isChallengeON)
        {
            _chivatoPocaMunicion.SetActive(false);
            _pocoPoderAnim.SetBool("PocoPoder", false);
            FindObjectOfType<GameSession>().SuficienteMunicion();
        }
    }

    public void ChallengeActivation()
    {
        if (_municion < 1 && !_gameOver)
        {
            FindObjectOfType<CardManager>().PlayerSinMunicion();
            // _iscardActive is cleared here so CartaDelay is scheduled only once, until
            // ReStartCardChallenge re-arms it. The other conditions keep it from being scheduled
            // after death or during a challenge.
            if (!_isChallengeON && _iscardActive && !_die)
            {
                Invoke("CartaDelay", 0.9f);
                _iscardActive = false;
            }

            // While the challenge runs with ammo still under 1, the warning music and animation
            // are turned off in every frame.
            if (_isChallengeON)
            {
                FindObjectOfType<MusicPlayer>().Universe1ChivatoOFF();
                _pocoPoderAnim.SetBool("PocoPoder", false);
                Debug.Log("Comienza el reto");
            }
        }
    }

    public void CartaDelay()
    {
        // If the challenge started during the 0.9 s delay, the board is skipped and the controls
        // are handed back instead.
        if (!_isChallengeON)
        {
            FindObjectOfType<CardManager>().TableroOn();
        }
        else
        {
            _disabledControls = false;
            _playerControls.SetActive(true);
        }
    }

    public void TableroOn()
    {
        _disabledControls = true;
        _playerControls.SetActive(false);
    }

    public void TableroOff()
    {
        // Skipped once the game is over, so the controls stay hidden after death.
        if (!_gameOver)
        {
            _disabledControls = false;
            _playerControls.SetActive(true);
            FindObjectOfType<FloatingJoystick>().GetVectorZero();
            FindObjectOfType<FloatingJoystick>().Start();
        }
    }

    /// <summary>
    /// Marks the challenge as active, which makes Fire stop spending ammo and makes
    /// PREChallengeActivation hide the warning.
    /// </summary>
    public void ChalengeON()
    {
        FindObjectOfType<FloatingJoystick>().Start();
        _isChallengeON = true;
        _startChallengeMunicion = 10f;
    }

    public void ChalengeOFF()
    {
        _disabledControls = false;
        _isChallengeON = false;
        // Which CardManager entry point runs depends on whether NextLevelisInyheWay was called
        // earlier.
        if (!_nextlevel)
        {
            FindObjectOfType<CardManager>().ReStartCardManager();
        }
        else if(_nextlevel)
        {
            FindObjectOfType<CardManager>().Start();
        }
    }

    public void AddMunitionChallenge(int _munitionValue)
    {
        _municion += _munitionValue;
    }

    /// <summary>
    /// Challenge damage updates the bar and the flash the same way a hazard hit does, and Die
    /// notices zero health on the next Update.
    /// </summary>
    public void GetDamageChallenge(int _damageValue)
    {
        _vida -= _damageValue;
        _barraDeVida.fillAmount = _vida / _startVida;
        EfectoVida();
    }

    public void ReStartCardChallenge()
    {
        _iscardActive = true;
    }

    public void NextLevelisInyheWay()
    {
        _nextlevel = true;
    }

    public void MunitionBarSizeUpdate()
    {
        // When ammo pickups raise the count past the bar's maximum, the maximum grows to match, so
        // later fill fractions divide by the new value.
        if (_municion > _startMunicion)
        {
            _startMunicion = _municion;
            _barraMunicion.fillAmount = _startMunicion;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // METEORITOS GOLEN && VENENO

        DamageDealer _damageDealer = other.gameObject.GetComponent<DamageDealer>();

        // Meteor and poison hits are handled the same way: health drops by the hazard's damage and
        // the bar shows the remaining fraction, so 300 minus 50 gives 250/300, about 0.83. The
        // hazard is then removed while an impact effect plays for 3.7 s.
        if (other.gameObject.tag == "SmallMeteor")
        {
            _vida -= _damageDealer.GetDamage();
            _barraDeVida.fillAmount = _vida / _startVida;
            EfectoVida();
            GameObject _explosion = Instantiate(_impactEffect, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
            Destroy(_explosion, 3.7f);
        }

        if (other.gameObject.tag == "Veneno")
        {
            _vida -= _damageDealer.GetDamage();
            _barraDeVida.fillAmount = _vida / _startVida;
            EfectoVida();
            GameObject _explosion = Instantiate(_impactEffect, other.transform.position, Quaternion.identity);
            Destroy(other.gameObject);
            Destroy(_explosion, 3.7f);
        }

        // POWER UP WEAPON 2

        if (other.gameObject.tag == "PowerUpWe2")
        {
            // Exactly one weapon flag is true at a time. A pending NormalWeapon from an earlier
            // power-up is cancelled, so each weapon lasts its full 6 s.
            _useProjectile002 = true;
            _useProjectile001 = false;
            _useProjectile003 = false;
            _useProjectile004 = false;
            CancelInvoke("NormalWeapon");
            Invoke("NormalWeapon", 6f);
            Destroy(other.gameObject);
        }

        // POWER UP WEAPON 3

        if (other.gameObject.tag == "PowerUpWe3")
        {
            _useProjectile003 = true;
            _useProjectile001 = false;
            _useProjectile002 = false;
            _useProjectile004 = false;
            CancelInvoke("NormalWeapon");
            Invoke("NormalWeapon", 6f);
            Destroy(other.gameObject);
        }

        // POWER UP WEAPON 4

        if (other.gameObject.tag == "PowerUpWe4")
        {
            _useProjectile004 = true;
            _useProjectile001 = false;
            _useProjectile002 = false;
            _useProjectile003 = false;
            CancelInvoke("NormalWeapon");
            Invoke("NormalWeapon", 6f);
            Destroy(other.gameObject);
        }
    }

    /// <summary>
    /// Restores the default weapon 6 s after the most recent power-up.
    /// </summary>
    private void NormalWeapon()
    {
        _useProjectile001 = true;
        _useProjectile002 = false;
        _useProjectile003 = false;
        _useProjectile004 = false;
    }

    private void FireControl()
    {
        // Every shot spawns at the player's position pushed 0.5 in z and flies straight up at the
        // configured speed for its weapon.
        Vector3 _position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.5f);

        // Random.Range with int bounds excludes the upper bound, so each index is 0 or 1, and
        // every projectile array needs at least two prefabs.
        int _randomIndex = Random.Range(0, 2);
        int _randomIndex2 = Random.Range(0, 2);
        int _randomIndex3 = Random.Range(0, 2);
        int _randomIndex4 = Random.Range(0, 2);

        // The ammo display animation is skipped during the challenge and during the first 5 s.
        if (_uiReady && !_isChallengeON)
        {
            FindObjectOfType<MunitionDisplay>().ShootingAnimation();
        }


        // Tipo de bala 1

        if (_useProjectile001)
        {
            GameObject _laser01 = Instantiate(_pojectile001[_randomIndex], _position, Quaternion.identity);
            _laser01.GetComponent<Rigidbody2D>().velocity = new Vector2(0, _pojectile01Speed);
        }

        // Tipo de bala 2

        if (_useProjectile002)
        {
            GameObject _laser02 = Instantiate(_pojectile002[_randomIndex2], _position, Quaternion.identity);
            _laser02.GetComponent<Rigidbody2D>().velocity = new Vector2(0, _pojectile02Speed);
        }

        // Tipo de bala 3

        if (_useProjectile003)
        {
            GameObject _laser03 = Instantiate(_pojectile003[_randomIndex3], _position, Quaternion.identity);
            _laser03.GetComponent<Rigidbody2D>().velocity = new Vector2(0, _pojectile03Speed);
        }

        // Tipo de bala 4

        if (_useProjectile004)
        {
            GameObject _laser04 = Instantiate(_pojectile004[_randomIndex4], _position, Quaternion.identity);
            _laser04.GetComponent<Rigidbody2D>().velocity = new Vector2(0, _pojectile04Speed);
        }
    }

    private void Die()
    {
        // Setting _gameOver stops Update from calling Die again, so DieGameOver is scheduled once,
        // 2.7 s after the death animation starts.
        if(_vida <= 0)
        {
            _anim.Die();
            DieSound();
            _gameOver = true;
            _die = true;
            Invoke("DieGameOver", 2.7f);
        }

        // Cuando se cae por el suelo.

        if(transform.position.y <= -10.3f)
        {
            // Falling below y -10.3 skips the death animation and the delay: game over, the
            // manager notifications and removal all happen at once.
            _die = true;
            FindObjectOfType<ManagerScenes>().GameOver();
            FindObjectOfType<CardManager>().PlayerIsDead();
            FindObjectOfType<GameSession>().PlayerIsDead();
            DieSound();
            Destroy(this.gameObject);
        }
    }

    private void DieGameOver()
    {
        FindObjectOfType<ManagerScenes>().GameOver();
        FindObjectOfType<CardManager>().PlayerIsDead();
        FindObjectOfType<GameSession>().PlayerIsDead();
        Destroy(this.gameObject);
    }

    public void DestroyfromOtherSripts()
    {
        // Setting _gameOver freezes the gameplay in Update and stops the presence reports, without
        // running the death sequence.
        _gameOver = true;
    }

    public void YouWin()
    {
        _youWin = true;
        // Idle is forced and the low-ammo state is cleared, because Update stops moving and
        // checking ammo once _youWin is set.
        _anim.ForceIdle();
        FindObjectOfType<GameSession>().SuficienteMunicion();
    }

    private void DieSound()
    {
        FindObjectOfType<MusicPlayer>().Muerte();
    }

    public void EfectoVida()
    {
        // While the flash is showing, further hits do not restart it; it clears 0.7 s after the
        // first hit.
        if (!_vidaEffectOn)
        {
            _vidaEffectIN.SetActive(true);
            _vidaEffectOn = true;
            Invoke("VidaEffectOff", 0.7f);
        }
    }

    public void PlayingTutorial()
    {
        _playingTutorial = true;
    }

    private void VidaEffectOff()
    {
        _vidaEffectIN.SetActive(false);
        _vidaEffectOn = false;
    }
}
