/*
 * Bobs an object between its start height and a maximum above it, optionally with a random height
 * and speed, and faces it right or left according to Verso. Each frame passes the distance from
 * the start height to the animator.
 */
using UnityEngine;

public class RospoManage : MonoBehaviour
{
    Animator _Animazione;
    Transform _Transform;
    
    public bool DatiAutomaticiY;
    public float AltezzaMAX;
    public float VelocitaY;
    public bool Verso;
    float PosizioneY_Iniziale;
    float PosizioneY_Attuale;
    float AltezzaPercorsaY;
    void Start()
    {
        _Animazione = GetComponent<Animator>();
        _Transform = GetComponent<Transform>();

        if(DatiAutomaticiY == true)
        {
            AltezzaMAX = Random.Range(0.5f, 1f);
            VelocitaY = Random.Range(0.5f, 1.5f);
        }
        PosizioneY_Iniziale = _Transform.position.y;
        PosizioneY_Attuale = _Transform.position.y;

        if(Verso == true)
        {
            _Transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            _Transform.localScale = new Vector3(-1, 1, 1);
        }

    }

    void Update()
    {
        AltezzaPercorsaY = Mathf.Abs(PosizioneY_Attuale - PosizioneY_Iniziale);
        // Example: max 0.8, speed 1: rising past 0.8 turns it downward, and dipping below the
        // start turns it up again; since the check uses the previous frame's position, each bound
        // is overshot by up to one frame.
        if (AltezzaPercorsaY >= AltezzaMAX || PosizioneY_Attuale < PosizioneY_Iniziale)
        {
            VelocitaY = -VelocitaY;
        }
        
        _Transform.position = _Transform.position + new Vector3(0, VelocitaY * Time.deltaTime, 0);
        PosizioneY_Attuale = this.transform.position.y;

        _Animazione.SetFloat("Altezza", AltezzaPercorsaY);
    }
}
