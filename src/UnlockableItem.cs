using UnityEngine;

/// <summary>
/// An item of the garage, a vehicle or a weapon.
/// </summary>
public class UnlockableItem : MonoBehaviour {
}
