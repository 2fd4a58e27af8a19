// Stand-in for the Cinemachine package: a virtual camera holds what it looks at and follows.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform LookAt;
        public Transform Follow;
    }
}
