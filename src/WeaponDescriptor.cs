/*
 * Holds a weapon's sound clip and its damage, which is 20 by default.
 */
using UnityEngine;

public class WeaponDescriptor : MonoBehaviour {

	public AudioClip audioClip;

	public float damage = 20f;

}
