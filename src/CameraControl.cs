/*
 * Runs a mode-based camera for the player boat. SetState remembers the previous mode, then a
 * SetState_* method sets limits, sensitivities, starting angles, target zoom and which cockpit
 * glass is shown. LateUpdate hands each frame to the matching UpdateState_* method. Those methods
 * add mouse input to target values, ease the current values toward them through UpdateValues, and
 * then place the camera relative to the lookAtObjects entry indexed by the mode's integer value.
 * Initialize turns off the glow effects on both cameras and picks the first mode. Start loads the
 * localized mode names that SetStateWithMessage displays.
 */
using UnityEngine;

[AddComponentMenu("Fischkutter/Camera Control")]
public class CameraControl : MonoBehaviour {
	
	public float sensitivity_X = 10F;
	public float sensitivity_Y = 10F;
	public float speed_X = 0.5F;
	public float speed_Y = 0.5F;
	
	public float speed_Z = 1.5F;
	
	public float minimum_X = -360F;
	public float maximum_X = 360F;
	public float minimum_Y = -60F;
	public float maximum_Y = 60F;
	
	/// <summary>
	/// Active mode; its integer value also indexes lookAtObjects, so every orbiting mode needs a
	/// matching entry.
	/// </summary>
	public CameraState inState = CameraState.debug;
	CameraState lastState = CameraState.debug;
	
    public Camera skyCam;
    public Camera mainCam;
    private GlowThresholdEffect bloom;
    private GlowThresholdEffect bloomSky;
	
	
	public PlayerBoat Player;
	public GameObject[] lookAtObjects;
	
	float[] save_rotation_X;
	float[] save_rotation_Y;
	float[] save_distance;
	
	public float distance = 10.0f;
	public float distance_new = 10.0f;
	public float distance_max = 10.0f;
	public float distance_min = 1.0f;

	public float Damping_X = 2.0f;
	public float Damping_Y = 3.0f;	
	public float Damping_Distance = 3.0f;
	
	public float ini_rotation_X = 0.0f;
	public float ini_rotation_Y = 0.0f;
	/// <summary>
	/// rotation_new_* and distance_new are targets written by input and by SetState_*; rotation_X/Y
	/// and distance trail them through UpdateValues.
	/// </summary>
	public float rotation_new_X = 0.0f;
	public float rotation_new_Y = 0.0f;
	public float rotation_X = 0.0f;
	public float rotation_Y = 0.0f;
	public float eye_Z = 0.0f;
	public bool cam_fixed = true;
	public bool cam_ini_rotation = true;

	private Vector3 axis_input;

	private Quaternion originalRotation;
    private Quaternion tempRotation;

    public float facMovement = 1f;
    public float facRotate = 1f;
    public float facZoom = 40f;

    public bool facUseTimeDelta;

    public Vector3 cutsceneCenter;

	InterfaceMessage msg;
	/// <summary>
	/// Set on every mode change, so SetStateWithMessage only shows a message when switching to a
	/// mode other than the last one set.
	/// </summary>
	CameraState msgState;
	string[] msgTexts;
	/// <summary>
	/// Follows the msgTexts order filled in Start; debug, cutscene and any other mode return an
	/// empty string.
	/// </summary>
	string GetStateText(CameraState cstate){
		switch(cstate){
		case CameraState.game_ego:
			return msgTexts[0];
		case CameraState.game_cockpit:
			return msgTexts[1];
		case CameraState.game_outside:
			return msgTexts[2];
		case CameraState.game_top:
			return msgTexts[3];
		case CameraState.game_back:
			return msgTexts[4];
		case CameraState.game_follow:
			return msgTexts[5];
		}
		return "";
	}
	void Start(){
		msgTexts = new string[6];
		msgTexts[0] = Localization.GetLocString("msg_cam_ego");
		msgTexts[1] = Localization.GetLocString("msg_cam_cockpit");
		msgTexts[2] = Localization.GetLocString("msg_cam_outside");
		msgTexts[3] = Localization.GetLocString("msg_cam_top");
		msgTexts[4] = Localization.GetLocString("msg_cam_back");
		msgTexts[5] = Localization.GetLocString("msg_cam_follow");
		
		if(!LevelManager.isParent(gameObject)){
		return; // temporarily just use one camera
		}
	}
	/// <summary>
	/// Wraps once by 360 only when the angle is beyond ±360, then clamps, e.g. 400 with limits
	/// -60..60 becomes 40, and -370 becomes -10.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max) {
			if (angle < -360F)
				angle += 360F;
			if (angle > 360F)
				angle -= 360F;
			return Mathf.Clamp (angle, min, max);
	}
	/// <summary>
	/// Moves a Damping * deltaTime fraction of the gap each frame, e.g. Damping_Y 3 at 60 fps
	/// closes 5% per frame. The distance limits set in this class keep zoom gaps well under 180,
	/// where LerpAngle behaves like a plain lerp.
	/// </summary>
	private void UpdateValues()
	{
		rotation_X = Mathf.LerpAngle (rotation_X, rotation_new_X, Damping_X * Time.deltaTime);
		rotation_Y = Mathf.LerpAngle(rotation_Y, rotation_new_Y, Damping_Y * Time.deltaTime);
		distance = Mathf.LerpAngle(distance, distance_new, Damping_Distance * Time.deltaTime);
	}
	/// <summary>
	/// Left drag pans in the camera's own plane and the wheel dollies along its view. Right drag
	/// rotates at once, with no damping.
	/// </summary>
	public void UpdateState_Debug(){

        if (Input.GetMouseButton(0))
        {
            transform.Translate(Input.GetAxis("Mouse X") * speed_X * facMovement, Input.GetAxis("Mouse Y") * speed_Y * facMovement, 0);

        }
        transform.Translate(0, 0, Input.GetAxis("Mouse ScrollWheel") * speed_X * facZoom);

        if (Input.GetMouseButton(1))
        {
            rotation_X += Input.GetAxis("Mouse X") * speed_X * 5 * facRotate;
            rotation_Y += Input.GetAxis("Mouse Y") * speed_X * -5 * facRotate;

            transform.rotation = Quaternion.Euler(new Vector3(rotation_Y, rotation_X, 0));
        }
	}
	public void UpdateState_Outside(){

        rotation_new_X += Input.GetAxis("Mouse X") * sensitivity_X;
        // The modulo keeps yaw inside ±360 so the camera can circle freely, while pitch stays
        // clamped.
        rotation_new_X %= 360f;

        rotation_new_Y += Input.GetAxis("Mouse Y") * -sensitivity_Y;
        rotation_new_Y = ClampAngle(rotation_new_Y, minimum_Y, maximum_Y);


        distance_new -= Input.GetAxis("Mouse ScrollWheel") * speed_Z * facZoom * 0.5F;
		distance_new = Mathf.Clamp(distance_new,distance_min,distance_max);

		UpdateValues();

		tempRotation = Quaternion.Euler(rotation_Y, rotation_X, 0);
		// Orbits by turning a backward offset, e.g. yaw 0, pitch 0 and distance 12 puts the camera
		// 12 units behind the anchor on world -z.
		transform.position = lookAtObjects[(int)inState].transform.position + tempRotation * new Vector3(0.0f, 0.0f, -distance);
		transform.LookAt(lookAtObjects[(int)inState].transform.position + new Vector3(0, eye_Z, 0)); // look at boat

	}
	public void UpdateState_Ego(){ // 2D
		rotation_new_X += Input.GetAxis("Mouse X") * sensitivity_X;
		rotation_new_X = ClampAngle (rotation_new_X, minimum_X, maximum_X);
		
		rotation_new_Y += Input.GetAxis("Mouse Y") * -sensitivity_Y;
		rotation_new_Y = ClampAngle (rotation_new_Y, minimum_Y, maximum_Y);
		
		distance_new -= Input.GetAxis("Mouse ScrollWheel") * speed_Z * facZoom * 0.5F;
		distance_new = Mathf.Clamp(distance_new,distance_min,distance_max);

		UpdateValues();
		
		// Yaw is relative to the player's heading, so the view turns with the boat.
		tempRotation = Quaternion.Euler(rotation_Y, rotation_X + Player.transform.rotation.eulerAngles.y , 0);
		
		transform.position = lookAtObjects[(int)inState].transform.position + tempRotation * new Vector3(0.0f, 0.0f, -distance);
		transform.LookAt(lookAtObjects[(int)inState].transform.position + new Vector3(0, eye_Z, 0)); // look at boat
	}
	public void UpdateState_Cockpit(){ // 2D
		rotation_new_X += Input.GetAxis("Mouse X") * sensitivity_X;
		rotation_new_X = ClampAngle (rotation_new_X, minimum_X, maximum_X);
		
		rotation_new_Y += Input.GetAxis("Mouse Y") * -sensitivity_Y;
		rotation_new_Y = ClampAngle (rotation_new_Y, minimum_Y, maximum_Y);
		
		UpdateValues();
		
		// No orbit here: the camera sits at the anchor raised by eye_Z and only rotates.
		transform.rotation = Quaternion.Euler(rotation_Y, rotation_X + Player.transform.rotation.eulerAngles.y , 0);
		
		transform.position = lookAtObjects[(int)inState].transform.position + new Vector3(0, eye_Z, 0);
		
	}
	public void UpdateState_Follow(){ // 2D
		distance_new -= Input.GetAxis("Mouse ScrollWheel") * speed_Z * facZoom * 0.5F;
		distance_new = Mathf.Clamp(distance_new,distance_min,distance_max);
		
		rotation_new_X += Input.GetAxis("Mouse X") * sensitivity_X;
		rotation_new_X = ClampAngle (rotation_new_X, minimum_X, maximum_X);
		
		rotation_new_Y += Input.GetAxis("Mouse Y") * -sensitivity_Y;
		rotation_new_Y = ClampAngle (rotation_new_Y, minimum_Y, maximum_Y);
		
		UpdateValues();
		// Yaw is relative to the followed object's heading rather than the world, so the camera
		// stays behind it as it turns.
		tempRotation = Quaternion.Euler(rotation_Y, lookAtObjects[(int)inState].transform.rotation.eulerAngles.y + (rotation_X), 0);
		
		transform.position = lookAtObjects[(int)inState].transform.position + tempRotation * new Vector3(0.0f, 0.0f, -distance);
		transform.LookAt(lookAtObjects[(int)inState].transform.position + new Vector3(0, eye_Z, 0)); // look at boat
	}
	public void UpdateState_Top(){
		
		distance_new -= Input.GetAxis("Mouse ScrollWheel") * speed_Z * facZoom * 0.5F;
		distance_new = Mathf.Clamp(distance_new,distance_min,distance_max);

		// Yaw changes only while a mouse button is held. Pitch takes no input and keeps the value
		// set by SetState_Top.
		if(Input.GetMouseButton(0) || Input.GetMouseButton(1)){
			rotation_new_X += Input.GetAxis("Mouse X") * sensitivity_X;
			rotation_new_X %= 360f;
		}

		UpdateValues();

		tempRotation = Quaternion.Euler(rotation_Y, rotation_X, 0);
		transform.position = lookAtObjects[(int)inState].transform.position + tempRotation * new Vector3(0.0f, 0.0f, -distance);
		transform.LookAt(lookAtObjects[(int)inState].transform.position + new Vector3(0, eye_Z, 0)); // look at boat
	}
	
	public void UpdateState_Back(){

        distance_new -= Input.GetAxis("Mouse ScrollWheel") * speed_Z * facZoom * 0.5F;

        UpdateValues();

		// This clamp runs after easing, so its effect on the actual distance shows from the next
		// frame on.
		distance_new = Mathf.Clamp(distance_new,distance_min,distance_max);
		
		tempRotation = Quaternion.Euler(rotation_Y, rotation_X + lookAtObjects[(int)inState].transform.rotation.eulerAngles.y, 0);
		transform.position = lookAtObjects[(int)inState].transform.position + tempRotation * new Vector3(0.0f, 0.0f, -distance);
		transform.LookAt(lookAtObjects[(int)inState].transform.position + new Vector3(0, eye_Z, 0)); // look at boat
	}
	
	public void UpdateState_Cutscene(){
		
		UpdateValues();
		// The target yaw grows 8 degrees per second; because UpdateValues ran first, the current
		// angle trails by one frame.
		rotation_new_X += Time.deltaTime * 8;
		
		tempRotation = Quaternion.Euler(rotation_Y, ini_rotation_X + rotation_X, 0);
		transform.position = cutsceneCenter+ tempRotation * new Vector3(0.0f, 0.0f, -distance);
		transform.LookAt(cutsceneCenter); // look at point
	}
	public void SetState_Last()
	{
		// Only one previous mode is kept, so calling this twice switches back and forth between
		// the last two.
		SetState(lastState);
	}
	public void SetState_Debug(){
		speed_X=80;
        speed_Y=40;
	}
	public void SetState_Outside(){

        Player.CockpitGlassIn.active = false;
        Player.CockpitGlassOut.active = true;
        Player.isCockpitGlassIn = false;

		minimum_Y=1.0f;
        maximum_Y=40.0f;
        // The current angles are set directly, not the targets, so the view starts at the boat's
        // heading and then eases toward the targets left by the previous mode.
        ini_rotation_X = Player.transform.rotation.eulerAngles.y;
        ini_rotation_Y = 0.0f;
		
		rotation_X=ini_rotation_X;
		rotation_Y=ini_rotation_Y;

		speed_Z = 1.0f; // zoom control speed
		eye_Z = 0.1f;
        sensitivity_Y = 2.5f;
        sensitivity_X = 2.5f;
		distance_min = 3.0f; // zoom distance
		distance_max = 20.0f;
		
		distance_new = 12;
	}
	public void SetState_Ego(){

        Player.CockpitGlassIn.active = true;
        Player.CockpitGlassOut.active = false;
        Player.isCockpitGlassIn = true;

		
		minimum_X=-60.0f;
		maximum_X=60.0f;
		minimum_Y=-20.0f;
		maximum_Y=55.0f;

        // Zero here means straight ahead, because UpdateState_Ego adds the player's heading.
        ini_rotation_X = 0.0f;
        ini_rotation_Y = 0.0f;
		
		rotation_X=ini_rotation_X;
		rotation_Y=ini_rotation_Y;
		speed_Z = 1.0f;
		eye_Z = 0.1f;
        sensitivity_Y = 1.5f;
        sensitivity_X = 1.5f;
        distance_min = 0.5f;
		distance_max = 1.8f;

		distance_new=0.8f;
		
	}
	public void SetState_Cockpit(){

        Player.CockpitGlassIn.active = true;
        Player.CockpitGlassOut.active = false;
        Player.isCockpitGlassIn = true;

		
		minimum_X=-60.0f;
		maximum_X=60.0f;
		minimum_Y=-20.0f;
		maximum_Y=40.0f;

        ini_rotation_X = 0.0f;
        ini_rotation_Y = 10.0f;
		
		rotation_X=ini_rotation_X;
		rotation_Y=ini_rotation_Y;
		speed_Z = 1.0f;
		eye_Z = 0.0f;
        sensitivity_Y = 1.5f;
        sensitivity_X = 1.5f;
        distance_min = 0.0f;
		distance_max = 3.0f;

        distance_new = 0.3f;
		
	}
	public void SetState_Follow(){

        Player.CockpitGlassIn.active = false;
        Player.CockpitGlassOut.active = true;
        Player.isCockpitGlassIn = false;

		
		minimum_X=-120.0f;
		maximum_X=120.0f;
		minimum_Y=1.0f;
        maximum_Y = 50.0f;

	        
		ini_rotation_X = 0.0f;
        ini_rotation_Y = 25.0f;
		
		// Only the targets are set, so the view eases in from where the previous mode left it.
		rotation_new_X = ini_rotation_X;
		rotation_new_Y = ini_rotation_Y;
		speed_Z = 5.0f;
		eye_Z = 0.2f;
        sensitivity_X = 3.0f;
        sensitivity_Y = 3.0f;
        distance_min = 8.0f;
		distance_max = 30.0f;

		distance_new = 15.0f;
	}
	
	public void SetState_Top(){

        Player.CockpitGlassIn.active = false;
        Player.CockpitGlassOut.active = true;
        Player.isCockpitGlassIn = false;

		minimum_X=-360.0f;
		maximum_X=360.0f;
		// Equal limits pin the pitch at 80 degrees.
		minimum_Y=80.0f;
        maximum_Y = 80.0f;
        
		// inState already holds the new mode here, because SetState assigns it before calling this
		// method.
		ini_rotation_X = lookAtObjects[(int)inState].transform.rotation.eulerAngles.y + 45 ;
        ini_rotation_Y = 80.0f;
		
		rotation_new_X = ini_rotation_X;
		rotation_new_Y = ini_rotation_Y;
		speed_Z = 5.0f;
		eye_Z = 0.2f;
        sensitivity_X = 3.0f;
        sensitivity_Y = 3.0f;
        distance_min = 5.0f;
		distance_max = 50.0f;

		distance_new = 25.0f;
	}
	public void SetState_Back(){

        Player.CockpitGlassIn.active = false;
        Player.CockpitGlassOut.active = true;
        Player.isCockpitGlassIn = false;

		minimum_Y=5.0f;
        maximum_Y = 15.0f;
		
		ini_rotation_X = 0.0f;
        ini_rotation_Y = 15.0f;
		
		rotation_new_X = ini_rotation_X;
		rotation_new_Y = ini_rotation_Y;
		speed_Z = 5.0f;
		eye_Z = 2.0f;
        sensitivity_X = 3.0f;
        sensitivity_Y = 3.0f;
        distance_min = 8.0f;
		distance_max = 35.0f;

		distance_new = 25.0f;
	}
	
	public void SetState_Cutscene(){

        Player.CockpitGlassIn.active = false;
        Player.CockpitGlassOut.active = true;
        Player.isCockpitGlassIn = false;

		
        ini_rotation_X = 0.0f;
        ini_rotation_Y = 25.0f;
		
		rotation_new_X = ini_rotation_X;
		rotation_new_Y = ini_rotation_Y;
		speed_Z = 5.0f;
		eye_Z = 1.0f;
        sensitivity_X = 5.0f;
        sensitivity_Y = 5.0f;
        distance_min = 20.0f;
		distance_max = 60.0f;

		distance_new = 35.0f;
	}
	public void SetState(CameraState cstate){
		// The first camera that receives a SetState call becomes StateControl's current camera.
		if(StateControl.instance.currentCamera == null){
			StateControl.instance.currentCamera = this;
		}
		// Returning early keeps lastState from being overwritten with the same mode and skips
		// reapplying the settings.
		if(cstate==inState){
			return;
		}
		lastState = inState;
		inState = msgState = cstate;
		switch(inState)
		{
		case CameraState.debug:
			SetState_Debug();
			break;
		case CameraState.game_outside:
			SetState_Outside();
			break;
		case CameraState.game_ego:
			SetState_Ego();
			break;
		case CameraState.game_cockpit:
			SetState_Cockpit();
			break;
		case CameraState.game_follow:
			SetState_Follow();
			break;
		case CameraState.game_top:
			SetState_Top();
			break;
		case CameraState.game_cutscene:
			SetState_Cutscene();
			break;
		case CameraState.game_back:
			SetState_Back();
			break;
		}

		DebugConsole.Log("[Camera] set state to "+inState.ToString());
	}
	/// <summary>
	/// The message is chosen before SetState updates msgState, so a repeated request shows nothing.
	/// </summary>
	public void SetStateWithMessage(CameraState cstate){
		if(msgState!=cstate)
			GUIMessages.Message_Display(GetStateText(cstate));
		SetState(cstate);
	}
    public void Initialize(CameraState state)
    {
        // mainCam and skyCam must be assigned; the glow components on them are optional.
        bloom = (GlowThresholdEffect)mainCam.gameObject.GetComponent(typeof(GlowThresholdEffect));
        if (bloom != null)
            bloom.enabled = false;
        bloomSky = (GlowThresholdEffect)skyCam.gameObject.GetComponent(typeof(GlowThresholdEffect));
        if (bloomSky != null)
            bloomSky.enabled = false;

        originalRotation = Quaternion.identity;

        // Without a player the camera falls back to debug, since the game-mode setters write to
        // Player.
        if (Player==null)
            state = CameraState.debug;

        SetState(state);

    }
    /// <summary>
    /// Placing the camera in LateUpdate lets it track objects after they have moved in Update.
    /// </summary>
    void LateUpdate()
    {
        switch (inState)
        {
        case CameraState.debug:
            UpdateState_Debug();
            break;
        case CameraState.game_outside:
            UpdateState_Outside();
            break;
        case CameraState.game_ego:
            UpdateState_Ego();
            break;
        case CameraState.game_cockpit:
            UpdateState_Cockpit();
            break;
        case CameraState.game_follow:
            UpdateState_Follow();
            break;
        case CameraState.game_top:
            UpdateState_Top();
            break;
        case CameraState.game_back:
            UpdateState_Back();
            break;
        case CameraState.game_cutscene:
            UpdateState_Cutscene();
            break;
        }
    }
    void Awake()
    {
        // Twelve slots, one per mode index; they start empty and must be filled before a mode that
        // reads them runs.
        lookAtObjects = new GameObject[12];
        save_rotation_X = new float[10];
        save_rotation_Y = new float[10];
        save_distance = new float[10];
        
        // Keeps physics from turning the camera if it carries a rigidbody.
        if (rigidbody)
            rigidbody.freezeRotation = true;
    }
}
