using UnityEngine;
using System.Collections;

/// <summary>
/// The game scene's controller: joins the car, its sounds, its overtakes and the dialogs, and
/// holds what the on-screen buttons press.
/// </summary>
public class GameController : MonoBehaviour, OvertakeListener {

	public const string PREFS_DESTROYED_ENEMIES = "prefs_destroyed_enemies";

	// Held down by the on-screen gas, brake, left and right buttons.
	public bool gasPressed;
	public bool brakePressed;
	public bool leftCtrlDown;
	public bool rightCrtlDown;

	public PlayerController playerController;
	public SoundManager soundManager;
	public DialogController dialogController;

	public int closeOvertakes;

	void Awake(){
		playerController.SetGameController (this);
		playerController.SetSoundManager (soundManager);
		playerController.GetComponent<Overtaker> ().overtakeListener = this;
	}

	/// <summary>
	/// The car waits for the tap-to-start button, which clears the dialog and resumes it.
	/// </summary>
	void Start(){
		dialogController.ShowStartingDialog ();
		playerController.Pause ();
	}

	/// <summary>
	/// Pays coins worth the whole part of the speed.
	/// </summary>
	public void OnOvertakeDone(float speed){
		closeOvertakes++;
		PrefsHelper.AddMoney ((int)speed);
	}

	public void OnPlayerDestroyed(){
		dialogController.ShowGameOverTitle ();
		StartCoroutine (ShowGameOverMenu ());
	}

	private IEnumerator ShowGameOverMenu(){
		yield return new WaitForSeconds (2f);
		dialogController.ShowGameOverMenu ();
	}
}
