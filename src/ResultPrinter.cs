/*
 * Every frame this rewrites the two labels with the stored destroyed-enemy count, or 0 if none is
 * stored, and the coin total.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPrinter : MonoBehaviour
{

	public Text enemiesCrashed;
	public Text coins;

	private void Update()
	{
		enemiesCrashed.text = string.Empty + PrefsHelper.GetInt (GameController.PREFS_DESTROYED_ENEMIES, 0);
		coins.text = string.Empty + PrefsHelper.GetMoney ();
	}
}
