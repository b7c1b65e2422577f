using UnityEngine;

/// <summary>
/// Forces 1280x720 and fits a 16:9 viewport inside the window with bars.
/// </summary>
public class CameraResolution : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Set window size to match build size
        if (Screen.currentResolution.width != 1280 || Screen.currentResolution.height != 720)
        {
            Screen.SetResolution(1280, 720, true);
        }

        // set the desired aspect ratio (the values in this example are
        // hard-coded for 16:9, but you could make them into public
        // variables instead so you can set them at design time)
        float targetaspect = 16.0f / 9.0f;

        // determine the game window's current aspect ratio
        float windowaspect = (float)Screen.width / Screen.height;

        // current viewport height should be scaled by this amount
        float scaleheight = windowaspect / targetaspect;

        // obtain camera component so we can modify its viewport
        Camera camera = GetComponent<Camera>();

        // if scaled height is less than current height, add letterbox
        if (scaleheight < 1.0f)
        {  
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            // Centres the view vertically; for 0.75 the bars are 0.125 of the height above and
            // below.
            rect.y = (1.0f - scaleheight) / 2.0f;
            
            camera.rect = rect;
        }
        else // add pillarbox
        {
            // For a wider window such as 21:9, scaleheight is about 1.31, so the width becomes
            // about 0.76 and is centred.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }

    }
}
