/*
 * Letterboxes the camera once at Awake to a 1.5 long-to-short ratio.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
    public Camera c;

    void Awake () {
		float targetWidth = 1.5f;

		float width;
        float height;

        // height is long side over short side. For 4:3 (1.333), width is 0.889 with bars of 0.056
        // at the sides; for 16:9 (1.778) the bars are top and bottom.
        if (Screen.height < Screen.width) {
            height = (float)Screen.width / (float)Screen.height;
        } else {
            height = (float)Screen.height / (float)Screen.width;
        }
        
        if (targetWidth > height) {
            width = height / targetWidth;
            c.rect = new Rect((1.0f - width) * 0.5f, 0.0f, width, 1.0f);
        } else {
            width = targetWidth / height;
            c.rect = new Rect(0.0f, (1.0f - width) * 0.5f, 1.0f, width);
        }
    }
}
