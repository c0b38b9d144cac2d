/*
 * Moves an object back and forth along x and bobs it along y, each axis bouncing between its start
 * position and a maximum offset. Start can randomise ranges and speeds, then records the start
 * point. FixedUpdate reverses an axis's speed once the offset from the previous step leaves the
 * range 0 to max, and mirrors the sprite on x reversals.
 */
using UnityEngine;

public class DistruttoreManage : MonoBehaviour
{
    Transform _Trasform;

    public bool DatiAutomaticiX;
    public float PercorsoMAX_X;
    public float VelocitaX;
    public bool DatiAutomaticiY;
    public float AltezzaMAX_Y;
    public float VelocitaY;

    float PosizioneX_Iniziale;
    float PosizioneY_Iniziale;
    float PosizioneX_Attuale;
    float PosizioneY_Attuale;
    float LunghezzaPercorsaX;
    float LunghezzaPercorsaY;
    void Start()
    {
        _Trasform = GetComponent<Transform>();
        
        if(DatiAutomaticiX == true)
        {
            PercorsoMAX_X = Random.Range(1.5f, 3.5f);
            VelocitaX = Random.Range(0.5f, 1.5f);
        }

        if (DatiAutomaticiY == true)
        {
            AltezzaMAX_Y = Random.Range(0.5f,0.75f);
            VelocitaY = Random.Range(0.5f, 1.5f);
        }

        PosizioneX_Iniziale = _Trasform.position.x;
        PosizioneY_Iniziale = _Trasform.position.y;
        PosizioneX_Attuale = _Trasform.position.x;
        PosizioneY_Attuale = _Trasform.position.y;
    }
    void FixedUpdate()
    {

        LunghezzaPercorsaX = PosizioneX_Attuale - PosizioneX_Iniziale;
        // Example: max 2, speed 1: once the offset passes 2 the speed becomes -1, and it turns
        // again when the offset drops below 0, so each bound is overshot by up to one step.
        if (LunghezzaPercorsaX < 0 || LunghezzaPercorsaX > PercorsoMAX_X)
        {
            VelocitaX = -VelocitaX;
            
            _Trasform.localScale = new Vector3(-_Trasform.localScale.x, _Trasform.localScale.y, _Trasform.localScale.z);
        }

        LunghezzaPercorsaY = PosizioneY_Attuale - PosizioneY_Iniziale;
        if (LunghezzaPercorsaY < 0 || LunghezzaPercorsaY > AltezzaMAX_Y)
        {
            VelocitaY = -VelocitaY;
        }

        _Trasform.position = _Trasform.position + new Vector3(VelocitaX * Time.deltaTime, VelocitaY * Time.deltaTime, 0);

        PosizioneX_Attuale = _Trasform.position.x;
        PosizioneY_Attuale = _Trasform.position.y;
    }
}
