// Stand-in for the motorbike kit: the bike's controls, its camera and its rider hold what they are told.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    public float accelFwd, accelBack, steerAmount;
    public bool brake, shift;
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public BikeControl bikeScript;
}

public class BikeAnimation : MonoBehaviour { }
