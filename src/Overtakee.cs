/*
 * Marks a vehicle as already overtaken so it is counted once, and Reset clears the mark for reuse.
 */
using UnityEngine;

public class Overtakee : MonoBehaviour
{
    public bool isOvertaken = false;

    public void Reset()
    {
        isOvertaken = false;
    }
}
