/*
 * Waits TimeToInstantiateParticle seconds after Start, then hides Target and activates the
 * pre-placed explosion object, once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bombexplosionscript : MonoBehaviour {

    public GameObject Target;

    public GameObject ExpParticle;

    public float TimeToInstantiateParticle;

	// Use this for initialization
	void Start () {

        StartCoroutine(TargetCollision());

	}

    public IEnumerator TargetCollision()
    {
        yield return new WaitForSeconds(TimeToInstantiateParticle);
        Target.SetActive(false);
        ExpParticle.SetActive(true);
    }
}
