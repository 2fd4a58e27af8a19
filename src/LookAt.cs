using UnityEngine;

/// <summary>
/// The guide arrow: each frame it faces the current entry of its route.
/// </summary>
public class LookAt : MonoBehaviour
{
    public GameObject[] target;
    public int i;

    void Update()
    {
        transform.LookAt(target[i].transform);
    }
}
