/*
 * Looks up camera settings for a screen number in the Data/Room10CameraPos asset. It copies
 * position, rotation and both FOV values from the first row of sheet 0 whose screen matches.
 */
using UnityEngine;

public class SetCameraPos {
    private ScreenCameraInfo screenCameraPos;

    public ScreenCameraInfo ScreenPos(int _screenNo) {
        ScreenCameraInfo info = new ScreenCameraInfo();
        // The asset is loaded through Resources on every call.
        Entity_CameraPos cameraPosAsset = Resources.Load("Data/Room10CameraPos") as Entity_CameraPos;

        foreach (Entity_CameraPos.Param item in cameraPosAsset.sheets[0].list) {
            if (item.screen == _screenNo) {
                info.cameraPos = new Vector3(item.posx, item.posy, item.posz);
                info.cameraRotate = new Vector3(item.rotatex, item.rotatey, item.rotatez);
                info.cameraFOV = item.fov;
                info.camera919FOV = item.fov919;
                break;
            }
        }

        return info;
    }
}
