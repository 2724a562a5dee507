/*
 * Controls the player's boat as a Unity component: it builds its fishing gear, drives the pivot
 * arms, nets, lights and hangar doors, and publishes the boat's physics state to static fields
 * that other code reads. Awake registers the singleton, fetches the physics and boat components
 * and allocates the two-slot per-side arrays. Initialize must then run: it creates equipment from
 * SideType/BackType (normally set first by prepareEquipmentForMission), sets up the arm
 * animations, builds the localized messages and finally sets isReady. Until then Update does
 * nothing. Afterwards Update mirrors physics each frame, moves the cockpit needles, tallies the
 * catch and checks the mission area and stuck state, then hands off to Update_ManualControl while
 * equipmentControlActive is set.
 */
using UnityEngine;
using System.Collections;

#region PlayerBoat
[AddComponentMenu("Fischkutter/Playerboat")]
public class PlayerBoat : MonoBehaviour {
		
	/// <summary>
	/// Values start at 1. SetManualControl allows manual arm control only for `boat`.
	/// </summary>
	public enum BoatType
	{
		boat = 1,
		trawler = 2
	}
	
	/// <summary>
	/// Assigned in Awake, so the most recently awakened boat is the one other code reaches.
	/// </summary>
	public static PlayerBoat instance;
	#region VARS
	/// <summary>
	/// Update returns at once until Initialize sets this as its last step, so no per-frame logic
	/// runs on half-built equipment.
	/// </summary>
	public bool isReady = false;
	
	
	#region BOAT COMPONENTS / EQUIPMENT
	
		/// <summary>
		/// Static and shared by every boat. SetManualControl sets it when a side is selected, and
		/// Update then routes to Update_ManualControl instead of silencing the arm sounds.
		/// </summary>
		public static bool equipmentControlActive;
		
	// scientific data from boat physics
		
		public BoatPhysics Physic;
		/// <summary>
		/// Fetched in Awake from the same GameObject. It holds the light arrays and on/off flags
		/// that the Switch coroutines toggle.
		/// </summary>
		public Boat BoatControl;
		
	// boat type, for behaviour + meshes
		
		public BoatModel model;
		/// <summary>
		/// Read by SetManualControl; manual arm control is refused unless this is BoatType.boat.
		/// </summary>
		public BoatType type;
		
	// TWEAK: boat nodes for objects	
	
		public SoundLibrary sounds;
		/// <summary>
		/// Side indices into every two-slot per-side array (PivotarmOut, SideNets, armsRope and the
		/// rest).
		/// </summary>
		public const int left = 0; 
		public const int right = 1; 
		/// <summary>
		/// Direction codes for AutoSwitchArm. Any value other than armOut is treated as swinging
		/// in.
		/// </summary>
		public const int armOut = 2; 
		public const int armIn = 3;
	
		/// <summary>
		/// Clip names looked up on each Pivotarm's Animation. AutoSwitchArm plays them, and
		/// createEquipment caches the two "Out" states as armsOut.
		/// </summary>
		public const string rightIn = "rightArmRotateIn";
		public const string rightOut = "rightArmRotateOut";
		public const string leftIn = "leftArmRotateIn";
		public const string leftOut = "leftArmRotateOut";
		
		public GameObject EngineSound;
		/// <summary>
		/// Serves as the listening position for PlayClipAtPoint, as parent of the arm sound objects
		/// and, through its audio source, as player of the arm-mode change sounds.
		/// </summary>
		public CameraControl Camera;
		
		/// <summary>
		/// The Switch coroutines and doHorn wait for this actor's gesture animation before changing
		/// any state. SetupCamera skips the eye-bone targets when it is null.
		/// </summary>
		public ActorCaptain Captain;
		public GameObject CaptainsNode;
		
		/// <summary>
		/// Grown one entry at a time by AddCrewman, which rebuilds the array on each call.
		/// </summary>
		public ActorCrewman[] Crew;
		/// <summary>
		/// Indexed by the integer value of a CrewPosition in AddCrewman.
		/// </summary>
		public GameObject[] CrewNodes;
		public Transform CameraLookAt;
		public Projector Shadow;
		
	// anchors for equipment
		
		public GameObject BackAnchor;
		/// <summary>
		/// Indexed by left and right. hasPivotarms only tests for a non-empty array.
		/// </summary>
		public GameObject[] Pivotarm;
		/// <summary>
		/// Passed to EquipmentControl so the side nets or trap lifters are built on these anchors.
		/// </summary>
		public GameObject[] PivotarmAnchor;

		public bool[] PivotarmOut;			// self explaining, used internal for state memory
		public bool[] PivotarmLowered;		// self explaining, used internal for state memory
		/// <summary>
		/// Per side, the arm clip whose name lacks "ArmRotate". Its normalizedTime is how far the
		/// arm is lowered.
		/// </summary>
		private AnimationState[] PivotarmLowerAnim;
		/// <summary>
		/// Start time of the lowering clip in manual setup, and the floor of the swing-to-lowering
		/// mapping in Update_ManualControl.
		/// </summary>
		public float PivotarmBasicOut;		// way the pivotarm-anim works... bottom of catchers must start above water level!
		
		public EquipmentType SideType;
		/// <summary>
		/// Built by createEquipment, either as fishing nets or as trap lifters, one per side.
		/// </summary>
		public EquipmentObject[] SideNets;
		public bool[] SideNetsLowered;		// self explaining, used internal for state memory
		public bool[] SideNetsCleared;		// self explaining, used internal for state memory
		/// <summary>
		/// Set when SideType is not none. createEquipment then skips back equipment entirely.
		/// </summary>
		public bool hasSideNets;
		/// <summary>
		/// Trap lifters get a fixed 1 per side.
		/// </summary>
		public int[] SideNetsCapacity;		// total amount of fishes the boats can hold in a single cast
		/// <summary>
		/// Update clamps it to the side's capacity each frame. It is reset to 0 when a net is
		/// emptied into the hold.
		/// </summary>
		public float[] SideNetsFilled;		// internal - fishes currently in the nets... link to player scores / rating
		
		/// <summary>
		/// Instantiated under the camera and inactive by default. Toggling `active` starts and
		/// stops the looping arm sounds.
		/// </summary>
		public GameObject PivotArmSound_rope;
		public GameObject PivotArmSound_rotate;

		public bool[] trapLifterHasTrap;
		
		public EquipmentType BackType;
		public EquipmentObject BackEquipment;
		/// <summary>
		/// Set by createEquipment only when SideType is none and BackType is not.
		/// </summary>
		public bool hasBackEquipment;

	// anchors for boat stuff	
	
		public FishCatcher[] Catchers;
		
		/// <summary>
		/// Static total: the sum of both side capacities, or the back equipment's capacity.
		/// </summary>
		public static int CatchersCapacity;
		/// <summary>
		/// Static running catch count, refreshed by Update.
		/// </summary>
		public static int CatchersFilled;
	
		/// <summary>
		/// Entry 0 is always used. Entry 1 is optional and guarded by hasSecondHangarDoor.
		/// </summary>
		public Animation[] HangarDoors;
		/// <summary>
		/// Flipped only after the door clip's length has passed, so while the doors move, manual
		/// control still sees the previous state. When false, it blocks lowering a net that is
		/// inboard.
		/// </summary>
		public bool HangarDoorsOpen;
		public GameObject CockpitGlassIn;
		public GameObject CockpitGlassOut;
		public bool isCockpitGlassIn;
		
		public Renderer CockpitMap;
		public Renderer CockpitTVSonar;

		/// <summary>
		/// Static telemetry copied from Physic on every ready Update, so other code can read it
		/// without holding a reference to the boat.
		/// </summary>
		public static float boatSpeed;
		public static float boatHeeling;
		public static float boatRudder;
		public static float boatDepth;
		public static float boatCompass;
		/// <summary>
		/// Fraction of hit points lost: 1 - cur/max. For example, 25 of 100 left gives 0.75, and 0
		/// left gives 1, which marks the boat sunk.
		/// </summary>
		public static float boatDamage;
		public static bool boatSunk;
		public static bool boatStuck;
		/// <summary>
		/// Copied from Physic each frame, then forced true by the stuck logic when the boat is
		/// blocked backwards or has been stuck at rest for more than 10 seconds.
		/// </summary>
		public static bool boatDeadlocked;
		/// <summary>
		/// Only read here: while true, Update keeps driving disabled.
		/// </summary>
		public static bool boatLocked;
		/// <summary>
		/// Grows only while stuck and nearly stopped (speed under 0.01), and is reset whenever the
		/// boat is not stuck.
		/// </summary>
		public static float boatStuckTimer;
		public static bool boatDamagedEquipment;
		
		/// <summary>
		/// This class only ever sets it true, once the boat is outside the fail bounds. After that,
		/// the cutscene centre stops following the boat.
		/// </summary>
		public static bool missionAreaLeft;
		/// <summary>
		/// Cleared the first frame the boat is sunk, after every crewman still on board has been
		/// told to leave.
		/// </summary>
		public bool crewOnBoard;
	#endregion
	
	#region HUD
	
		/// <summary>
		/// Rotated by Update only while the camera is in the ego or cockpit state.
		/// </summary>
		public GameObject needleFuel;
		public GameObject needleSpeed;
		public GameObject needleCompass;
		public GameObject needleHeeling;
		public GameObject needleOil;
		    
		/// <summary>
		/// Built in setStringsAndMessages and null until Initialize has run.
		/// </summary>
		InterfaceMessage msg_missionAreaBounds;
		InterfaceMessage msg_storageNotOpen;
		InterfaceMessage msg_stuck;
		InterfaceMessage msg_equipment_net_full;
		InterfaceMessage msg_equipment_not_full;
		InterfaceMessage msg_equipment_cleared;
		InterfaceMessage msg_blockedBackwards;
		InterfaceMessage msg_activate_arm;
		InterfaceMessage msg_deactivate_arm;
		InterfaceMessage msg_open_hangar;
		InterfaceMessage msg_close_hangar;
		InterfaceMessage msg_light_front_on;
		InterfaceMessage msg_light_front_off;
		InterfaceMessage msg_light_back_on;
		InterfaceMessage msg_light_back_off;
		InterfaceMessage msg_light_fog_on;
		InterfaceMessage msg_light_fog_off;
		
		/// <summary>
		/// Localized side names, indexed by left/right and inserted into the arm
		/// activate/deactivate messages.
		/// </summary>
		string[] string_sides;
		/// <summary>
		/// Set by createEquipment, and formatted into the trap variant of the "cleared" message,
		/// which is why equipment must be created before the messages.
		/// </summary>
		string string_equipment;
	#endregion
	
	
    /// <summary>
    /// Guards the Sound coroutine so a crash clip is not restarted while one is already playing.
    /// </summary>
    private bool hasSound = false;

	#region ANIMATIONS , pivotarms,nets - crazy :)
		
		/// <summary>
		/// -1 means no arm is under manual control. Otherwise it is the side index used for every
		/// per-side array in Update_ManualControl.
		/// </summary>
		public int activeManualControl = -1;
		/// <summary>
		/// The cached "Out" rotate states. Under manual control their normalizedTime is the arm's
		/// swing, from 0 (in) to 1 (fully out).
		/// </summary>
		private AnimationState[] armsOut;
		/// <summary>
		/// The net's lowering clip per side, either "NetDown" or "NetDown_long". Its normalizedTime
		/// is kept equal to armsRope.
		/// </summary>
		private AnimationState[] netDown;
		/// <summary>
		/// Lower clamp on the swing. It is raised to 0.75 while the arm is out with more than 0.1
		/// of rope paid out, so a lowered net cannot be swung inboard.
		/// </summary>
		private float[] armsMinIn;
		/// <summary>
		/// Rope paid out per side, clamped between 0 and armsRopeMax.
		/// </summary>
		private float[] armsRope;
		/// <summary>
		/// Recomputed every manual frame: 1 when the arm is out; when inboard, armsRopeMaxDown (or
		/// 1 for trap lifters) with the doors open and 0 with them closed.
		/// </summary>
		public float[] armsRopeMax;
		public float armsRopeMaxDown = 1.0f;
		/// <summary>
		/// Rope length an inboard net must reach before it is emptied. The test uses the smaller of
		/// this and armsRopeMaxDown; with the defaults 1.0 and 0.725, that is 0.725.
		/// </summary>
		private float armsRopeClearDistance = 0.725f;
		public bool hasBackAnchor { get { return this.BackAnchor != null; } }
		public bool hasPivotarms { get { return this.Pivotarm.Length > 0; } }
		public bool SideNetsFull_left { get { return this.SideNetsFilled[left] >= this.SideNetsCapacity[left]; } }
		public bool SideNetsFull_right { get { return this.SideNetsFilled[right] >= this.SideNetsCapacity[right]; } }
		/// <summary>
		/// True only with at least two door entries and a non-null second door.
		/// </summary>
		public bool hasSecondHangarDoor { get { return this.HangarDoors.Length > 1 && this.HangarDoors[1] != null; } }
		/// <summary>
		/// Configures one arm for the automatic coroutines. Rotate clips go to layer 10 at speed
		/// 0.2 and clamp on their last frame. The "In" clip is played and jumped to its end so the
		/// arm starts fully in. Any other clip is played backwards at -0.1 from time 0, so it rests
		/// raised, and is stored as the lowering state. PivotarmLowerAnim must be allocated first.
		/// </summary>
		void SetupAnimationPivotarm_Auto(int side) {
	        GameObject boatReference = this.Pivotarm[side];
			

			foreach (AnimationState anim in boatReference.animation) 
			{
				if(anim.name.Contains("ArmRotate"))
				{
					anim.layer = 10;			// TWEAK: animation order in unity3d after respective controlkeys
					anim.speed = 0.2f;
					anim.wrapMode = WrapMode.ClampForever;
					if( anim.name.Contains("In"))
					{
						boatReference.animation.Play(anim.name);
						anim.normalizedTime = 1.0f;
					}
				}
				else
				{
					anim.speed = -0.1f;			// TWEAK: animation order in unity3d after respective animations
					anim.normalizedTime = 0.0f;
					anim.wrapMode = WrapMode.ClampForever;
					anim.layer = 1;
					anim.blendMode = AnimationBlendMode.Blend; 
					boatReference.animation.Play(anim.name);
					PivotarmLowerAnim[side] = anim;
				}
			}
		}
		/// <summary>
		/// Configures one arm for manual control. Every clip gets speed 0, so nothing advances by
		/// itself, and Update_ManualControl writes normalizedTime directly. The "Out" clip starts
		/// at 0 (arm in), and the lowering clip starts at PivotarmBasicOut. If several non-rotate
		/// clips exist, the last one iterated becomes the lowering state.
		/// </summary>
		void SetupAnimationPivotarm_Manual(int side) {
	        GameObject boatReference = this.Pivotarm[side];

			foreach (AnimationState anim in boatReference.animation) 
			{
				if(anim.name.Contains("ArmRotate"))
				{
					anim.layer = 10;			// TWEAK: animation order in unity3d after respective controlkeys
					anim.speed = 0.0f;			// speed of the arm - left - right
					anim.wrapMode = WrapMode.ClampForever;
					if( anim.name.Contains("Out"))
					{
						boatReference.animation.Play(anim.name);
						anim.normalizedTime = 0.0f;
					}
				}
				else
				{
					anim.speed = 0.0f;			// TWEAK: animation order in unity3d after respective animations
					anim.normalizedTime = 0.0f;
					anim.wrapMode = WrapMode.ClampForever;
					anim.layer = 1;
					anim.blendMode = AnimationBlendMode.Blend; 
					boatReference.animation.Play(anim.name);
					PivotarmLowerAnim[side] = anim;
					PivotarmLowerAnim[side].normalizedTime = PivotarmBasicOut;
				}
			}
		}
		/// <summary>
		/// Plays the swing clip for the side and direction, then waits five times the clip length,
		/// matching the 0.2 speed set by the automatic setup (a 2 s clip takes 10 s). PivotarmOut
		/// changes only after the wait, so callers yielding on this see the arm finished.
		/// </summary>
		public IEnumerator AutoSwitchArm(int side, int direction)
		{
			string animToPlay;
			if(side == left)
			{
				if(direction == armOut)
				{
					animToPlay = leftOut;
				}
				else
				{
					animToPlay = leftIn;
				}
			}
			else
			{
				if(direction  == armOut)
				{
					animToPlay = rightOut; 
				}
				else
				{
					animToPlay = rightIn; 
				}
			}
            this.Pivotarm[side].animation.Play(animToPlay);
			yield return new WaitForSeconds(this.Pivotarm[side].animation[animToPlay].length * 5.0f);
			this.PivotarmOut[side] = direction == armOut;
		}				
		/// <summary>
		/// Toggles the arm's lowered state. It sets the lowering clip's speed to ±0.1 and yields
		/// one frame at a time until normalizedTime passes 0 or 1. It then halts the clip and
		/// records the new state, so the flag is only updated once the motion is complete.
		/// </summary>
		public IEnumerator AutoLowerArm(int side)
		{
			if(this.PivotarmLowered[side])
			{
				// pivotarm going up
				DebugConsole.Log("Arm Up");
				this.PivotarmLowerAnim[side].speed = -0.1f;
				while(this.PivotarmLowerAnim[side].normalizedTime > 0.0f)
	            {
	                yield return 1;
	            }
				this.PivotarmLowerAnim[side].speed = 0.0f;
				this.PivotarmLowered[side] = false;
				DebugConsole.Log("Done: Arm Up");
			}
			else
			{
				// pivotarm going down
				DebugConsole.Log("Arm Down");
				this.PivotarmLowerAnim[side].speed = 0.1f;
				while(this.PivotarmLowerAnim[side].normalizedTime < 1.0f)
	            {
	                yield return 1;
	            }
				this.PivotarmLowerAnim[side].speed = 0.0f;
				this.PivotarmLowered[side] = true;
				DebugConsole.Log("Done: Arm Down");
			}
		}			
		/// <summary>
		/// Toggles one net. The catcher is switched off before the net starts rising and switched
		/// on only after it is fully down, so fish are collected only while the net is lowered.
		/// Speed ±0.5 drives the "NetDown" clip to its end, polled each frame.
		/// </summary>
		public IEnumerator AutoLowerNet(int side)
		{
			if(this.SideNetsLowered[side])
			{
				// net going up
				DebugConsole.Log("Net Up");
				this.SideNets[side].script.catcher.gameObject.active = false;
				this.SideNets[side].script.hasAnimation["NetDown"].speed = -0.5f;
				while(this.SideNets[side].script.hasAnimation["NetDown"].normalizedTime > 0.0f)
	            {
	                yield return 1;
	            }
				this.SideNets[side].script.hasAnimation["NetDown"].speed = 0.0f;
				this.SideNetsLowered[side] = false;
			}
			else
			{
				// net going down
				DebugConsole.Log("Net Down");
				this.SideNets[side].script.hasAnimation["NetDown"].speed = 0.5f;
				while(this.SideNets[side].script.hasAnimation["NetDown"].normalizedTime < 1.0f)
	            {
	                yield return 1;
	            }
				this.SideNets[side].script.hasAnimation["NetDown"].speed = 0.0f;
				this.SideNetsLowered[side] = true;
				this.SideNets[side].script.catcher.gameObject.active = true;
			}
		}
		
		/// <summary>
		/// Leaves early when the first boat light slot is missing or null. Otherwise it waits for
		/// the captain's gesture, clicks, flips the flag, shows the matching message and applies
		/// the flag to the light. The visible change therefore lags the input by the gesture's
		/// length.
		/// </summary>
		public IEnumerator SwitchLightsFront()
		{
			if(this.BoatControl.boatLights.Length < 1)
			{
				yield break;
			}
			if(this.BoatControl.boatLights[0] == null)
			{
				yield break;
			}
			yield return this.Captain.StartCoroutine(this.Captain.Animation_SetAction("gearright"));   
            AudioSource.PlayClipAtPoint(this.sounds.Switches[0], this.Camera.transform.position, 0.6f);
            this.BoatControl.lightFrontOn = !this.BoatControl.lightFrontOn;
			if(BoatControl.lightFrontOn)
			{
				GUIMessages.Message_Display(msg_light_front_on.text);
			}
			else
			{
				GUIMessages.Message_Display(msg_light_front_off.text);
			}
            this.BoatControl.boatLights[0].enabled = this.BoatControl.lightFrontOn;
		}		
		
		/// <summary>
		/// Same sequence for the rear light. It needs at least two entries because it uses index 1.
		/// </summary>
		public IEnumerator SwitchLightsBack()
		{
			if(this.BoatControl.boatLights.Length < 2)
			{
				yield break;
			}
			if(this.BoatControl.boatLights[1] == null)
			{
				yield break;
			}
			yield return this.Captain.StartCoroutine(this.Captain.Animation_SetAction("gearright"));   
            AudioSource.PlayClipAtPoint(this.sounds.Switches[0], this.Camera.transform.position, 0.6f);
            this.BoatControl.lightBackOn = !this.BoatControl.lightBackOn;
			if(BoatControl.lightBackOn)
			{
				GUIMessages.Message_Display(msg_light_back_on.text);
			}
			else
			{
				GUIMessages.Message_Display(msg_light_back_off.text);
			}
            this.BoatControl.boatLights[1].enabled = this.BoatControl.lightBackOn;
		}		
		
		/// <summary>
		/// Same sequence for the fog lights. The new flag is applied to every lens flare in the
		/// array.
		/// </summary>
		public IEnumerator SwitchLightsFog()
		{
			if(this.BoatControl.fogLights.Length < 1)
			{
				yield break;
			}
			yield return this.Captain.StartCoroutine(this.Captain.Animation_SetAction("gearright"));   
            AudioSource.PlayClipAtPoint(this.sounds.Switches[0], this.Camera.transform.position, 0.6f);
            this.BoatControl.lightFogOn = !this.BoatControl.lightFogOn;
			if(BoatControl.lightFogOn)
			{
				GUIMessages.Message_Display(msg_light_fog_on.text);
			}
			else
			{
				GUIMessages.Message_Display(msg_light_fog_off.text);
			}
			foreach(LensFlare lensFlare in this.BoatControl.fogLights)
			{
                lensFlare.enabled = this.BoatControl.lightFogOn;
			}
		}				
		
		/// <summary>
		/// Shows the message before the gesture, then plays the open or close clip on both doors.
		/// HangarDoorsOpen flips only after door 0's clip length has passed, so manual net control
		/// keeps treating the doors as in their old state until they finish.
		/// </summary>
		public IEnumerator SwitchHangarDoors()
		{
			if(this.HangarDoorsOpen)
			{
				GUIMessages.Message_Display(msg_close_hangar.text);
				yield return this.Captain.StartCoroutine(this.Captain.Animation_SetAction("gearleft"));   
	            AudioSource.PlayClipAtPoint(this.sounds.Switches[0], this.Camera.transform.position, 0.6f);
	            AudioSource.PlayClipAtPoint(this.sounds.HangarDoors[0], this.HangarDoors[0].gameObject.transform.position, 1.0f);
	            this.HangarDoors[0].Play("door_close", PlayMode.StopAll);
	            if(this.hasSecondHangarDoor)
				{
	            	this.HangarDoors[1].Play("door_close", PlayMode.StopAll);
				}
	            yield return new WaitForSeconds(this.HangarDoors[0]["door_close"].length);
	            this.HangarDoorsOpen = false;
			}
			else
			{
				GUIMessages.Message_Display(msg_open_hangar.text);
	            yield return this.Captain.StartCoroutine(this.Captain.Animation_SetAction("gearleft"));   
	            AudioSource.PlayClipAtPoint(this.sounds.Switches[0], this.Camera.transform.position, 0.6f);
	            AudioSource.PlayClipAtPoint(this.sounds.HangarDoors[0], this.HangarDoors[0].gameObject.transform.position, 1.0f);
	            this.HangarDoors[0].Play("door_open", PlayMode.StopAll);
	            if(this.hasSecondHangarDoor)
				{
	            	this.HangarDoors[1].Play("door_open", PlayMode.StopAll);
				}
	            yield return new WaitForSeconds(this.HangarDoors[0]["door_open"].length);
	            this.HangarDoorsOpen = true;
			}
		}

        /// <summary>
        /// Needs at least one fog light to proceed. The horn clip index is the model's numeric
        /// value minus one, so a model with value 1 uses Horn[0]. The fog flares are then
        /// re-applied from the unchanged fog flag.
        /// </summary>
        public IEnumerator doHorn()
        {
            if (this.BoatControl.fogLights.Length < 1)
            {
                yield break;
            }
            yield return this.Captain.StartCoroutine(this.Captain.Animation_SetAction("gearright"));
            AudioSource.PlayClipAtPoint(this.sounds.Horn[(int)this.model-1], this.Camera.transform.position, 1f);
           
            foreach (LensFlare lensFlare in this.BoatControl.fogLights)
            {
                lensFlare.enabled = this.BoatControl.lightFogOn;
            }
        }

    
		/// <summary>
		/// Retracting runs strictly in order, each step awaited: raise the net, raise the arm, then
		/// swing in, so nothing is dragged inboard while down. Extending awaits the swing out, then
		/// starts net lowering without waiting, so it runs alongside the arm lowering.
		/// </summary>
		public IEnumerator SwitchPivotarmLeft()
		{
			DebugConsole.Log("SwitchPivotarmLeft");
			if(this.PivotarmOut[left])
			{
				
				if(this.SideNetsLowered[left])
				{
					yield return StartCoroutine(this.AutoLowerNet(left));
				}
				if(this.PivotarmLowered[left])
				{
					yield return StartCoroutine(this.AutoLowerArm(left));
				}
				yield return StartCoroutine(this.AutoSwitchArm(left, armIn));
			}
			else
			{
				yield return StartCoroutine(this.AutoSwitchArm(left, armOut));
				if(!this.SideNetsLowered[left])
				{
					this.StartCoroutine(AutoLowerNet(left));
				}
				if(!this.PivotarmLowered[left])
				{
					yield return StartCoroutine(this.AutoLowerArm(left));
				}
			}
		}
		/// <summary>
		/// Mirror of SwitchPivotarmLeft for the right side.
		/// </summary>
		public IEnumerator SwitchPivotarmRight()
		{
			DebugConsole.Log("SwitchPivotarmRight");
			if(this.PivotarmOut[right])
			{
				if(this.SideNetsLowered[right])
				{
					yield return StartCoroutine(this.AutoLowerNet(right));
				}
				if(this.PivotarmLowered[right])
				{
					yield return StartCoroutine(this.AutoLowerArm(right));
				}
				yield return StartCoroutine(this.AutoSwitchArm(right, armIn));
			}
			else
			{
				yield return StartCoroutine(this.AutoSwitchArm(right, armOut));
				if(!this.SideNetsLowered[right])
				{
					this.StartCoroutine(AutoLowerNet(right));
				}
				if(!this.PivotarmLowered[right])
				{
					yield return StartCoroutine(this.AutoLowerArm(right));
				}
			}
		}
		/// <summary>
		/// Selecting the side already active returns to no manual control (-1). Selecting any other
		/// side takes it over. Either way, the static equipmentControlActive follows. Boats of
		/// other types, or without side nets, are always forced back to no manual control.
		/// </summary>
		public void SetManualControl(int side)
		{
			if(this.type == PlayerBoat.BoatType.boat && this.hasSideNets)
			{
				if(this.activeManualControl == side)
				{
					//back from manual to auto
					this.Camera.audio.PlayOneShot(this.sounds.PivotarmStateChange[0], 0.5f);
					this.activeManualControl = -1;
					// The localized side name fills the message's format placeholder.
					GUIMessages.Message_Display(string.Format(msg_deactivate_arm.text, string_sides[side]));
				}
				else
				{
					// switch to manual
					this.Camera.audio.PlayOneShot(this.sounds.PivotarmStateChange[1], 0.5f);
					this.activeManualControl = side;
					GUIMessages.Message_Display(string.Format(msg_activate_arm.text, string_sides[side]));
				}
				equipmentControlActive = activeManualControl > -1;
			}
			else
			{
				this.activeManualControl = -1;
				equipmentControlActive = false;
			}
	    }
		
	#endregion

	/// <summary>
	/// Builds every HUD message from localized strings. The "cleared" message depends on the
	/// mission type: the trap version embeds string_equipment, so createEquipment must have run
	/// before this.
	/// </summary>
	private void setStringsAndMessages()
	{
		msg_missionAreaBounds = new InterfaceMessage(Localization.GetLocString("msg_warning_leaving"));
		msg_storageNotOpen 	  = new InterfaceMessage(Localization.GetLocString("msg_storage_not_open"));
		msg_stuck 			  = new InterfaceMessage(Localization.GetLocString("msg_stuck"));
		msg_equipment_net_full= new InterfaceMessage(Localization.GetLocString("msg_equipment_net_full"));
		msg_equipment_not_full= new InterfaceMessage(Localization.GetLocString("msg_equipment_not_full"));
		msg_blockedBackwards  = new InterfaceMessage(Localization.GetLocString("msg_blockedBackwards"));
		msg_activate_arm 	  = new InterfaceMessage(Localization.GetLocString("msg_activate_arm"));
		msg_deactivate_arm	  = new InterfaceMessage(Localization.GetLocString("msg_deactivate_arm"));
		msg_open_hangar 	  = new InterfaceMessage(Localization.GetLocString("msg_open_hangar"));
		msg_close_hangar 	  = new InterfaceMessage(Localization.GetLocString("msg_close_hangar"));
		msg_light_front_on	  = new InterfaceMessage(Localization.GetLocString("msg_light_front_on"));
		msg_light_front_off	  = new InterfaceMessage(Localization.GetLocString("msg_light_front_off"));
		msg_light_back_on     = new InterfaceMessage(Localization.GetLocString("msg_light_back_on"));
		msg_light_back_off    = new InterfaceMessage(Localization.GetLocString("msg_light_back_off"));
		msg_light_fog_off     = new InterfaceMessage(Localization.GetLocString("msg_light_fog_off"));
		msg_light_fog_on      = new InterfaceMessage(Localization.GetLocString("msg_light_fog_on"));
		if(StateControl.currentMissionType != MissionType.collectTraps)
		{
			msg_equipment_cleared = new InterfaceMessage(Localization.GetLocString("msg_storage_putin_net"));
		}
		else 
		{
			msg_equipment_cleared = new InterfaceMessage(string.Format(Localization.GetLocString("msg_storage_putin_trap"), string_equipment));
		}
		string_sides = new string[2];
		string_sides[left] = Localization.GetLocString("hud_side_left");
		string_sides[right] = Localization.GetLocString("hud_side_right");
	}	
	
	/// <summary>
	/// Maps the mission type and boat model to side and back equipment. For a net mission, models
	/// not listed keep their previous SideType. Mission types without a case leave both settings
	/// untouched.
	/// </summary>
	public void prepareEquipmentForMission(MissionType type)
	{
		switch(type)
		{
			default:
			break;
			case MissionType.catchWithNet:
				if(this.model == BoatModel.Boat01_Small)
				{
					this.SideType = EquipmentType.smallNet;
				}
				else if(this.model == BoatModel.Boat02_Medium)
				{
					this.SideType = EquipmentType.mediumNet;
				}
				else if(this.model == BoatModel.Boat03_Large)
				{
					this.SideType = EquipmentType.largeNet;
				}
				this.BackType = EquipmentType.none;
			break;
			case MissionType.catchWithHoopNet:
				this.SideType = EquipmentType.none;
				if(this.model == BoatModel.Trawler01_Small)
				{
					this.BackType = EquipmentType.mediumHoopNet;
				}
				else if(this.model == BoatModel.Trawler02_Medium)
				{
					this.BackType = EquipmentType.largeHoopNet;
				}
				else if(this.model == BoatModel.Boat01_Small)
				{
					this.BackType = EquipmentType.smallHoopNet;
				}
				else
				{
					this.BackType = EquipmentType.none;
				}
			break;
			case MissionType.catchWithSurfaceLine:
				this.SideType = EquipmentType.none;
				this.BackType = EquipmentType.surfaceLine;
			break;
			case MissionType.catchWithGroundLine:
				this.SideType = EquipmentType.none;
				this.BackType = EquipmentType.groundLine;
			break;
			case MissionType.collectTraps:
				this.SideType = EquipmentType.trapLifter;
				this.BackType = EquipmentType.none;
				// This tests the global current mission type, not the `type` argument, so the
				// longer 0.9 clear distance depends on StateControl.
				if(StateControl.currentMissionType == MissionType.collectTraps)
				{
					armsRopeClearDistance = 0.9f;
				}
				else
				{
					armsRopeClearDistance = 0.725f;
				}
			break;
		}
	}
	/// <summary>
	/// Side equipment takes precedence: back equipment is built only when SideType is none. The
	/// method sets the equipment flags, fills capacities (1 per side for trap lifters, so
	/// CatchersCapacity becomes 2) and caches the arm and net animation states that
	/// Update_ManualControl indexes. Without side nets, armsOut and netDown stay unallocated.
	/// </summary>
	public void createEquipment(){
		// --- create default equipment by eq-object --- //
		if(this.SideType != EquipmentType.none)
		{
			this.hasSideNets = true;
			if(this.SideType != EquipmentType.trapLifter)
			{
				this.SideNets = EquipmentControl.createFishingNet(this.SideType, this.PivotarmAnchor);
				HUDEquipment.SetEquipmentString(this.SideType);
				HUDStatus.SetEquipmentString(this.SideType);
			}
			else
			{
				this.SideNets = EquipmentControl.createTrapLifter(this.PivotarmAnchor);
				string_equipment = HUDEquipment.SetEquipmentString(StateControl.currentMission.missionSubType);
				HUDStatus.SetEquipmentString(this.SideType);
			}
			
			// Both arm sounds hang off the camera at zero offset and start inactive. Update and
			// Update_ManualControl toggle them.
			PivotArmSound_rope = (GameObject)Instantiate(sounds.PivotarmRope);
			PivotArmSound_rope.transform.parent = this.Camera.transform;
			PivotArmSound_rope.transform.localPosition = Vector3.zero;
			PivotArmSound_rope.active = false;

			PivotArmSound_rotate = (GameObject)Instantiate(sounds.PivotarmRotate);
			PivotArmSound_rotate.transform.parent = this.Camera.transform;
			PivotArmSound_rotate.transform.localPosition = Vector3.zero;
			PivotArmSound_rotate.active = false;
			
			// The flag passed here uses the same condition that picks "NetDown_long" below, so the
			// animation started and the clip later driven match.
			this.SideNets[left].script.StartAnimation(this.SideType == EquipmentType.largeNet || this.model == BoatModel.Boat03_Large);
			this.SideNets[right].script.StartAnimation(this.SideType == EquipmentType.largeNet || this.model == BoatModel.Boat03_Large);
		}
		else if(this.BackType != EquipmentType.none)
		{
			switch(this.BackType)
			{
				// Line equipment is built on the stern anchor. The integer arguments are passed
				// through to EquipmentControl as they stand.
				case EquipmentType.surfaceLine: this.BackEquipment = EquipmentControl.createSurfaceLine(this, this.BackAnchor.transform, 6, 5); break;
				case EquipmentType.groundLine: this.BackEquipment = EquipmentControl.createGroundLine(this, this.BackAnchor.transform, 6); break;
				case EquipmentType.smallHoopNet: this.BackEquipment = EquipmentControl.createHoopNet(EquipmentType.smallHoopNet,  this.BackAnchor.transform); break;
				case EquipmentType.mediumHoopNet: this.BackEquipment = EquipmentControl.createHoopNet(EquipmentType.mediumHoopNet, this.BackAnchor.transform); break;
				case EquipmentType.largeHoopNet: this.BackEquipment = EquipmentControl.createHoopNet(EquipmentType.largeHoopNet,  this.BackAnchor.transform); break;
			}
			string_equipment = HUDEquipment.SetEquipmentString(this.BackType);
			HUDStatus.SetEquipmentString(this.BackType);
			this.hasBackEquipment = true;
		}
		if(this.hasSideNets)
		{
			// internal capacity
			if(this.SideType != EquipmentType.trapLifter)
			{
				this.SideNetsCapacity[left] = this.SideNets[left].script.getCapacity();
				this.SideNetsCapacity[right] = this.SideNets[right].script.getCapacity();
				CatchersCapacity = this.SideNetsCapacity[left] + this.SideNetsCapacity[right];
			}
			else 
			{
				this.SideNetsCapacity[left] = 1;
				this.SideNetsCapacity[right] = 1;
				CatchersCapacity = this.SideNetsCapacity[left] + this.SideNetsCapacity[right];
			}
			
			// array for faster animation handling in addressing
			armsOut = new AnimationState[2]; 

			armsOut[left] = Pivotarm[left].animation[leftOut]; 
			armsOut[right] = Pivotarm[right].animation[rightOut]; 
			
			netDown = new AnimationState[2]; 
			if(this.SideType == EquipmentType.largeNet || this.model == BoatModel.Boat03_Large)
			{
				netDown[left] = this.SideNets[left].script.hasAnimation["NetDown_long"];
				netDown[right] = this.SideNets[right].script.hasAnimation["NetDown_long"];
			}
			else
			{
				netDown[left] = this.SideNets[left].script.hasAnimation["NetDown"];
				netDown[right] = this.SideNets[right].script.hasAnimation["NetDown"];
			}
		}
		else if(this.hasBackEquipment)
		{
			CatchersCapacity = this.BackEquipment.script.getCapacity();
		}
	}
	
	/// <summary>
	/// Adds crewmen in a fixed seat order, reading profile crew entries 1 to 7. For example, a
	/// count of 3 fills front, backRight and middleFrontRight from crew[1..3]. Counts above 7 add
	/// no more, and crewOnBoard is set even when the count is 0.
	/// </summary>
	public void createCrew(int count)
	{
		if(count > 0)
		{
			this.AddCrewman(CrewPosition.front, StateControl.currentProfile.crew[1].faceID);
		}
		if(count > 1)
		{
			this.AddCrewman(CrewPosition.backRight, StateControl.currentProfile.crew[2].faceID);
		}
		if(count > 2)
		{
			this.AddCrewman(CrewPosition.middleFrontRight, StateControl.currentProfile.crew[3].faceID);
		}
		if(count > 3)
		{
			this.AddCrewman(CrewPosition.middleBackLeft, StateControl.currentProfile.crew[4].faceID);
		}
		if(count > 4)
		{
			this.AddCrewman(CrewPosition.backLeft, StateControl.currentProfile.crew[5].faceID);
		}
		if(count > 5)
		{
			this.AddCrewman(CrewPosition.middleBackRight, StateControl.currentProfile.crew[6].faceID);
		}
		if(count > 6)
		{
			this.AddCrewman(CrewPosition.middleFrontLeft, StateControl.currentProfile.crew[7].faceID);
		}
		this.crewOnBoard = true;
	}
	/// <summary>
	/// In C#, the remainder keeps the sign, so a face of -1 stays -1 and triggers a random pick in
	/// 0..2 (the integer Range excludes the upper bound). A face of 5 maps to 1. A negative
	/// position picks a seat node in 0..5. The Crew array is rebuilt with the new script appended.
	/// </summary>
	public void AddCrewman(CrewPosition position, int face)
	{
		int randomFace = face % 4;
		if(randomFace < 0)
		{
			randomFace = UnityEngine.Random.Range(0, 3);
		}
		int randomCrew = (int)position;
		if(randomCrew < 0)
		{
			randomCrew = UnityEngine.Random.Range(0, 6);
		}
		DebugConsole.Log("faceID " + randomFace.ToString()); 
		GameObject crewman = (GameObject)Instantiate(StateControl.instance.assets.prefabCrew[randomFace]);
		ActorCrewman script = (ActorCrewman)crewman.GetComponent(typeof(ActorCrewman));
		crewman.transform.parent = this.CrewNodes[randomCrew].transform; 
		crewman.transform.localPosition = Vector3.zero;
		crewman.transform.localRotation = Quaternion.identity;
		System.Collections.Generic.List<ActorCrewman> tempCrew = new System.Collections.Generic.List<ActorCrewman>(this.Crew);
		tempCrew.Add(script);
		this.Crew = tempCrew.ToArray();
	}
	/// <summary>
	/// Points the camera at the captain's eye bone for the ego and cockpit views (only when a
	/// captain exists), and at CameraLookAt for every other state listed.
	/// </summary>
	public void SetupCamera()
	{		
		if(this.Captain != null)
		{
			this.Camera.lookAtObjects[(int)CameraState.game_ego] = this.Captain.EyeBone.gameObject;
		}
		if(this.Captain != null)
		{
			this.Camera.lookAtObjects[(int)CameraState.game_cockpit] = this.Captain.EyeBone.gameObject;
		}
		this.Camera.lookAtObjects[(int)CameraState.game_outside] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.game_follow] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.game_top] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.game_back] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.menu_level] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.menu_replay] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.menu_help] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.game_cutscene] = this.CameraLookAt.gameObject;
		this.Camera.lookAtObjects[(int)CameraState.menu_briefing] = this.CameraLookAt.gameObject;
	}
	
	/// <summary>
	/// The call order matters. Equipment is created first, because the messages need
	/// string_equipment. PivotarmLowerAnim is allocated before the manual arm setup writes it.
	/// isReady is set last, so Update starts only on a finished boat.
	/// </summary>
	public void Initialize()
	{
		this.activeManualControl = -1;
		
		this.createEquipment();
		
		if(this.hasPivotarms)
		{
			PivotarmLowerAnim = new AnimationState[2];
			this.SetupAnimationPivotarm_Manual(left);
			this.SetupAnimationPivotarm_Manual(right);
		}
		this.CockpitGlassIn.active = false; 
		// Door clips play at a quarter of their authored speed, both opening and closing.
		this.HangarDoors[0]["door_open"].speed = 0.25f;
		if(this.hasSecondHangarDoor)
		{
			this.HangarDoors[1]["door_open"].speed = 0.25f;
		}
		this.HangarDoors[0]["door_close"].speed = 0.25f;
		if(this.hasSecondHangarDoor)
		{
			this.HangarDoors[1]["door_close"].speed = 0.25f;
		}
		this.setStringsAndMessages();
		// The integer Range excludes its upper bound, so any ocean sound in the library can be
		// picked.
		GameObject oceanSound = (GameObject)Instantiate(this.sounds.BoatOceanSound[UnityEngine.Random.Range(0, this.sounds.BoatOceanSound.Length)]);
		oceanSound.transform.parent = this.transform;
		oceanSound.transform.localPosition = Vector3.zero;
		this.isReady = true;
	}
    /// <summary>
    /// Physic.needSound is a 1-based index into the Crash clips. needSound is cleared 0.2 s before
    /// the clip ends, and hasSound blocks Update from starting another until then.
    /// </summary>
    public IEnumerator Sound()
    {
		this.hasSound = true;
        AudioSource.PlayClipAtPoint(this.sounds.Crash[this.Physic.needSound - 1], this.Camera.transform.position);
        yield return new WaitForSeconds(this.sounds.Crash[this.Physic.needSound - 1].length - 0.2f);
        this.Physic.needSound = 0;
		this.hasSound = false;
    }
	void Update()
	{ 
		if(!this.isReady)
		{
			return;
		}
		if(this.Physic != null)
		{
			float curHitPoints = this.Physic.curHitPoints;
			float maxHitPoints = this.Physic.maxHitPoints;
			// For example, with 40 of 80 hit points left, boatDamage is 0.5; at 0 it reaches 1 and
			// boatSunk becomes true.
			boatDamage = 1.0f - curHitPoints / maxHitPoints;
			boatSunk = boatDamage >= 1.0f;
			// Driving is allowed only when the boat is neither sunk nor locked. This is what lifts
			// the ban set in Awake.
			this.Physic.flag_drive_allowed = !boatSunk && !boatLocked;
			boatSpeed = this.Physic.getSpeed();
			boatDepth = this.Physic.getDepth();
			boatRudder = this.Physic.getRudder();
			boatHeeling = this.Physic.getHeeling();
			boatDeadlocked = this.Physic.boatDeadlocked;
			boatStuck = this.Physic.boatStuck;
			if(this.Physic.needSound > 0 && !this.hasSound)
			{							
                StartCoroutine(this.Sound());
			}
		}
		// Runs once per sinking, because crewOnBoard is cleared afterwards.
		if(boatSunk && this.crewOnBoard)
		{
			foreach(ActorCrewman crewman in this.Crew)
			{
				if(crewman.onBoard)
				{
					crewman.StartCoroutine(crewman.LeaveSinkingShip());
				}
			}
			this.crewOnBoard = false;
		}
		if(this.Camera.inState == CameraState.game_ego || this.Camera.inState == CameraState.game_cockpit)
		{
			this.needleCompass.transform.localRotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles.y, 0);
			this.needleHeeling.transform.localRotation = Quaternion.Euler(0, boatHeeling, 0);
			// The speed needle maps 0 to 60 degrees and 10 to 220 degrees; for example, a speed of
			// 5 gives 140 degrees. The fuel needle is fixed at 45 degrees, and the oil needle
			// jitters between -5 and 0 each frame.
			this.needleSpeed.transform.localRotation = Quaternion.Euler(0, 60.0f + 160.0f * (boatSpeed / 10.0f), 0);
			this.needleFuel.transform.localRotation = Quaternion.Euler(0, 45, 0);
			this.needleOil.transform.localRotation = Quaternion.Euler(0, -5 + UnityEngine.Random.value * 5, 0);
		}
		if(this.hasSideNets)
		{
			// Clamped so a catcher reporting more than the net's capacity cannot inflate the
			// total.
			SideNetsFilled[left] = Mathf.Min(this.SideNets[left].catcher.filled, this.SideNetsCapacity[left]);
			SideNetsFilled[right] = Mathf.Min(this.SideNets[right].catcher.filled, this.SideNetsCapacity[right]);
			
			// The float sum is truncated to int, so 2.6 + 3.7 gives 6.
			CatchersFilled = (int)(SideNetsFilled[left] + SideNetsFilled[right]);
		}
		else if(this.hasBackEquipment)
		{
			CatchersFilled = (int)this.BackEquipment.script.getFilled();
			// For back equipment, the mission amount follows the live catch capped at the target.
			// Side nets instead add to it only when emptied in Update_ManualControl.
			StateControl.currentMission.currentAmount = Mathf.Min(CatchersFilled, StateControl.currentMission.targetAmount);
		}
		
		// Inside the fail bounds but outside the warning bounds, only a warning is shown. Once
		// outside the fail bounds, missionAreaLeft is set.
		if(LevelManager.instance.movementFailtBounds.Contains(this.transform.position))
		{
			if(!LevelManager.instance.movementWarningBounds.Contains(this.transform.position))
			{
				GUIMessages.Message_Display(this.msg_missionAreaBounds, true);
			}
		}
		else
		{
			missionAreaLeft = true;
		}
		if(!missionAreaLeft)
		{
			if(!boatSunk)
			{
				if(this.Camera != null)
				{
					this.Camera.cutsceneCenter = this.transform.position;
				}
			}
		}
		// When blocked backwards, the boat counts as deadlocked at once. Otherwise it shows the
		// stuck message once, and it becomes deadlocked after more than 10 seconds stuck at
		// near-zero speed.
		if(boatStuck)
		{
			if(!Physic.boatBlockedBackwards)
			{
				if(!GUIMessages.Message_Visible(msg_stuck))
				{
					GUIMessages.Message_Display(this.msg_stuck, true);
				}
			}
			else
			{
				boatDeadlocked = true;
			}
			
			if(boatSpeed < 0.01f)
			{
				boatStuckTimer += Time.deltaTime;
			}
			if(boatStuckTimer > 10.0f)
			{
				boatDeadlocked = true;
			}
		}
		else
		{
			boatStuckTimer = 0.0f;
		}
		if(Physic.boatBlockedBackwards && !GUIMessages.Message_Visible(msg_blockedBackwards))
		{
			GUIMessages.Message_Display(msg_blockedBackwards, true);
		}
		if(equipmentControlActive)
		{
			this.Update_ManualControl();
		}
		else
		{
			// With no arm under manual control, both arm sounds are silenced if they exist.
			if(PivotArmSound_rotate)
			{
				PivotArmSound_rotate.active = false;
			}
			if(PivotArmSound_rope)
			{
				PivotArmSound_rope.active = false;
			}
		}
	}
	/// <summary>
	/// Runs each frame while a side is selected. It turns the steer keys into arm swing and the
	/// accelerate/brake keys into rope length (0.025 of clip time per frame each). From these it
	/// derives the arm's lowering, its out state, the net's lowered state and catcher activity. An
	/// inboard net lowered far enough into the open hold is emptied into the mission amount.
	/// </summary>
	private void Update_ManualControl()
	{	
		DebugConsole.Log("Update_ManualControl");
		
		float axis = 0.0f;
			// The difference of the two steer inputs is the swing direction. It is negated for the
			// right arm so the key mapping is mirrored between sides.
			axis = InputInterface.get_control_pressed_int(ControlKey.steerLeft) - InputInterface.get_control_pressed_int(ControlKey.steerRight);
			if(this.activeManualControl == right)
			{
				axis *= -1;
			}
		// An arm almost fully in (below 0.05) with rope still out (above 0.05) cannot swing, so a
		// net hanging into the hold must be reeled up first.
		if(this.armsOut[this.activeManualControl].normalizedTime < 0.05f && this.armsRope[this.activeManualControl] > 0.05f)
		{
			axis = 0.0f;
		}
		if(axis != 0.0f)
		{
			// The swing is clamped to [armsMinIn, 1], which also enforces the 0.75 lock while a
			// net is down outboard.
			this.armsOut[this.activeManualControl].normalizedTime = Mathf.Clamp(this.armsOut[this.activeManualControl].normalizedTime + axis * 0.025f, this.armsMinIn[this.activeManualControl], 1);
			DebugConsole.Log("moving arm: " + axis.ToString());
		}
		this.PivotArmSound_rotate.active = (axis != 0.0f && this.armsOut[this.activeManualControl].normalizedTime > this.armsMinIn[this.activeManualControl] && this.armsOut[this.activeManualControl].normalizedTime < 1.0f);
		// The lowering stays at PivotarmBasicOut until the swing passes 0.5, then rises with it.
		// With BasicOut 0.2 and a swing of 0.75, clamp01(0.25)*1.95 = 0.4875, giving 0.2 +
		// 0.8*0.4875 = 0.59.
		this.PivotarmLowerAnim[this.activeManualControl].normalizedTime = PivotarmBasicOut + (1.0f - PivotarmBasicOut) * Mathf.Clamp01(this.armsOut[this.activeManualControl].normalizedTime - 0.5f) * 1.95f;
		this.PivotarmOut[this.activeManualControl] = this.armsOut[this.activeManualControl].normalizedTime > 0.75f;
		
		// The arm counts as outboard above a swing of 0.75. Going outboard also clears the
		// "already emptied" flag for the next haul.
		if(this.PivotarmOut[this.activeManualControl]) 
		{
			this.armsRopeMax[this.activeManualControl] = 1.0f;
			this.SideNetsCleared[this.activeManualControl] = false;
			if(this.armsRope[this.activeManualControl] > 0.1f)
			{
				this.armsMinIn[this.activeManualControl] = 0.75f;
			}
			else
			{
				this.armsMinIn[this.activeManualControl] = 0.0f;
			}
				// Brake minus accelerate: a positive value pays out rope (lowers the net), a
				// negative value reels it in.
				axis = InputInterface.get_control_pressed_int(ControlKey.steerBrake)- InputInterface.get_control_pressed_int(ControlKey.steerAccel);
			if(axis != 0.0f)
			{
				this.armsRope[this.activeManualControl] = Mathf.Clamp(this.armsRope[this.activeManualControl] + axis * 0.025f, 0.0f, this.armsRopeMax[this.activeManualControl]);
				this.netDown[this.activeManualControl].normalizedTime = this.armsRope[this.activeManualControl];
				DebugConsole.Log("up/down rope: " + axis.ToString());
			}
			this.PivotArmSound_rope.active = (axis != 0.0f && this.armsRope[this.activeManualControl] < this.armsRopeMax[this.activeManualControl] && this.armsRope[this.activeManualControl] > 0.0f);
		}
		else
		{
				if(this.HangarDoorsOpen)
				{ 
					if(this.SideType == EquipmentType.trapLifter)
					{
						this.armsRopeMax[this.activeManualControl] = 1.0f;
					}
					else
					{
						this.armsRopeMax[this.activeManualControl] = this.armsRopeMaxDown;
					}
				}
				else
				{
					this.armsRopeMax[this.activeManualControl] = 0.0f;
				}
				axis = InputInterface.get_control_pressed_int(ControlKey.steerBrake) - InputInterface.get_control_pressed_int(ControlKey.steerAccel);
			if(axis != 0.0f)
			{
				// With the hold closed and the arm fully in, only reeling in is allowed (axis
				// capped at 0), and the storage-closed warning is shown once while it stays
				// visible.
				if(!this.HangarDoorsOpen && armsOut[this.activeManualControl].normalizedTime < 0.01f) 
				{
					axis = Mathf.Min(0.0f, axis);
					if(!GUIMessages.Message_Visible(msg_storageNotOpen))
					{
						GUIMessages.Message_Display(this.msg_storageNotOpen, true);
					}
				}
				
				this.armsRope[this.activeManualControl] = Mathf.Clamp(this.armsRope[this.activeManualControl] + axis * 0.025f, 0.0f, this.armsRopeMax[this.activeManualControl]);
				this.netDown[this.activeManualControl].normalizedTime = this.armsRope[this.activeManualControl];
				DebugConsole.Log("up/down rope: " + axis.ToString());
			}
			PivotArmSound_rope.active = (axis != 0.0f && this.armsRope[this.activeManualControl] < this.armsRopeMax[this.activeManualControl] && this.armsRope[this.activeManualControl] > 0.0f);
		}
		// Emptying needs the arm nearly in (below 0.2), the doors open and the rope lowered to at
		// least the smaller of armsRopeMaxDown and the clear distance. The catch is truncated into
		// the mission amount, then the net is zeroed. SideNetsCleared prevents the "not full"
		// message from repeating after an emptied net.
		if(armsOut[this.activeManualControl].normalizedTime < 0.2f && this.HangarDoorsOpen && this.armsRope[this.activeManualControl] >= Mathf.Min(this.armsRopeMaxDown, this.armsRopeClearDistance))
		{
			if(SideNetsFilled[this.activeManualControl] > 0.0f)
			{
				StateControl.currentMission.currentAmount += (int)SideNetsFilled[this.activeManualControl];
				
				this.SideNetsFilled[this.activeManualControl] = 0.0f;
				this.SideNets[this.activeManualControl].script.clearFishes();
				
				GUIMessages.Message_Display(msg_equipment_cleared, true);
				this.SideNetsCleared[this.activeManualControl] = true;
			}
			else if(!this.SideNetsCleared[this.activeManualControl])
			{
				GUIMessages.Message_Display(this.msg_equipment_not_full, true);
			}
		}
		
		// A net is lowered only when the arm is out with rope paid out. Its catcher collects only
		// while lowered and below capacity.
		this.SideNetsLowered[activeManualControl] = (this.armsRope[activeManualControl] > 0.0f && this.PivotarmOut[activeManualControl]);
		this.SideNets[activeManualControl].script.catcher.gameObject.active = this.SideNetsLowered[activeManualControl] && SideNetsFilled[activeManualControl] < this.SideNetsCapacity[activeManualControl];
	}
	

	void Start()
	{
		if(!LevelManager.isParent(this.gameObject))
		{
		}
	}
	/// <summary>
	/// Driving stays disabled until Update first runs with isReady set. All two-slot per-side
	/// arrays are allocated here, so side indexing works before Initialize. The animation-state
	/// arrays are allocated later, in createEquipment and Initialize.
	/// </summary>
	void Awake () 
	{
		PlayerBoat.instance = this;
		this.Physic = (BoatPhysics)this.GetComponent(typeof(BoatPhysics));
		this.Physic.flag_drive_allowed = false;
		this.BoatControl = (Boat)this.GetComponent(typeof(Boat));
		this.PivotarmOut = new bool[2];
		this.PivotarmLowered = new bool[2];
		this.SideNetsLowered = new bool[2];
		this.SideNetsCleared = new bool[2];
		this.SideNetsCapacity = new int[2];
		this.SideNetsFilled = new float[2];
		this.armsMinIn = new float[2];
		this.armsRopeMax = new float[2];
		this.armsRope = new float[2];
	}
	#endregion
	
}
#endregion
