using UnityEngine;

/// <summary>
/// The player's car as the Overtaker sees it: where it is and how fast it goes.
/// </summary>
public interface PlayerVehicle {
	Transform COM();
	float CurrentSpeed();
}
