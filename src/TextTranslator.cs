/*
 * Writes the label for its chosen UIText key into the attached Text, at Start and on every
 * language switch.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextTranslator : MonoBehaviour {

	public Dictionary.UIText uiText;

	public void Translate(Dictionary d){
		GetComponent<Text> ().text = d.GetString (uiText);
	}

	void Start(){
		Translate(UILocalizator.DICTIONARY);
	}
}
