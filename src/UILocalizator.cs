/*
 * Holds the one shared language table and pushes its strings to the labels. The DICTIONARY getter
 * builds the table on first use from the code saved in PlayerPrefs ("ENG" when none), and a
 * language button calls OnSwitchLangClicked, which replaces the table, saves the code and
 * re-translates every TextTranslator in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILocalizator : MonoBehaviour {

    
    private static Dictionary INSTANCE;

    public static Dictionary DICTIONARY{
        get{
			if(INSTANCE == null){

				string lang = LoadLang();
				CreateInstance(lang);
			}
			return INSTANCE;
		}
    }

	void Start(){
		TranslateUI ();
	}
	
	public void OnSwitchLangClicked(string lang){
		CreateInstance (lang);
		SaveLang (lang);
		TranslateUI ();
	}
	
	/// <summary>
	/// A code matching no case leaves INSTANCE unchanged, so it can stay null and DICTIONARY then
	/// returns null.
	/// </summary>
	public static void CreateInstance(string lang){
		switch (lang) {
		case "ENG":
			INSTANCE = new ENG ();
			break;
		case "BRA":
			INSTANCE = new BRA ();
			break;
		case "RUS":
			INSTANCE = new RUS ();
			break;
		case "GER":
			INSTANCE = new GER ();
			break;
		case "IND" :
			INSTANCE = new IND ();
			break;
		case "CRO" :
			INSTANCE = new CRO ();
			break;
		case "ESP" :
			INSTANCE = new ESP ();
			break;
			}
	}
	
	private void TranslateUI(){
		TextTranslator[] objs = FindObjectsOfType<TextTranslator> ();
		
		for(int i = 0; i < objs.Length; i++){
			objs[i].Translate(DICTIONARY);
		}
	}
	
	private void SaveLang(string lang){
		PlayerPrefs.SetString ("setting_lang", lang);
		PlayerPrefs.Save ();
	}
	
	private static string LoadLang(){
		return PlayerPrefs.GetString ("setting_lang", "ENG");
	}
}
