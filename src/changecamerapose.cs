using UnityEngine;

public class changecamerapose : MonoBehaviour {

    Animator gm;
    public string animplay;

    

	// Use this for initialization
	void Start () {

        // Animator on the game manager object, used to play camera pose animations by state name.
        gm = FindObjectOfType<GameManagerScript>().gameObject.GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Player"))
        {
            print("collided");
            // animplay must match a state name in that animator.
            gm.Play(animplay);
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
