/*
 * When the Player enters, stores this position and object name in GameManagerScript's static
 * fields, shows the checkpoint UI, then deactivates itself so it fires once.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {

    UIController uicon;

    // Use this for initialization
    void Start()
    {
        uicon = FindObjectOfType<UIController>();
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            GameManagerScript.checkpointpostion = transform.position;
            GameManagerScript.checkpointname = gameObject.name;
            uicon.CheckPointUi.SetActive(true);
            gameObject.SetActive(false);
        }
    }


}
