/*
 * Every 4 to 6 seconds, turns the rig to a random yaw and casts a ray along its forward direction.
 * If the first hit is tagged Terrain, a BonFire copy is placed at the hit point and tilted to the
 * surface normal. The coroutine then starts a fresh copy of itself, so this repeats for as long as
 * the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class attackontruck : MonoBehaviour {
    public GameObject BigRigGameobject;
    public GameObject BonFire;

    // Use this for initialization
    void Start () {

        StartCoroutine(Attackontruck());

    }
	
	// Update is called once per frame
	void Update () {

    }

    public IEnumerator Attackontruck()
    {
        yield return new WaitForSeconds(Random.Range(4f, 6f));

        Vector3 TempRotation = BigRigGameobject.transform.localEulerAngles;
        // Integer Random.Range excludes its maximum, giving -60 to 59 degrees.
        TempRotation.y = Random.Range(-60,60);
        BigRigGameobject.transform.localEulerAngles = TempRotation;

        Vector3 WorldPos = BigRigGameobject.transform.position;
        RaycastHit Hit;
        if(Physics.Raycast(WorldPos , BigRigGameobject.transform.TransformDirection(Vector3.forward) , out Hit))
        {
            if(Hit.collider.gameObject.CompareTag("Terrain"))
            {
                GameObject GO = Instantiate(BonFire, Hit.point, Quaternion.identity);
                GO.transform.rotation = Quaternion.FromToRotation(transform.up, Hit.normal) * GO.transform.rotation;
            }
        }
        StartCoroutine(Attackontruck());




    }
}
