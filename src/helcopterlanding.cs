/*
 * Acts as a landing pad for objects tagged helicopter, using the parent's transmove to decide what
 * happens. If currentTarget isn't 1, the mover stops, the manager plays "stop" and runs
 * CarParentNull. One second later, MoveHeli sends it on toward target 1 at speed 50 and hides the
 * pad. If currentTarget is already 1, the helicopter and its parent are hidden.
 */
using UnityEngine;

public class helcopterlanding : MonoBehaviour {

    GameManagerScript gm;

    Animator anim;
    /// <summary>
    /// Kept as a field so the MoveHeli call made through Invoke can reach the helicopter.
    /// </summary>
    public GameObject g;

	// Use this for initialization
	void Start () {
        gm = FindObjectOfType<GameManagerScript>();
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("helicopter"))
        {
            g = col.transform.parent.gameObject;
            if (g.GetComponent<transmove>().currentTarget != 1)
            {
                g.GetComponent<transmove>().enabled = false;
                gm.gameObject.GetComponent<Animator>().Play("stop");
                gm.CarParentNull();
                Invoke("MoveHeli", 1f);
            }
            else
            {
                col.gameObject.transform.parent.gameObject.SetActive(false);
                col.gameObject.SetActive(false);
            }
        }
    }

    void MoveHeli()
    {
        g.GetComponent<transmove>().enabled = true;
        g.GetComponent<transmove>().currentTarget = 1;
        g.GetComponent<transmove>().speed = 50;
        gameObject.SetActive(false);
    }
}
