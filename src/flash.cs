/*
 * Spawns copies of SpawnObject here at intervals while the manager's current vehicle is within
 * distancetospawn. Update refreshes startspawn from that distance every frame, and the Flash
 * coroutine reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flash : MonoBehaviour {

        public GameObject SpawnObject;
        GameManagerScript gm;
        public float spawntime = 2f;
        public float distancetospawn = 300;
        public bool startspawn;

        // Use this for initialization
        void Start()
        {
        StartCoroutine(Flash());
        gm = FindObjectOfType<GameManagerScript>();

        }

        // Update is called once per frame
        void Update()
        {
        if(Vector3.Distance(gm.Vehicle.transform.position, transform.position) < distancetospawn)
        {
            startspawn = true;
        }
        else
        {
            startspawn = false;
        }
        }

    IEnumerator Flash()
    {
        // A realtime wait keeps the interval independent of Time.timeScale; the coroutine spawns
        // only if startspawn is set, then restarts itself.
        yield return new WaitForSecondsRealtime(spawntime);
        if(startspawn) { 
        Instantiate(SpawnObject, transform.position, Quaternion.identity);
        }
        StartCoroutine("Flash");
    }

}
