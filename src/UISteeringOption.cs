/*
 * Binds UI toggles to the steering choice stored as an int under prefs_steering. Init turns on
 * each toggle whose option matches the stored value and turns off the rest; Save stores the option
 * of the first toggle found on, or 0 (TILTING) when none is on or nothing is stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISteeringOption : MonoBehaviour {

	const string PREFS_UI_STEERING = "prefs_steering";
	
	public enum Option{
		TILTING,
		ARROWS,
		STEERING_WHEEL
	}
	
	[Serializable]
	public struct OptionToggle{
		public Toggle toggle;
		public Option option;
	}
	
	public OptionToggle[] toggles;
	
	void Start(){
		Init ();
	}
	
	internal void Init(){
		
		Option option = Load ();
		
		for (int i = 0; i < toggles.Length; i++) {
			
			if(toggles[i].option == option){
				toggles[i].toggle.isOn = true;
			} else {
				toggles[i].toggle.isOn = false;
			}
		}
	}
	
	internal int GetActiveToggleId(){
		
		for (int i = 0; i < toggles.Length; i++) {
			
			if(toggles[i].toggle.isOn){
				return (int)toggles[i].option;
			}
		}
		
		return 0;
	}

	public void Save(){

		int option = GetActiveToggleId ();

		PrefsHelper.SetInt (PREFS_UI_STEERING, option);
	}

	public static Option Load(){
		return (Option)PrefsHelper.GetInt (PREFS_UI_STEERING, 0);
	}
}
