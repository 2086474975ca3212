/*
 * On Start, tints this object's UI Image with Const.ThemeColor.COLOR.
 */
using UnityEngine;

public class SetThemeColor : MonoBehaviour {
    void Start() {
        var image = gameObject.GetComponent<UnityEngine.UI.Image>();
        image.color = (Color)Const.ThemeColor.COLOR;
    }
}
