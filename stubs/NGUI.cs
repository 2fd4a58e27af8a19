// Stand-in for NGUI's position tween: while enabled it moves its object from `from` to `to`
// over `duration` seconds.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1;
    float factor;

    void Update()
    {
        factor += Time.deltaTime / duration;
        transform.position = Vector3.Lerp(from, to, factor);
    }
}
