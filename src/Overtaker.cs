/*
 * Each frame this casts short rays left and then right from the player's centre of mass. If the
 * hit collider has the configured tag, its Overtakee is not yet marked, and the player is faster
 * than the threshold, it reports the speed to the listener and marks the vehicle. Start has to
 * fetch the PlayerVehicle before Update can cast.
 */
using UnityEngine;

public class Overtaker : MonoBehaviour
{
    [HideInInspector]
    public OvertakeListener overtakeListener;

    private PlayerVehicle player;
    public string overtakenVehiclesTag;

    public float speedTreshold = 29f;
    public float distance = 0.7f;

    private void Start()
    {
        player = GetComponent<PlayerVehicle>();
    }

    private void Update()
    {
        RaycastHit hit;
        bool isHit = false;
        
        // The right ray is cast only when the left one misses, so with vehicles on both sides only
        // the left one is checked that frame.
        if (Physics.Raycast(player.COM().position, Vector3.left, out hit, distance))
        {
            isHit = true;
        }
        else
        {
            if (Physics.Raycast(player.COM().position, Vector3.right, out hit, distance))
            {
                isHit = true;
            }
        }
        if (isHit && hit.collider.tag == overtakenVehiclesTag)
        {
            Overtakee overtakee = hit.collider.transform.GetComponent<Overtakee>();
            // A marked vehicle is skipped, so driving alongside it for many frames reports it only
            // once.
            if (overtakee.isOvertaken)
            {
                return;
            }
            
            // The comparison is strict, so a speed exactly at the threshold does not count.
            if (player.CurrentSpeed() > speedTreshold)
            {
                overtakeListener.OnOvertakeDone(player.CurrentSpeed());
                overtakee.isOvertaken = true;
            }
        }
    }
}
