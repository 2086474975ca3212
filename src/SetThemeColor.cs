using UnityEngine;

public class SetThemeColor : MonoBehaviour {
    void Start() {
        var themeColor = gameObject.GetComponent<UnityEngine.UI.Image>();
        // Tints this Image with the shared theme colour.
        themeColor.color = (Color)Const.ThemeColor.COLOR;
    }
}
