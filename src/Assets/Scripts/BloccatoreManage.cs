/*
 * Pushes a body horizontally at one unit per second toward the target object's x position,
 * mirroring its sprite to face the direction of travel.
 */
using UnityEngine;
public class BloccatoreManage : MonoBehaviour
{
    Transform _Trasform;
    Rigidbody2D _Rigidbody2D;
    public GameObject Inseguito;
    float PosizioneX_Inseguitore;
    float PosizioneX_Inseguito;
    float Peso;
    float Velocita;
    void Start()
    {
        _Trasform = GetComponent<Transform>();
        _Rigidbody2D = GetComponent<Rigidbody2D>();
        PosizioneX_Inseguitore = _Trasform.position.x;
        PosizioneX_Inseguito = Inseguito.transform.position.x;
        // A random mass between 1 and 2 changes how strongly collisions move it.
        Peso = Random.Range(1f, 2f);
        _Rigidbody2D.mass = Peso;
        Velocita = Random.Range(1f, 2f);
        _Rigidbody2D.velocity = new Vector2(Velocita * Time.deltaTime,0);
    }

    void FixedUpdate()
    {
        // Positions are sampled at the end of each step, so the comparison uses the previous
        // step's values; when both x values are equal neither branch runs and the last velocity is
        // kept.
        if (PosizioneX_Inseguito < PosizioneX_Inseguitore)
        {
            _Rigidbody2D.velocity = new Vector2(-1, 0);
            _Trasform.localScale = new Vector3(-0.6f, 0.6f, 1);
        }
        if (PosizioneX_Inseguito > PosizioneX_Inseguitore)
        {
            _Rigidbody2D.velocity = new Vector2(1, 0);
            _Trasform.localScale = new Vector3(0.6f, 0.6f, 1);
        }
        PosizioneX_Inseguitore = _Trasform.position.x;
        PosizioneX_Inseguito = Inseguito.transform.position.x;
    }
}
