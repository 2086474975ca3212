/*
 * When GetAspect reports the 919 aspect, sets matchWidthOrHeight to 0 so the canvas scales by
 * width; otherwise the scaler is left as it is.
 */
using UnityEngine;

public class SetCanvasScale : MonoBehaviour {
    void Start() {
        GetAspect getAspect = new GetAspect();
        if (getAspect.CheckAspect919()) {
            gameObject.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 0f;
        }
    }
}
