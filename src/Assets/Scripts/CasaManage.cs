/*
 * Each frame, passes the player's static key count to this object's animator.
 */
using UnityEngine;

public class CasaManage : MonoBehaviour
{
    Animator _Animator;
    void Start()
    {
        _Animator = GetComponent<Animator>();
    }

    void Update()
    {
        _Animator.SetInteger("Chiavi",PitfallHarryManage.Chiavi);
    }
}
