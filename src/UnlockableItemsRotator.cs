using UnityEngine;

/// <summary>
/// The garage's item switcher: shows one item at a time and tells who listens which one it is.
/// </summary>
public class UnlockableItemsRotator : MonoBehaviour {

	public delegate void OnUnlockableItemSelected(int index, UnlockableItem item);

	public event OnUnlockableItemSelected OnItemSelected;

	public UnlockableItem[] items;

	private int index;

	/// <summary>
	/// For the garage's two arrow buttons: step 1 or -1, wrapping around.
	/// </summary>
	public void Rotate(int step){
		index = (index + step + items.Length) % items.Length;

		for (int i = 0; i < items.Length; i++) {
			items[i].gameObject.SetActive (i == index);
		}

		if (OnItemSelected != null) {
			OnItemSelected (index, items[index]);
		}
	}
}
