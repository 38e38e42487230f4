/*
 * Shows a message that pops to full opacity, holds, then fades. Show sets the text and arms READY;
 * the next Update sets alpha to 1 and the hold timer to 0.5, then each frame eases the timer and,
 * once below 0.01, the alpha toward zero until STOPPED.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasGroup))]
public class UIMessage : MonoBehaviour {

	CanvasGroup canvasGroup;

	Text text;

	public float animationSpeed = 1f;

	float stillTime = 1f;

	State state = State.STOPPED;

	private enum State { READY, RUNNING, STOPPED };


	void Awake(){

		canvasGroup = GetComponent<CanvasGroup> ();
		// Needs a direct child named Text.
		text = transform.FindChild ("Text").GetComponent<Text> ();
	}


	void Start(){
		// If Show ran before Start, this reset cancels that message.
		state = State.STOPPED;

		canvasGroup.alpha = 0f;

		stillTime = canvasGroup.alpha / 2f;
	}


	public void Show(string message){

		text.text = message;

		state = State.READY;
	}

	void Update(){

		if (state == State.STOPPED)
			return;

		if (state == State.READY) {
			canvasGroup.alpha = 1f;

			stillTime = canvasGroup.alpha / 2f;

			state = State.RUNNING;
		}

		stillTime = Mathf.Lerp (stillTime, 0f, Time.deltaTime * animationSpeed);

		if (stillTime > 0.01f) {
			return;
		}

		canvasGroup.alpha = Mathf.Lerp (canvasGroup.alpha, 0f, Time.deltaTime * animationSpeed);

		if(canvasGroup.alpha < 0.01f){
			canvasGroup.alpha = 0f;

			stillTime = canvasGroup.alpha / 2f;

			state = State.STOPPED;
		}
	}
}
