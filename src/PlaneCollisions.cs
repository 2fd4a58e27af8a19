/*
 * Reports a plane's landing outcome to the GameManagerScript on the object named
 * "GameManagerPrefab", starting its coroutines by name. Speed is sampled every frame and drives
 * the rules below: staying slow on a runway completes the level, touching a false runway fails it,
 * and a non-bullet impact above speed 10 explodes the plane and fails it. Repeated start calls are
 * absorbed by the manager's ended flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaneCollisions : MonoBehaviour
{
    public GameObject explosionParticle, splash;
    public AudioClip explosionSound, splashSound;
    public float planeVelocity;
    public Image parkingSplash;


    public bool briefshow;
    public GameObject MidBriefPanel;
    public GameObject FalseRadarpoint;
    public GameObject RunwayRadarObject;
    public GameObject LFailWrong;

    public GameObject MCamera;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        planeVelocity = gameObject.GetComponent<Rigidbody>().velocity.magnitude;
    }
    private void OnTriggerEnter(Collider col){
        if (col.gameObject.CompareTag("LandingBase"))
        {
            
        }

        // briefshow lets the briefing appear only once, and timeScale 0 pauses physics and
        // deltaTime-driven updates while it is open.
        if(col.gameObject.tag == "briefpoint" && !briefshow)
        {
            MidBriefPanel.SetActive(true);
            FalseRadarpoint.SetActive(false);
            RunwayRadarObject.SetActive(true);
            Time.timeScale = 0;
            briefshow = true;
        }
        

    }

    private void OnTriggerStay(Collider col){



        if ((col.gameObject.tag == "Runway") && (planeVelocity <2))
        {
            

            // Starting from empty at 0.15 per second, the meter takes about 6.7 seconds of staying
            // below speed 2 to fill.
            parkingSplash.fillAmount += 0.15f * Time.deltaTime;

            if (parkingSplash.fillAmount == 1)
            {
                // The runway trigger is disabled so the completion isn't started again.
                col.gameObject.SetActive(false);
                GameObject.Find("GameManagerPrefab").GetComponent<GameManagerScript>().StartCoroutine("LevelComplete");
                parkingSplash.fillAmount = 0;
            }
        }

        if (col.gameObject.tag == "FalseRunway" )
        {
            LFailWrong.SetActive(true);
            GameObject.Find("GameManagerPrefab").GetComponent<GameManagerScript>().StartCoroutine("LevelFailed");
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Runway")
         {
             // Leaving the runway resets the meter, so the parked time must be continuous.
             parkingSplash.fillAmount = 0;
         }
    }

    private void OnCollisionEnter(Collision collison)
    {

		if (collison.gameObject.CompareTag ("Bullet")) {

		} else if (planeVelocity > 10) {

            print(collison.gameObject.name);
            Debug.Log("PlaneHit");
            // Clearing the camera target stops it from following the plane after the explosion.
            MCamera.GetComponent<UnityStandardAssets.Cameras.AutoCam>().m_Target=null;
            explosionParticle.SetActive(true);
            GetComponent<AudioSource>().clip = explosionSound;
            GetComponent<AudioSource>().Play();
            GameObject.Find("GameManagerPrefab").GetComponent<GameManagerScript>().StartCoroutine("LevelFailed");
        }
    }
}
