using UnityEngine;
using UnityEngine.SceneManagement;
public class bikescript : MonoBehaviour {
    GameManagerScript gm;
    // Use this for initialization
    void Start () {
        gm = FindObjectOfType<GameManagerScript>();
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnTriggerEnter(Collider col)
    {
        // Plays the completion animation on the game manager object and starts the level-complete
        // coroutine.
        if(col.gameObject.CompareTag("CompleteTag"))
        {
            gm.gameObject.GetComponent<Animator>().Play("Complete");
            StartCoroutine( gm.LevelComplete());
        }
    }
}
