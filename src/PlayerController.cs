using UnityEngine;

/// <summary>
/// Drives the car forward along its local Z by currentSpeed every frame, steered by tilt or
/// buttons. State is recomputed from input each frame.
/// </summary>
public class PlayerController : MonoBehaviour, PlayerVehicle {

	public bool isInTestMode; 
	public Transform wheelFL, wheelFR, wheelRL, wheelRR;
	protected Transform cameraTrack; 

	protected SoundManager soundManager;
	protected TrailRenderer rightSkid;
	protected TrailRenderer leftSkid;
	protected GameController gameController;
	public GameObject explosionPrefab;

	public enum State {ACCELERATING, BRAKING, NORMAL, PAUSED, DESTROYED}

	//Gameplay Attributes
	public float currentSpeed = 10f;
	private float minSpeed = 7f;
	public float accelerationZ    = 2f;
	private float brakeDeccelerationZ = -10f;
	private float fenceDeccelerationZ = -5f;
	private float deceleration = -2f;
	public float roadLeftX;
	public float roadRightX;
	protected float zRotationFactor = 1.2f;
	public float maxSpeed = 32f;

	//Used to calculate pitch value according to the current speed and gearRatio
	public int[] gearRatio;

	public float currentDistance;
	public float currentBonus;

	//Toucher control attributes
	protected float xAxis;
	protected float minAccelerometerX;
	protected float maxAccelerometerX;

	protected float xSmoothSpeed;

	protected bool touchingFence;

	private Quaternion leanLeftPosition = Quaternion.Euler(new Vector3(-0.1f, 2f, -5f));
	private Quaternion leanRightPosition = Quaternion.Euler(new Vector3(0f, 0f, 5f));
	private Quaternion leanOnBrake = Quaternion.Euler(new Vector3(2f, 0f,0f));
	private Quaternion leanOnAcceleration = Quaternion.Euler(new Vector3(-2f, 0f,0f));

	protected State state;
	private Vector3 initPosition;

	protected bool isBraking;

	protected float xRotation;
	protected float yRotation;
	protected float zRotation;
	private Quaternion initialRotation;
	private int vertical;

	private bool steeringByTiltingPhone = true;

	public void SetGameController (GameController gc){
		this.gameController = gc;
	}

	public void SetSoundManager (SoundManager sm){
		this.soundManager = sm;
	}

	public Transform GetCameraTrack (){
		return cameraTrack;
	}

	public Transform COM (){
		return transform;
	}

	public float CurrentSpeed (){
		return currentSpeed;
	}

	// Use this for initialization
	public virtual void Awake(){
		cameraTrack = transform.FindChild("camera_track");
		rightSkid = transform.FindChild("rightSkid").GetComponent<TrailRenderer>();
		leftSkid = transform.FindChild("leftSkid").GetComponent<TrailRenderer>();
		explosionPrefab = GameObject.Find("explosion");

		initPosition = transform.position;
		initialRotation = transform.rotation;
		
		minAccelerometerX = -0.3f;
		maxAccelerometerX = 0.3f;
		xSmoothSpeed = 5f;
		state = State.NORMAL;
		leftSkid.enabled = false;
		rightSkid.enabled = false;
		touchingFence = false;
		isBraking = false;
		steeringByTiltingPhone = UISteeringOption.Load() == UISteeringOption.Option.TILTING;
	}

	/// <summary>
	/// Kept empty so setup happens in Awake, which subclasses extend.
	/// </summary>
	void Start () {	
	}

	public void LateUpdate(){
		float acceleration = steeringByTiltingPhone ? Input.acceleration.x : 0;
		acceleration *= 0.4f;
		// Tilt is scaled by 0.4, clamped to ±0.3, then eased toward at 5 per second. A full tilt
		// of 1.0 gives 0.4, capped to 0.3. Because this runs after Update, the button nudges to
		// xAxis are pulled back toward this target every frame.
		xAxis = Mathf.Lerp(xAxis, Mathf.Clamp(acceleration, minAccelerometerX, maxAccelerometerX), xSmoothSpeed * Time.deltaTime);

	}

	// Update is called once per frame
	public virtual void Update () {
		// After a crash the camera track is detached, so moving it alone carries the view on past
		// the wreck at the last speed.
		if (state == State.DESTROYED){
			GetComponent<AudioSource>().Stop();
			cameraTrack.Translate(0, 0, currentSpeed * Time.deltaTime);			
			return;
		} else if (state == State.PAUSED){
			return;
		} else {
			UpdatePosition ();
			UpdateRotation();
			UpdateEngineSound();
			this.UpdateWheels();
			transform.Translate(0, 0, currentSpeed * Time.deltaTime);			
		}
	}
	private void FixedUpdate(){
		// Inside FixedUpdate, Time.deltaTime is the fixed step. At speed 20 and a step of 0.02
		// this adds 0.04. It does not check state.
		currentDistance += currentSpeed * Time.deltaTime * 0.1f;
	}
	/**
	 * Atualiza a posicao do player nos trilhos.
	 */
	private void UpdatePosition(){

		Vector3 position = transform.position;
		// Touch input sets state first. In test mode, keys run afterwards and override it.
		this.detectTouchInput();
		if (isInTestMode)
		this.detectKeyInput();
		// xAxis is a per-frame sideways offset, not multiplied by Time.deltaTime.
		position.x += xAxis;

			//update car speed
			if (state == State.ACCELERATING){
				vertical = 1;
				this.speedUp();
			} else if(state == State.BRAKING) {
				vertical = -1;
				this.slowDown();
			} else {
				vertical = 0;
				this.speedNormalize();
			}

			//if is on the base line and start hit the fences
			if (position.x <= roadLeftX) {
				position.x = roadLeftX;
				if (!touchingFence)
					this.soundManager.HitFence();
				touchingFence = true;
			}
			else if (position.x >= roadRightX) {
				position.x = roadRightX;
				if (!touchingFence)
					this.soundManager.HitFence();
				touchingFence = true;
			}
			else {
				touchingFence = false;
			}

			//if the player touch the fence, decrease his speed
			if (touchingFence)
				this.fenceSlowDown();

			transform.position = position;
	}


	/**
	 * Atualiza a rotacao do player conforme os parametros informados.
	 */
	public virtual void UpdateRotation(){
		xRotation = 0; //rotacao no eixo X (frente atraz)
		// At xAxis 0.3 and speed 20, yaw = 0.3 * 66 = 19.8 and roll = 0.3 * 74 = 22.2 degrees.
		yRotation = (xAxis * (50 + currentSpeed * 0.8f));//rotacao no eixo Y (lados)	
		zRotation = (xAxis * (50 + currentSpeed * zRotationFactor));//rotacao no eixo Z (vertical)	
		
		Quaternion nextRotation;
		// Determina os ângulos de rotação em x, y, z de acordo com os valores
		// calculados anteriomente
		if (transform.position.x == roadLeftX && zRotation < 0){
			nextRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		} else if (transform.position.x == roadRightX && zRotation > 0){
			nextRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		} else {
			nextRotation = Quaternion.Euler(new Vector3(-xRotation, yRotation, zRotation));
		}
		// Aplica os ângulos de rotação ao elemento atual
		transform.rotation = Quaternion.Slerp(transform.rotation, nextRotation, 2);
		
	}
	/**
	 * Atualiza a rotacao das rodas do veiculo para parecer com que ele esta andando de fato.
	 */
	public virtual void UpdateWheels(){
		// A turn over 6 degrees above speed 15 marks one side. Braking above 20 marks both. The
		// sound plays only when a trail switches on.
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

		// Spins by currentSpeed degrees per frame, not scaled by time.
		wheelFL.Rotate(-currentSpeed, 0, 0, Space.Self);
		wheelFR.Rotate(-currentSpeed, 0, 0, Space.Self);
		wheelRL.Rotate(-currentSpeed, 0, 0, Space.Self);
		wheelRR.Rotate(-currentSpeed, 0, 0, Space.Self);
	}

	private void detectKeyInput(){
		if (Input.GetKey(KeyCode.UpArrow)){
			state = State.ACCELERATING;
		} else if (Input.GetKey(KeyCode.DownArrow)){
			state = State.BRAKING;
		} else {
			state = State.NORMAL;
		}
		
		if (Input.GetKey(KeyCode.RightArrow)){
			xAxis += 0.01f;
		}
		if (Input.GetKey(KeyCode.LeftArrow)){
			xAxis += -0.01f;
		}
	}

	/**
	 * Checa as entradas de sensores de proximidade/toques na tela para o movimento do moto.
	 */
	private void detectTouchInput(){
		// Gas wins when gas and brake are both held.
		if(gameController.gasPressed){
			state = State.ACCELERATING;
			
		}else if(gameController.brakePressed){
			state = State.BRAKING;
		}else {
			
			state = State.NORMAL;
			
		}
		if(gameController.rightCrtlDown){
			xAxis += 0.01f;
		}
		if(gameController.leftCtrlDown){
			xAxis -= 0.01f;
		}
	}

	/**
	 * Aumenta a velocidade do player ate a velocidade maxima possivel.
	 */
	private void speedUp(){
		// Every speed change is clamped to [minSpeed 7, maxSpeed], so braking never goes below 7.
		// At 2 per second, going from 10 to 32 takes 11 seconds.
		currentSpeed = Mathf.Clamp(currentSpeed + (accelerationZ * Time.deltaTime), minSpeed, maxSpeed);
		isBraking = false;
	}
	/**
	 * Aplica velocidades de desaceleracao como esta no freio.
	 */
	private void slowDown(){
		currentSpeed = Mathf.Clamp(currentSpeed + (brakeDeccelerationZ * Time.deltaTime), minSpeed, maxSpeed);
		isBraking = true;
	}

	/**
	 * Aplica velocidades de desaceleracao como esta tocando na grade.
	 */
	private void fenceSlowDown(){
		currentSpeed = Mathf.Clamp(currentSpeed + (fenceDeccelerationZ * Time.deltaTime), minSpeed, maxSpeed);
	}

	/**
	 * Desacelera gradativamente o player ate atingir a velocidade minima
	 * sem acionar o freio.
	 */
	private void speedNormalize(){
		// Coasting stops slowing once speed is under 8 (minSpeed + 1).
		if (currentSpeed < minSpeed+1) return;
		currentSpeed = Mathf.Clamp(currentSpeed + deceleration * Time.deltaTime, minSpeed, maxSpeed);
		isBraking = false;
	}

	/**
	 * Checa os trigger, se for um inimigo entao marca como destruido 
	 * e desativa o mesmo.
	 */
	public virtual void OnTriggerEnter(Collider other){
		// The camera track is unparented so it stays back from the explosion. The scene explosion
		// object is moved and shown, not copied. A wreck crashes only once.
		if (other.tag == "enemy" && state != State.DESTROYED){
			//Toma distancia se afastando da explosao.
			cameraTrack.parent = null;
			explosionPrefab.transform.position = this.transform.position;
			explosionPrefab.SetActive(true);
			this.state = State.DESTROYED;
			this.soundManager.Crash();
			gameController.OnPlayerDestroyed();
		}
	}

	/**
	 * Atualiza o tom do som do motor cargo. t = currentspeed/ gear ratio.
	 * Usa para isso todos os numeros de gearRatio (tantos as posicoes existirem).
	 */
	private void UpdateEngineSound(){
		// Pitch is 1 plus the position of the speed inside its gear band, giving a range of 1 to
		// 2. With {10, 20, 32} and speed 15, the band is 10 to 20 and pitch is 1.5. gearRatio must
		// be non-empty; the last band runs up to its last entry.
		int k = 0;
		for(; k < this.gearRatio.Length - 1; k++){
			if (this.gearRatio[k] > this.currentSpeed) break;
		}
		float indexMax = 0;
		float indexMin = 0;
		if (k != 0){
			indexMax = this.gearRatio[k];
			indexMin = this.gearRatio[k-1];
		} else {
			indexMax = this.gearRatio[k];
			indexMin = 0f;
		}
		float pitch = ((currentSpeed - indexMin) / (indexMax - indexMin)) + 1;
		GetComponent<AudioSource>().pitch = pitch;
	}

	public Vector3 GetCameraTrackerPosition ()
	{
		return cameraTrack.position;
	}

	/// <summary>
	/// Restores only state and position. Speed, rotation and the camera track's parent are left as
	/// they are.
	/// </summary>
	public void Reset ()
	{
		state = State.NORMAL;
		transform.position = initPosition;
	}

	public virtual void Pause ()
	{
		GetComponent<AudioSource>().Stop();    
		state = State.PAUSED;
	}

	/// <summary>
	/// Returns to NORMAL from any state, including DESTROYED.
	/// </summary>
	public virtual void Resume ()
	{
		GetComponent<AudioSource>().Play();    
		state = State.NORMAL;
	}
}
