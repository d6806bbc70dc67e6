/*
 * Turns the first six names in HashStrings into Animator parameter ids stored in HashId at Start;
 * both arrays need at least six entries, which Player reads by index 0–5.
 */
using UnityEngine;

public class HashID : MonoBehaviour {

    public string[] HashStrings;
    public int[] HashId;

    void Start()
    {
        HashId[0] = Animator.StringToHash(HashStrings[0]);
        HashId[1] = Animator.StringToHash(HashStrings[1]);
        HashId[2] = Animator.StringToHash(HashStrings[2]);
        HashId[3] = Animator.StringToHash(HashStrings[3]);
        HashId[4] = Animator.StringToHash(HashStrings[4]);
        HashId[5] = Animator.StringToHash(HashStrings[5]);
    }
}
