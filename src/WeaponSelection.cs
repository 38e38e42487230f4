/*
 * Records the index picked in the attached item rotator in static INDEX, which starts at 0.
 */
using UnityEngine;

public class WeaponSelection : MonoBehaviour {
	public static int INDEX = 0;
	
	void Start ()
	{
		transform.GetComponent<UnlockableItemsRotator>().OnItemSelected += new UnlockableItemsRotator.OnUnlockableItemSelected(OnUnlockableItemSelected);
	}
	
	public void OnUnlockableItemSelected(int index, UnlockableItem item){
		INDEX = index;
	}
}
