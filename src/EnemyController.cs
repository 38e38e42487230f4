/*
 * Moves one traffic car forward at velocityZ along its own facing each frame, sliding it sideways
 * while a lane switch is active, and asks the TrafficGenerator to remove it once it is too far
 * behind or ahead of the player. On each physics step while not switching, a short ray ahead looks
 * for a vehicle; the car then tries one lane change, checked by side rays, or takes on that
 * vehicle's speed. A lane index set by setLane and changed by changeState picks the target x from
 * TrafficGenerator.lanePositions, and reaching that x returns the car to NORMAL.
 */
using UnityEngine;
using System.Collections;
using System;

public class EnemyController : MonoBehaviour
{
	public PlayerController playerController;
	public TrafficGenerator trafficGenerator;

	public Transform back;
	public Transform front;
	public Transform mid;
	private Transform criminalMark;

	public float velocityZ = 10f;
	public float lenght;

	public enum State {NORMAL, SWITCHING_RIGHT, SWITCHING_LEFT}
	public State state = State.NORMAL;
	/// <summary>
	/// Index into TrafficGenerator.lanePositions; a left switch lowers it for a normal car and
	/// raises it for an oncoming one.
	/// </summary>
	private int currentLane;
	private float switchingTargetX;
	public bool isCloseOvertaken = false;
	private bool IsInOppositeDirection = false;
	/// <summary>
	/// Height captured in Awake and reapplied by setLane, so repositioning keeps the car at its
	/// spawn height.
	/// </summary>
	private float posY;

	public bool hitDetected;

	public bool OvertakingEnabled = true;
	private bool IsLaneSwitched = false;
	private bool IsSpeedAdjusted = false;

	private void Awake ()
	{
		criminalMark = transform.FindChild ("criminal_mark");
		criminalMark.gameObject.SetActive (false);
		posY = transform.position.y;
	}

	// Use this for initialization
	void Start ()
	{
		Reset ();
		// The coroutine waits 1.5 s once and calls TakeAction a single time; it does not loop.
		StartCoroutine (DecideAboutChangingLane ());
	}

	public void InitializeNormalDirection ()
	{
		transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));

		this.IsInOppositeDirection = false;
	}

	public void InitializeOppositeDirection ()
	{
		// A 180-degree yaw makes Translate's local +z run toward world -z, so the same positive
		// velocityZ moves an oncoming car the other way.
		transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));

		this.IsInOppositeDirection = true;
	}

	public void MarkAsCriminal ()
	{
		gameObject.tag = "criminal";

		criminalMark.gameObject.SetActive (true);

		transform.GetComponent <EnemyDamageController>().healthBar.gameObject.SetActive(true);
	}

	public void MarkAsRegularCar ()
	{
		gameObject.tag = "enemy";
		criminalMark.gameObject.SetActive (false);

		transform.GetComponent <EnemyDamageController>().healthBar.gameObject.SetActive(false);
	}
	

	private IEnumerator DecideAboutChangingLane ()
	{
		yield return new WaitForSeconds (1.5f);
		TakeAction ();
	}

	private void TakeAction ()
	{
		if (state != State.NORMAL)
			return;

		// Range over ints gives 0 to 99: 0–9 tries left, 10–19 tries right, so about 10% each; a
		// blocked left does not fall back to right.
		int randomChance = UnityEngine.Random.Range (0, 100);

		if (randomChance >= 0 && randomChance < 10) {
			if (CheckLeftSide ()) {
				changeState (State.SWITCHING_LEFT);
			}
		} else if (randomChance >= 10 && randomChance < 20) {
			if (CheckRightSide ()) {
				changeState (State.SWITCHING_RIGHT);
			}
		}
	}

	/// <summary>
	/// Clears the per-car flags and any unfinished lane switch, so only one lane switch is made
	/// per activation.
	/// </summary>
	public void Reset ()
	{
		isCloseOvertaken = false;
		IsLaneSwitched = false;
		IsSpeedAdjusted = false;
		state = State.NORMAL;

	}

	// Update is called once per frame
	void Update ()
	{
		UpdatePosition ();
	}

	void FixedUpdate ()
	{
		DetectOtherVehicles ();
	}

	private void UpdatePosition ()
	{
		float newX = 0;
		if (state == State.SWITCHING_RIGHT) {
			// The arrival check runs before this frame's move, so the car can pass the target by
			// one frame's step. Left and right are the car's own, so an oncoming car's right is
			// toward negative x.
			if (IsInOppositeDirection ? transform.position.x <= switchingTargetX : transform.position.x >= switchingTargetX) {
				changeState (State.NORMAL);
			}
			// Sideways speed is 20% of forward speed, for example velocityZ 10 gives 2 units per
			// second.
			newX = 1f * this.velocityZ * 0.2f * Time.deltaTime;
		} else if (state == State.SWITCHING_LEFT) {
			if (IsInOppositeDirection ? transform.position.x >= switchingTargetX : transform.position.x <= switchingTargetX) {
				changeState (State.NORMAL);
			}
			newX = -1f * this.velocityZ * 0.2f * Time.deltaTime;
		}

		// Translate works in local space here, so both the sideways and forward steps follow the
		// car's rotation.
		transform.Translate (newX, 0, velocityZ * Time.deltaTime);

		//check for removing vehicle
		if ((playerController.transform.position.z - transform.position.z) > trafficGenerator.backRemovingDistance) {

			// Removed once more than backRemovingDistance behind the player on z.
			trafficGenerator.onVehicleRemoved (this);
		}

		//check for removing vehicle
		if ((transform.position.z) > playerController.transform.position.z + trafficGenerator.aheadRemovingDistance) {

			// Removed once more than aheadRemovingDistance ahead of the player on z.
			trafficGenerator.onVehicleRemoved (this);
		}
	}

	// Use this for detecting other vehicles
	private void DetectOtherVehicles ()
	{
		// No detection during a switch, so speed and target lane stay fixed until the car is back
		// in NORMAL.
		if (state != State.NORMAL)
			return;

		int directionMultiplier = 1;

		if (this.IsInOppositeDirection == true)
			directionMultiplier = -1;

		RaycastHit hit;
		// A 4-unit ray from the front along world z, flipped for oncoming cars.
		if (Physics.Raycast (front.position, new Vector3 (0, 0, 1f * directionMultiplier), out hit, 4)) {
			if (OvertakingEnabled) {
				
				// IsLaneSwitched is cleared only by Reset, so after one obstacle-triggered switch
				// the car only matches speed; left is tried before right.
				if (!IsLaneSwitched) {
					if (CheckLeftSide ()) {
						changeState (State.SWITCHING_LEFT);

						IsLaneSwitched = true;
						return;
					}
					if (CheckRightSide ()) {
						changeState (State.SWITCHING_RIGHT);
						IsLaneSwitched = true;
						return;
					}
				} 
				// change speed only if the switching lane check fails
				if (hit.collider.tag == "enemy" || hit.collider.tag == "criminal") {		
					velocityZ = hit.transform.gameObject.GetComponent<EnemyController> ().velocityZ;
				} else if (hit.collider.tag == "player") {
					velocityZ = hit.transform.gameObject.GetComponent<PlayerController> ().currentSpeed;
				}
				IsSpeedAdjusted = true;
				hitDetected = true;
			} else {
				// With overtaking off, only traffic cars set the speed; hitting the player changes
				// nothing.
				if (hit.collider.tag == "enemy" || hit.collider.tag == "criminal") {		
					velocityZ = hit.transform.gameObject.GetComponent<EnemyController> ().velocityZ;
				}
			}
		} else {
			// Only the flag is cleared; velocityZ keeps whatever speed was last copied.
			IsSpeedAdjusted = false;
		}
	}

	private bool CheckLeftSide ()
	{
		//current lane 0 is in left most lane (lane 3 for an oncoming car)
		if (currentLane == (IsInOppositeDirection ? 3 : 0))
			return false;
		
		int directionMultiplier = 1;

		if (this.IsInOppositeDirection == true)
			directionMultiplier = -1;

		// Five rays from the back fan from forward-diagonal to backward-diagonal across the side;
		// any hit blocks the switch.
		if (Physics.Raycast (back.position, new Vector3 (-1f * directionMultiplier, 0, 2f), 3)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (-1f * directionMultiplier, 0, 1f), 2.5f)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (-1f * directionMultiplier, 0, 0), 2)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (-1f * directionMultiplier, 0, -1f), 2.5f)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (-1f * directionMultiplier, 0, -2f), 3)) {
			return false;
		}
		return true;
	}

	private bool CheckRightSide ()
	{
		//current lane 3 is right most lane (lane 0 for an oncoming car)
		if (currentLane == (IsInOppositeDirection ? 0 : 3))
			return false;

		int directionMultiplier = 1;

		if (this.IsInOppositeDirection == true) {
			directionMultiplier = -1;
		}

		// Same fan as CheckLeftSide, mirrored to the car's right.
		if (Physics.Raycast (back.position, new Vector3 (directionMultiplier, 0, 2f), 3)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (directionMultiplier, 0, 1f), 2.5f)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (directionMultiplier, 0, 0), 2)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (directionMultiplier, 0, -1f), 2.5f)) {
			return false;
		}
		if (Physics.Raycast (back.position, new Vector3 (directionMultiplier, 0, -2f), 3)) {
			return false;
		}

		return true;
	}

	void OnCollisionEnter (Collision collision)
	{
		// Touching another traffic car removes both cars.
		if (collision.gameObject.tag == "enemy" || collision.gameObject.tag == "criminal") {
			EnemyController otherEC = collision.gameObject.GetComponent<EnemyController> ();
			// Skips removal when the other car is already inactive.
			if (collision.gameObject.activeSelf) {
				trafficGenerator.onVehicleRemoved (this);
				trafficGenerator.onVehicleRemoved (otherEC);
			}

		}

	}

	public void setLane (int lane, float xPosition)
	{
		Vector3 newPos = this.transform.position;
		newPos.x = xPosition;
		newPos.y = posY;
		this.transform.position = newPos;
		// The lane index is stored as given; it is not checked against lanePositions.
		currentLane = lane;
	}

	private void changeState (State state)
	{
		this.state = state;
		switch (this.state) {
		case State.NORMAL:
			// Ending a switch also clears hitDetected.
			hitDetected = false;
			break;
		case State.SWITCHING_LEFT:
			// Clamp keeps the index in range; for example a normal car in lane 2 switching left
			// targets lane 1, an oncoming one targets lane 3.
			currentLane = Mathf.Clamp (currentLane + (IsInOppositeDirection ? 1 : -1), 0, TrafficGenerator.lanePositions.Length - 1);	
			switchingTargetX = TrafficGenerator.lanePositions [currentLane];

			break;
		case State.SWITCHING_RIGHT:
			currentLane = Mathf.Clamp (currentLane + (IsInOppositeDirection ? -1 : 1), 0, TrafficGenerator.lanePositions.Length - 1);
			switchingTargetX = TrafficGenerator.lanePositions [currentLane];

			break;
		}
	}



	public override string ToString ()
	{
		return "name=" + name + ", tag=" + tag + ", state=" + state + ", IsSpeedAdjusted=" + IsSpeedAdjusted + ", IsLaneSwitched=" + IsLaneSwitched + ", position=" + transform.position + ", speed=" + velocityZ;
	}
}
