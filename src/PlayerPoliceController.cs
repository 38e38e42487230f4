/*
 * Turns the player car into a police car with flashing red and blue lights, headlights and a
 * siren, on top of the base driving loop. Awake does name lookups after the base setup, Update
 * pulses the lights after the base step, and the crash and pause paths also silence the siren.
 */
using UnityEngine;

/// <summary>
/// Unity adds these components if they are missing; the base class reads the AudioSource to set the
/// engine pitch.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(BoxCollider))]
public class PlayerPoliceController : PlayerController {

	private ParticleSystem criminalExplosion;
	private Light redLight;
	private Light blueLight;
	private Light headlights;
	private AudioSource policeSirenSound;

	public bool SirenOn;
	public bool LightsOn;

	public float policeLightsSpeed = 2.0f;
	public float maxPoliceLightsIntensitiy = 0.7f;

	void Awake(){
		base.Awake();
		criminalExplosion = GameObject.Find("criminal_explosion").GetComponent<ParticleSystem>();
		redLight = transform.FindChild("light_red").GetComponent<Light>();
		redLight.gameObject.SetActive(false);
		blueLight = transform.FindChild("light_blue").GetComponent<Light>();
		blueLight.gameObject.SetActive(false);
		headlights = transform.FindChild("headlights").GetComponent<Light>();
		headlights.gameObject.SetActive(false);
		policeSirenSound = GameObject.Find("police_siren").GetComponent<AudioSource>();
		// Parenting the siren source to the car makes it travel with the car instead of staying
		// where the scene placed it.
		policeSirenSound.transform.parent = this.transform;
		gameObject.tag = "police";
	}

	void Update () {
		base.Update();
		if (SirenOn){
			// The 1.57 offset, about a quarter turn, makes the lights alternate: with speed 2 and
			// max 0.7, at time 0.785 red is near 0.7 and blue near 0.
			this.redLight.intensity = this.maxPoliceLightsIntensitiy * Mathf.Abs(Mathf.Sin(Time.time * this.policeLightsSpeed));
			this.blueLight.intensity = this.maxPoliceLightsIntensitiy * Mathf.Abs(Mathf.Sin(Time.time * this.policeLightsSpeed + 1.57f));
		}
	}

	public override void UpdateWheels ()
	{
		if (yRotation > 6 && currentSpeed > 15){
			if (!leftSkid.enabled){
				soundManager.TireSkid();
			}
			leftSkid.enabled = true;
		} else if (yRotation < -6 && currentSpeed > 15){
			if (!rightSkid.enabled){
				soundManager.TireSkid();		
			}
			rightSkid.enabled = true;
		} else if (isBraking && currentSpeed > 20){
			if (!leftSkid.enabled){
				soundManager.TireSkid();		
			}
			leftSkid.enabled = true;
			rightSkid.enabled = true;
		} else {
			leftSkid.enabled = false;
			rightSkid.enabled = false;
		}

		// The skid rules match the base; only the positive spin sign differs, turning the wheels
		// the other way.
		wheelFL.Rotate(currentSpeed, 0, 0, Space.Self);
		wheelFR.Rotate(currentSpeed, 0, 0, Space.Self);
		wheelRL.Rotate(currentSpeed, 0, 0, Space.Self);
		wheelRR.Rotate(currentSpeed, 0, 0, Space.Self);
	}
	/**
	 * Checa os trigger, a policia matou o criminal.
	 */
	void OnTriggerEnter(Collider other){
		// Only traffic cars crash the car, and only once.
		if ((other.tag == "enemy" || other.tag == "criminal") && state != State.DESTROYED)
			DestroyAndFollow();
	}

	public void DestroyAndFollow(){
		// Unparenting frees the camera track from the car; in the destroyed state the base Update
		// keeps moving it forward on its own at the last speed.
		cameraTrack.parent = null;
		GameObject.Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		this.state = State.DESTROYED;
		this.soundManager.Crash();
		this.policeSirenSound.Stop();
		gameController.OnPlayerDestroyed();
	}

	/// <summary>
	/// Unlike DestroyAndFollow, the camera track stays attached to the car and the criminal crash
	/// sound plays.
	/// </summary>
	public void DestroyAndStop(){
		GameObject.Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		this.state = State.DESTROYED;
		this.soundManager.CrashCriminal();
		this.policeSirenSound.Stop();
		gameController.OnPlayerDestroyed();
	}

	public void ToogleLights(){
		this.LightsOn = !this.LightsOn;
		headlights.gameObject.SetActive(LightsOn);
	}

	public void ToggleSiren(){
		this.SirenOn = !this.SirenOn;
		if (SirenOn){
			this.blueLight.gameObject.SetActive(true);
			this.redLight.gameObject.SetActive(true);
			policeSirenSound.Play();
		} else {
			this.blueLight.gameObject.SetActive(false);
			this.redLight.gameObject.SetActive(false);
			policeSirenSound.Stop();
		}
	}

	/// <summary>
	/// The siren is stopped here because the base only stops the car's own AudioSource.
	/// </summary>
	public override void Pause ()
	{
		policeSirenSound.Stop();
		base.Pause ();
	}

	public override void Resume ()
	{
		if (SirenOn){
			policeSirenSound.Play();
		}
		base.Resume ();
	}
}
