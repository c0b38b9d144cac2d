/*
 * Controls the player: movement and facing in FixedUpdate, jumping and the menu key in Update, and
 * tag-based trigger handling for ladders, water, checkpoints, gold, enemies, keys and the house.
 * Gold and keys feed the counters drawn in OnGUI. The camera is moved onto the player after each
 * physics step and while inside any trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PitfallHarryManage : MonoBehaviour
{
    Rigidbody2D _RigidBody;
    Animator _Animator;
    Transform _Trasform;
    BoxCollider2D _BoxCollider2D;
    public AudioClip _AudioSalto;
    public AudioClip _AudioOro;
    public AudioClip _AudioChekPoint;
    public AudioClip _AudioChiavi;
    AudioSource _Audio;
    
    public GameObject CameraPH;

    float DirezioneX;
    bool Rotazione = true;
    int MoneteOro;
    /// <summary>
    /// Static, so it is shared by every instance and readable as PitfallHarryManage.Chiavi; Start
    /// resets it to 0.
    /// </summary>
    public static int Chiavi;
    
    int ChiaviMAX;
    int ValoreMonetaOroTolto;
    int ValoreMonetaOroAggiunto;

    float PosizioneX_CP; //Posizione X del Check Point
    float PosizioneY_CP; //Posizione Y del Check Point

    // Start is called before the first frame update
    void Start()
    {
        _RigidBody = GetComponent<Rigidbody2D>();
        _Animator = GetComponent<Animator>();
        _Trasform = GetComponent<Transform>();
        _Audio = GetComponent<AudioSource>();
        _BoxCollider2D = GetComponent<BoxCollider2D>();
        
        MoneteOro = 4000;
        Chiavi = 0;

        ChiaviMAX = 10;
        
        ValoreMonetaOroTolto = 0;
        ValoreMonetaOroAggiunto = 0;

        viewCameraPH();
    }

    void FixedUpdate()
    {
        DirezioneX = Input.GetAxis("Horizontal");
        
        if (DirezioneX != 0)
        {
            // The axis value, between -1 and 1, is scaled to at most 3 units per second; vertical
            // velocity is kept, so gravity and jumps are unaffected.
            _RigidBody.velocity = new Vector2(DirezioneX * 3.0f, _RigidBody.velocity.y);
           
            _Animator.SetFloat("Velocita_Orizontale", Mathf.Abs(_RigidBody.velocity.x));
            
        }
        else
        {
            _Animator.SetFloat("Velocita_Orizontale", 0.0f);
        }

        // Rotazione is true while the sprite faces +x; the sprite flips only when the velocity's
        // sign disagrees with the current facing, so the scale does not toggle every step.
        if ((Rotazione && _RigidBody.velocity.x < 0) || (!Rotazione && _RigidBody.velocity.x > 0))
        {
            _Trasform.localScale = new Vector2(_Trasform.localScale.x * -1, _Trasform.localScale.y);
            Rotazione = !Rotazione;
        }
        viewCameraPH();
    }

    void Update()
    {
        // A jump needs vertical velocity of exactly zero, as when standing still on a surface; the
        // jump also zeroes horizontal velocity.
        if ((Input.GetKeyDown(KeyCode.Space)) && (_RigidBody.velocity.y == 0))
        {
            _RigidBody.velocity = new Vector2(0,4f );
            _Audio.clip = _AudioSalto;
            _Audio.Play();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    void viewCameraPH()
    {
        CameraPH.transform.position = new Vector3(_Trasform.position.x, _Trasform.position.y, -13);
    }

    void OnGUI()
    {
        GUI.skin.font = (Font)Resources.Load("Fonts/Commodore64Fonts");
        GUI.skin.box.fontSize = 20;
        GUI.Box(new Rect(5, 5, 340, 30), "Monete D'Oro: " + MoneteOro.ToString());
        GUI.Box(new Rect(350, 5, 220, 30), "Chiavi: " + Chiavi.ToString() + "/" + ChiaviMAX.ToString());
    }

    void OnTriggerEnter2D(Collider2D otherCollider)
    {
        switch(otherCollider.gameObject.tag)
        {
            case "Scala":
                // Entering a ladder stops the player and disables gravity; OnTriggerStay2D then
                // drives climbing, and OnTriggerExit2D restores a gravity scale of 1.
                _RigidBody.velocity = new Vector2(0, 0);
                _RigidBody.gravityScale = 0;
                break;

            case "Check Point":
                // Records the player's own position at contact, not the checkpoint's, as the
                // respawn point.
                PosizioneX_CP = _Trasform.position.x;
                PosizioneY_CP = _Trasform.position.y;
                _Audio.clip = _AudioChekPoint;
                _Audio.Play();
                break;

            case "Oro":
                // A gold pickup adds a random amount to the total and destroys the coin, so it
                // cannot be collected twice.
                ValoreMonetaOroTolto = Random.Range(1500, 500);
                Destroy(otherCollider.gameObject);
                MoneteOro = MoneteOro + ValoreMonetaOroTolto;
                _Audio.clip = _AudioOro;
                _Audio.Play();
                break;

            case "Nemico":
                ValoreMonetaOroTolto = Random.Range(1500, 500);
                // Respawn at the last checkpoint with z 0; before any checkpoint both fields are
                // 0, so the player returns to the origin.
                _Trasform.position = new Vector3(PosizioneX_CP, PosizioneY_CP, 0);
                // Example: 4000 minus a 1000 loss leaves 3000; only a negative result ends the
                // game, so reaching exactly 0 does not.
                MoneteOro = MoneteOro - ValoreMonetaOroTolto;
                if(MoneteOro < 0)
                {
                    MoneteOro = 0;
                    SceneManager.LoadScene("GameOver RIP");
                }
                break;

            case "Chiave":
                Destroy(otherCollider.gameObject);
                Chiavi = Chiavi + 1;
                _Audio.clip = _AudioChiavi;
                _Audio.Play();
                break;

            case "Casa":
                // Reaching the house ends the game only when all ChiaviMAX (10) keys have been
                // collected.
                if (Chiavi == ChiaviMAX)
                {
                    SceneManager.LoadScene("GameOver Fine Gioco");
                }
                break;

            default:
                break;

        }
    }

    void OnTriggerStay2D(Collider2D otherCollider)
    {
       switch(otherCollider.gameObject.tag)
       {
            case "Scala":
                // Down takes priority over up; with neither held, the player hangs still on the
                // ladder, since gravity was set to 0 on entry.
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    _RigidBody.velocity = new Vector2(0, -1);
                    _Animator.SetBool("SullaScala", true);
                }
                else
                {
                    if (Input.GetKey(KeyCode.UpArrow))
                {
                    _RigidBody.velocity = new Vector2(0, 1);
                    _Animator.SetBool("SullaScala", true);
                }
                else
                {
                    _RigidBody.velocity = new Vector2(0, 0);
                    _Animator.SetBool("SullaScala", false);
                }
                }
                break;

            case "Mare":
                // In water the collider becomes a flat 0.72 by 0.18 box, which is restored to 0.24
                // by 0.48 on exit.
                _BoxCollider2D.offset = new Vector2(0, 0);
                _BoxCollider2D.size = new Vector2(0.72f, 0.18f);
                _Animator.SetBool("InAcqua", true);
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    // A scale of 0.1 lets the player sink slowly; negative values push upward,
                    // more weakly (-0.075) when rising or still and more strongly (-0.1) when
                    // falling.
                    _RigidBody.gravityScale = 0.1f;
                }
                else
                {
                    _RigidBody.gravityScale = -0.1f;
                    if (_RigidBody.velocity.y >= 0)
                    {
                        _RigidBody.gravityScale = -0.075f;
                    }
                }
                break;

            default:
                break;
       }
        viewCameraPH();
    }

    void OnTriggerExit2D(Collider2D otherCollider)
    {
        switch (otherCollider.gameObject.tag)
        {
            case "Scala":
                _RigidBody.gravityScale = 1;
                _Animator.SetBool("SullaScala", false);
                break;

            case "Mare":
                _BoxCollider2D.offset = new Vector2(0, 0.075f);
                _BoxCollider2D.size = new Vector2(0.24f, 0.48f);
                _RigidBody.gravityScale = 1;
                _Animator.SetBool("InAcqua", false);
                break;

            default:
                break;
        }
    }
}
