using UnityEngine;

/// <summary>
/// The damage of a traffic car; its health bar shows only on criminals.
/// </summary>
public class EnemyDamageController : MonoBehaviour {

	public Transform healthBar;

	/// <summary>
	/// Puts the bar back to full when the pooled car is recycled.
	/// </summary>
	public void Reset(){
		healthBar.localScale = Vector3.one;
	}
}
