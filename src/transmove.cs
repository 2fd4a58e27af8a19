using UnityEngine;

/// <summary>
/// Flies its object toward targets[currentTarget] at speed units per second.
/// </summary>
public class transmove : MonoBehaviour
{
    public Transform[] targets;
    public int currentTarget;
    public float speed;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, targets[currentTarget].position, speed * Time.deltaTime);
    }
}
