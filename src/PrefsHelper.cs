using UnityEngine;

/// <summary>
/// Saved settings and totals over PlayerPrefs; each set is saved at once.
/// </summary>
public static class PrefsHelper {

	const string PREFS_MONEY = "prefs_money";

	public static int GetInt(string key, int defaultValue){
		return PlayerPrefs.GetInt (key, defaultValue);
	}

	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt (key, value);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Stored as 1 or 0.
	/// </summary>
	public static void SetBool(string key, bool value){
		SetInt (key, value ? 1 : 0);
	}

	public static int GetMoney(){
		return GetInt (PREFS_MONEY, 0);
	}

	public static void AddMoney(int amount){
		SetInt (PREFS_MONEY, GetMoney () + amount);
	}
}
