using UnityEngine;

public class activtween : MonoBehaviour {
    public TweenPosition tp;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Starts the tween when the player first enters the trigger.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            tp.enabled = true;
        }
    }
}
