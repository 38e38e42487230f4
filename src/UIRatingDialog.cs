/*
 * Rating calls PrefsHelper.AddMoney(500) and NativeHandler.ToGooglePlay; both buttons then hide
 * the dialog and set prefs_rating_required to false.
 */
using UnityEngine;

public class UIRatingDialog : MonoBehaviour {
	
	public void OnRateClicked(){
		
		PrefsHelper.AddMoney (500);
		
		NativeHandler.ToGooglePlay ();
		
		OnCloseClicked ();
	}
	
	public void OnCloseClicked(){
		gameObject.SetActive (false);
		SetRated ();
	}
	
	private void SetRated(){
		PrefsHelper.SetBool ("prefs_rating_required", false);
	}
}
