/*
 * Runs one level of a driving game. On enable it activates the vehicle chosen by the static
 * CurrentCar_active, hides the others, aims the Cinemachine cameras at it and respawns at a saved
 * checkpoint if there is one. Each physics step it counts the level clock down and watches the
 * vehicle's CarRotate for a crash, and either one ends the level as a failure. Outside callers
 * raise the stunt and enemy counters. The three end-of-level coroutines share the ended flag, so
 * only the first one started shows a result, while the static checkpoint fields carry position and
 * stunt count into the next enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cinemachine;


public class GameManagerScript : MonoBehaviour {
	public enum LevelType {
		Transport,
		Stunt
	};
	public UIController UIController;

	public GameObject Canvas;
	public GameObject ShowCam;
	bool timeLowSoundStarted;
	public GameObject timerTickSound;
	public bool explode;
	public GameObject explosion;
	bool exploded = false;
	public Text timerText;
	public float Level_clockTime;
	
	public bool allowTimer;
	public GameObject ResetB;
	public int Pickups = 1;

	public GameObject Vehicle;
	/// <summary>
	/// Static, so the chosen vehicle index survives a scene reload; it indexes Vehicles in
	/// OnEnable.
	/// </summary>
	public static int CurrentCar_active = 0;
	public BikeControl CurrentBike;
	public GameObject [] Vehicles;
	public BikeCamera bikecamera;
	public GameObject TruckCamera;
	public UnityStandardAssets.Utility.SmoothFollow carcamera;
	public int currentPickup;

	public GameObject BikeControls;
	public GameObject CarControls;

	public GameObject radarCam;
	public LevelType Ltype;
	public int Total_Enemies;
	public int EnemiesKilled;
	public RCC_Camera rccamera;
	public Cinemachine.CinemachineVirtualCamera CarVirtualCamera;
	public Cinemachine.CinemachineVirtualCamera CompleteVirtualCamera;



	/// <summary>
	/// These static checkpoint fields are read once in OnEnable, which clears checkpointactive
	/// after respawning so the checkpoint is used only once.
	/// </summary>
	public static Vector3 checkpointpostion;
	public static bool checkpointactive;
	public static string checkpointname;

	public controlHub cb_bike;

	public CarRotate cr;
	public bool failedcall;

	[HideInInspector]
	public bool CameraActive = true;

	private void OnEnable()
    {
		Vehicle = Vehicles[CurrentCar_active].gameObject;

		for (int i = 0; i < Vehicles.Length; i++)
		{
			if(i!= CurrentCar_active)
            {
				Vehicles[i].SetActive(false);
			}
		}
		cr = Vehicle.GetComponent<CarRotate>();
		Vehicle.SetActive(true);

		CarVirtualCamera.LookAt = Vehicle.transform;
		CarVirtualCamera.Follow = Vehicle.transform;

		CompleteVirtualCamera.LookAt = Vehicle.transform;

		// SideposeCamera is optional; the other two virtual cameras must be assigned or this
		// method throws.
		if (SideposeCamera)
		{
			SideposeCamera.LookAt = Vehicle.transform;
			SideposeCamera.Follow = Vehicle.transform;
		}
		UIController = FindObjectOfType<UIController>();

		if (checkpointactive)
		{

			// The checkpoint object is looked up by its stored name and hidden, so the player
			// doesn't trigger it again right after respawning there.
			if (GameObject.Find(checkpointname))
			{
				GameObject.Find(checkpointname).SetActive(false);
			}

			checkpointactive = !checkpointactive;

			RevivePlayer(checkpointpostion);
		}

	}
	public CinemachineVirtualCamera SideposeCamera;
	public int StuntCompleted;
	public int TotalStunt;
	public void StuntSuccessful()
    {
		// Stops counting at TotalStunt, so the equality checks in the completion coroutines can't
		// be overshot.
		if(StuntCompleted == TotalStunt)
        {
			return;
        }

		StuntCompleted++;
		// Mirrored into the static field so RevivePlayer can restore the count after a reload.
		StuntForCheckPoint = StuntCompleted;
		UIController.stunt.SetActive(true);
		UIController.UpdateStunt();

    }
	public GameObject StuntDetector;
	public static int StuntForCheckPoint;
	public void IncreamentEnemies()
    {
		
		EnemiesKilled++;

		// Equality fires once, on the kill that reaches the total; the 6 second delay leaves time
		// for the cinematic camera.
		if (Total_Enemies == EnemiesKilled)
		{
			Debug.Log("CallComplete");
			if (CameraActive)
			{
				rccamera.ChangeCamera(RCC_Camera.CameraMode.CINEMATIC);
			}

			StartCoroutine(LevelCompleteDirect(6.0f));
		}
	}
	void Start () {
		timeLowSoundStarted = false;
	}

	bool ended;
	public void RevivePlayer(Vector3 pos)
    {
		
		// Detaching and re-freezing every vehicle first keeps the respawned car upright and level
		// on Y.
		CarParentNull();
		Vehicle.transform.position = pos;
        Vehicle.transform.eulerAngles = new Vector3(0,0,0);
		GetComponent<Animator>().Play("stop");
		// Rolls stunts back to the last value recorded by StuntSuccessful.
		StuntCompleted = StuntForCheckPoint;

    }

	public void CarParentNull()
    {
		foreach (GameObject var in Vehicles)
		{
			var.transform.parent = null;
			var.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			// Constraints are cleared and then set to freeze vertical movement and the X and Z
			// tilt, leaving only yaw and horizontal motion.
			var.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		} 
	}

	public void UpdateTime(float tm)
    {
		
		Level_clockTime += tm;
		// The float is cast before the modulo, so 125.4 becomes 125, shown as "02:05".
		int seconds = (int)Level_clockTime % 60;
		int minutes= (int)Level_clockTime / 60;
		
		timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
		// Re-arms the low-time warning, so it can sound again if the clock later falls back to 22
		// seconds.
		timeLowSoundStarted = false;
		timerTickSound.SetActive(false);
		UIController.extraTime.SetActive(false);
	}

	public void bikeaccelForward(float ac)
	{
		CurrentBike.accelFwd = ac;

	}
	public void bikeaccelRewarse(float ac)
	{
		CurrentBike.accelBack = ac;

	}
	public void BikeSteer(float amount)
	{
		CurrentBike.steerAmount = amount;
	}
	public void BikeHandBrake(bool HBrakeing)
	{
		CurrentBike.brake = HBrakeing;
	}
	public void BikeShift(bool Shifting)
	{
		CurrentBike.shift = Shifting;
	}
    private void FixedUpdate()
    {
		// The stunt detector is moved onto the vehicle every step instead of being parented to it.
		if (StuntDetector != null && Vehicle != null)
		{
			StuntDetector.transform.position = Vehicle.transform.position;
		}
		if (cr != null)
		{
			if (cr.crashed)
			{
				// failedcall stays true, so a crash starts LevelFailed only once even though
				// crashed is checked every step.
				if (!failedcall)
				{
					StartCoroutine(LevelFailed());
					failedcall = true;
				}
			}
		}
		if (allowTimer) {
			LevelTimer ();
			// Below one second, not zero, because the display truncates and already reads "00:00".
			if (Level_clockTime < 1) {
				if (explode)
                {
					if (!exploded)
                    {
						explosion.SetActive(true);
						exploded = true;
						
					}
					
				}
				StartCoroutine (LevelFailed ());
				timerTickSound.SetActive (false);
				allowTimer = false;

			}
		}
    }

    IEnumerator DisableAllAudio()
    {
		yield return new WaitForSeconds(3f);
		GameObject.FindGameObjectWithTag("MainCamera").SetActive(false);
    }
	public IEnumerator LevelCompleteDirect(float tm)
	{
		// Each end coroutine checks and sets ended before its first yield, so a second call made
		// during the delay exits immediately.
		if (ended)
			yield break;
		ended = true;
		allowTimer = false;
		yield return new WaitForSeconds(tm);
		// Reaching the end without every stunt done is shown as a failure.
		if (TotalStunt == StuntCompleted)
		{
			UIController.LevelComlete();
		}
		else
		{
			UIController.LevelFailed();
		}
		if (GameObject.Find("TimerTick"))
		{
			GameObject.Find("TimerTick").SetActive(false);
		}
	}
	public IEnumerator LevelComplete () {
		if(ended)
			yield break;
		ended = true;
		allowTimer = false;
		yield return new WaitForSeconds(2f);
		if(TotalStunt == StuntCompleted)
        {
			UIController.LevelComlete();
        }
		else
        {
			UIController.LevelFailed();
		}
		if(GameObject.Find("TimerTick"))
        {
			GameObject.Find("TimerTick").SetActive(false);
        }
	}
	public IEnumerator LevelFailed(){
		if(ended)
			yield break;
		ended = true;
		allowTimer = false;
		// Dropping Follow lets the wrecked vehicle move on without the camera tracking it.
		CarVirtualCamera.Follow = null;
		if(SideposeCamera != null)
        {
			SideposeCamera.Follow = null;
		}
		yield return new WaitForSeconds (2f);
		UIController.LevelFailed ();
		// Resets the crash flag, but failedcall remains set, so FixedUpdate won't start another
		// failure.
		cr.crashed = false;
		if (GameObject.Find("FailedText"))
		{
			GameObject.Find("FailedText").SetActive(false);
		}

	}

	public void Active2ndcamera() {
		StartCoroutine(StartDelaySashka());
	}

	/// <summary>
	/// Hides the gameplay camera and UI for a 4 second shot after a 1 second delay; EndDelaySashka
	/// restores them.
	/// </summary>
	public IEnumerator StartDelaySashka() {
		yield return new WaitForSeconds(1f);
		rccamera.gameObject.SetActive(false);
		ShowCam.SetActive(true);
		UIController.InGameUI.SetActive(false);
		StartCoroutine(EndDelaySashka());
	}

	public IEnumerator EndDelaySashka() {
		yield return new WaitForSeconds(4f);
		UIController.InGameUI.SetActive(true);
		rccamera.gameObject.SetActive(true);
		ShowCam.SetActive(false);
	}

	public void LevelTimer()
    {
		if (Level_clockTime > 0)
		{
			// Called from FixedUpdate, where Time.deltaTime is the fixed step; the clock stops
			// falling once it reaches zero.
			Level_clockTime -= Time.deltaTime;
		}
		int seconds = (int)Level_clockTime % 60;
		int minutes = (int)Level_clockTime / 60;
		// True during the whole second when the clock reads 00:22, so the flag keeps the sound and
		// extra-time prompt from restarting every step.
		if (minutes == 0 && seconds==22 && !timeLowSoundStarted)
		{
            timeLowSoundStarted = true;
			timerTickSound.SetActive(true);
			UIController.extraTime.SetActive(true);
		}

		timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
		


	}

	public void RCar()
    {
		StartCoroutine(ResetCar());

	}
	public IEnumerator ResetCar()
	{

		// The button stays disabled for 2 seconds, so repeated resets can't stack.
		ResetB.GetComponent<Button>().interactable = false;
		Vehicle.transform.position = new Vector3(Vehicle.transform.position.x, Vehicle.transform.position.y + 1f, Vehicle.transform.position.z);
		// Keeps only the heading, so a flipped car is set upright, lifted 1 unit and left with no
		// velocity.
		Vehicle.transform.eulerAngles = new Vector3(0f, Vehicle.transform.eulerAngles.y, 0f);
		Vehicle.GetComponent<Rigidbody>().velocity=Vector3.zero;
		Vehicle.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		yield return new WaitForSeconds(2);
		ResetB.GetComponent<Button>().interactable = true;




	}

	public void SetVerticle_Bike(float horiz)
	{

		cb_bike.Vertical = horiz;

	}

}
