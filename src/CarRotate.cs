using UnityEngine;

/// <summary>
/// Turns the vehicle from the flip buttons and flags a crash when it touches anything upside down.
/// </summary>
public class CarRotate : MonoBehaviour
{
    public bool crashed;

    public void Rotate(float f)
    {
        // f degrees about the vehicle's own X axis, so the nose goes up or down.
        transform.Rotate(f, 0, 0);
    }

    void OnCollisionEnter(Collision col)
    {
        // The roof faces down while the vehicle's up points below the horizon.
        if (transform.up.y < 0)
        {
            crashed = true;
        }
    }
}
