using UnityEngine;

/// <summary>
/// Camera pose of one screen, read from Data/Room10CameraPos by SetCameraPos.
/// </summary>
public class ScreenCameraInfo
{
    public Vector3 cameraPos;
    public Vector3 cameraRotate;
    public float cameraFOV;
    /// <summary>
    /// Field of view used on 9:19 screens.
    /// </summary>
    public float camera919FOV;
}
