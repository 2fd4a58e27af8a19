/*
 * Handles a vehicle's damage, route progress and parking handoff from its physics contacts. Fast
 * collisions cost HP and update the HP text and bar. At zero HP the totalled splash appears and
 * the game manager's LevelFailed coroutine starts. Trigger entries move a chain of follow points
 * and the arrow index forward, and pause the manager's timer inside target zones. Staying slow
 * inside a Target zone fills the parking splash. When it is full, control passes to the next entry
 * in gameManager.Vehicles, with cameras and control panels switched by that vehicle's type.
 * Staying slow in a CompleteTag zone ends the level instead.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.AI;

public class VehicleCollision : MonoBehaviour
{
    public GameManagerScript gameManager;

    /// <summary>
    /// Starts at the inspector value; each qualifying hit removes 5, and it is clamped to 0 when
    /// the vehicle is totalled.
    /// </summary>
    public int HP;

    public GameObject target2;

    [Serializable]
    public class tg : UnityEvent
    {
    }

    [SerializeField]
    public tg OnTrg;
    public LookAt arrow;

    public Image parkingSplash;

	public GameObject totalledSplash;

    public Text HPText;

    public Image fuelbar;

    public GameObject RadarMap;

    public GameObject mycam;

    public Transform help2;

    public GameObject Endtrigger;

    public GameObject FollowP1;
    public GameObject FollowP2;
    public GameObject FollowP3;

    /// <summary>
    /// When false, collisions cost no HP, but the soldier and customer hits below still run.
    /// </summary>
    public bool applydamage = true;

    public GameObject target;

    public VehicleType mycar;

    public ParticleSystem smokepart;

    public GameObject killedpanel;

    public GameObject Fire;

    public GameObject smoke;

    /// <summary>
    /// Set after the first completed parking handoff so the Target branch of OnTriggerStay runs
    /// only once.
    /// </summary>
    public bool trigcompleted;

    public enum VehicleType
    {
        Bike,
        Car,
        HeavyTruck

    }
    void Start()
    {

    }

    void Update()
    {


    }
    void OnCollisionEnter(Collision col)
    {
        // Only Trailer contacts are exempt from damage, so a soldier or customer hit above 2 units
        // per second also costs HP.
        if (!col.gameObject.CompareTag("Trailer") && applydamage)

        {
            if (GetComponent<Rigidbody>().velocity.magnitude > 2)
            {
                this.HP -= 5;
                this.HPText.text = "HP: " + this.HP;
                // The bar reads HP out of 200: 100 HP gives 0.5 and 200 HP a full bar.
                this.fuelbar.fillAmount = HP * 0.5f / 100;
                if (this.HP <= 0)
                {
                   
                    
                    this.HP = 0;
                    this.HPText.text = "HP: " + this.HP;
                    this.totalledSplash.SetActive(true);
                    gameManager.StartCoroutine("LevelFailed");
                }
            }
        }
        // Soldiers are knocked down at speeds above 0.5 without failing the level; the Customer
        // case below does the same but also shows killedpanel and fails the level.
        if (col.gameObject.CompareTag("soldier"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude > 0.5)
            {
                if (col.gameObject.GetComponent<Animator>())
                {
                    col.gameObject.GetComponent<Animator>().SetBool("Dead", true);
                }
                if (col.gameObject.GetComponent<NavMeshAgent>())
                {
                    col.gameObject.GetComponent<NavMeshAgent>().speed = 0;
                }
                col.gameObject.GetComponent<CapsuleCollider>().enabled = false;
            }
        }
        if (col.gameObject.CompareTag("Customer"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude > 0.5)
            {
                if (col.gameObject.GetComponent<Animator>())
                {
                    col.gameObject.GetComponent<Animator>().SetBool("Dead", true);
                }
                if (col.gameObject.GetComponent<NavMeshAgent>())
                {
                    col.gameObject.GetComponent<NavMeshAgent>().speed = 0;
                }
                col.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                killedpanel.SetActive(true);
                gameManager.StartCoroutine("LevelFailed");
            }
        }

    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.CompareTag("Water"))
        {
            gameManager.StartCoroutine("LevelFailed");

        }
        // The timer pauses inside a target or completion zone, and OnTriggerExit resumes it.
        if (col.CompareTag("Target") || col.CompareTag("CompleteTag"))
        {


            gameManager.allowTimer = false;

        }
        if (col.gameObject.CompareTag("endtrigger"))
        {
            Endtrigger.SetActive(false);
        }
        // Each waypoint hides its own follow marker, shows the next one and sets the arrow index,
        // so point1, point2 and point3 are expected in that order.
        if (col.gameObject.CompareTag("point1"))
        {
            FollowP1.SetActive(false);
            FollowP2.SetActive(true);
            arrow.i = 1;
        }
        if (col.gameObject.CompareTag("point2"))
        {
            FollowP2.SetActive(false);
            FollowP3.SetActive(true);
            arrow.i = 2;
        }
        if (col.gameObject.CompareTag("point3"))
        {
            FollowP3.SetActive(false);
            target.SetActive(true);
            arrow.i = 3;
        }

    }

    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Target"))
        {
			if(GetComponent<Rigidbody>().velocity.magnitude< 2 && !trigcompleted){

				// Unity clamps Image.fillAmount to 1, which lets the exact == 1 check succeed; at
				// 0.25 per second the fill takes about four seconds of staying slow.
				this.parkingSplash.fillAmount += 0.25f * Time.deltaTime;

				if (this.parkingSplash.fillAmount == 1)
				{
					this.OnTrg.Invoke();
					this.trigcompleted = true;
					this.gameManager.allowTimer = true;
					// The handoff happens only while pickups remain; currentPickup is advanced
					// first, so every Vehicles lookup below refers to the next vehicle.
					if (this.gameManager.currentPickup < this.gameManager.Pickups)
					{
						gameManager.currentPickup++;
						// A drag of 1000 effectively parks this vehicle, while the next one gets
						// zero drag and gravity so it can drive.
						GetComponent<Rigidbody>().drag = 1000;
						gameManager.Vehicles[gameManager.currentPickup].GetComponent<Rigidbody>().drag = 0f;
						gameManager.Vehicles[gameManager.currentPickup].GetComponent<Rigidbody>().useGravity = true;
						gameManager.Vehicles[gameManager.currentPickup].SetActive(true);
						col.gameObject.SetActive(false);
						target2.SetActive(true);
						if (gameManager.radarCam != null)
							gameManager.radarCam.GetComponent<followplane>().planeTarget = gameManager.Vehicles[gameManager.currentPickup];

						gameManager.Vehicle = gameManager.Vehicles[gameManager.currentPickup];

						// Bike branch: aims the bike camera at the new vehicle, hides this
						// vehicle's rider if it is a bike, enables the new bike's controller and
						// rider, and swaps the control panels.
						if (gameManager.Vehicles[gameManager.currentPickup].GetComponent<VehicleCollision>().mycar == VehicleType.Bike)
						{
							gameManager.bikecamera.target = gameManager.Vehicles[gameManager.currentPickup].transform;

							if (this.mycar == VehicleType.Bike)
							{
								this.transform.GetComponentInChildren<BikeAnimation>().gameObject.SetActive(false);
							}

							gameManager.bikecamera.gameObject.SetActive(true);
							if (gameManager.carcamera != null)
							{
								gameManager.carcamera.gameObject.SetActive(false);
							}
							gameManager.bikecamera.bikeScript = gameManager.Vehicles[gameManager.currentPickup].GetComponent<BikeControl>();
							gameManager.Vehicles[gameManager.currentPickup].GetComponent<BikeControl>().enabled = true;
							gameManager.Vehicles[gameManager.currentPickup].transform.GetComponentInChildren<BikeAnimation>().gameObject.SetActive(true);
							gameManager.CurrentBike = gameManager.Vehicles[gameManager.currentPickup].GetComponent<BikeControl>();
							gameManager.BikeControls.SetActive(true);
							if (gameManager.CarControls != null)
								gameManager.CarControls.SetActive(false);
						}

						// Cars and trucks share the car control panel but use different cameras:
						// trucks use TruckCamera, and cars use carcamera aimed at the new vehicle.
						if (gameManager.Vehicles[gameManager.currentPickup].GetComponent<VehicleCollision>().mycar == VehicleType.Car || gameManager.Vehicles[gameManager.currentPickup].GetComponent<VehicleCollision>().mycar == VehicleType.HeavyTruck)
						{
							if (gameManager.Vehicles[gameManager.currentPickup].GetComponent<VehicleCollision>().mycar == VehicleType.HeavyTruck)
							{
								gameManager.TruckCamera.SetActive(true);
								if (gameManager.bikecamera)
								{
									gameManager.bikecamera.gameObject.SetActive(false);
								}
								if (gameManager.carcamera)
								{
									gameManager.carcamera.gameObject.SetActive(false);
								}
							}
							else
							{

							

							if (gameManager.bikecamera)
								gameManager.bikecamera.gameObject.SetActive(false);
							gameManager.carcamera.gameObject.SetActive(true);
								if (gameManager.TruckCamera)
								{
									gameManager.TruckCamera.gameObject.SetActive(false);
								}
							gameManager.carcamera.target = gameManager.Vehicles[gameManager.currentPickup].transform;
							}
							if (gameManager.BikeControls != null)
								gameManager.BikeControls.SetActive(false);
							gameManager.CarControls.SetActive(true);
														

						}
						// The first LookAt found has the slot at the current arrow index pointed
						// at target2, the drop-off for the new vehicle.
						FindObjectOfType<LookAt>().target[arrow.i] = target2;
						this.parkingSplash.fillAmount = 0;
						this.GetComponent<VehicleCollision>().enabled = false;

		            }
		        }
			}

        }
        // Completion needs only low speed and has no trigcompleted guard; the fill is reset after
        // LevelComplete starts.
        if (col.gameObject.CompareTag("CompleteTag"))
        {
			if (GetComponent<Rigidbody> ().velocity.magnitude < 2f) {
				this.parkingSplash.fillAmount += 0.25f * Time.deltaTime;
				if (this.parkingSplash.fillAmount == 1f) {
					this.target2.SetActive (false);
					this.gameManager.StartCoroutine ("LevelComplete");
					this.parkingSplash.fillAmount = 0;
				}
			}
								
								
					


        }
    }
    void OnTriggerExit(Collider col)
    {
        // Leaving any trigger resets parking progress, so the slow stay must be unbroken.
        this.parkingSplash.fillAmount = 0;
        if (col.CompareTag("Target") || col.CompareTag("CompleteTag"))
        {
            gameManager.allowTimer = true;

        }
    }

}
