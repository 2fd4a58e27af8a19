// Stand-in for the touch controls package's hub: it holds the vertical input.
using UnityEngine;

public class controlHub : MonoBehaviour
{
    public float Vertical;
}
