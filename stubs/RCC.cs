// Stand-in for the Realistic Car Controller camera: it keeps the mode it is switched to.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, CINEMATIC }

    public CameraMode cameraMode;

    public void ChangeCamera(CameraMode mode) => cameraMode = mode;
}
