using UnityEngine;

/// <summary>
/// The radar camera: each frame it stands over its target, keeping its own height.
/// </summary>
public class followplane : MonoBehaviour
{
    public GameObject planeTarget;

    void Update()
    {
        Vector3 pos = planeTarget.transform.position;
        transform.position = new Vector3(pos.x, transform.position.y, pos.z);
    }
}
