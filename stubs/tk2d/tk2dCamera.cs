// Stand-in for tk2d's tk2dCamera (no tk2d here): ScreenExtents is the world rectangle seen by the orthographic Camera on the same object.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public Rect ScreenExtents
    {
        get
        {
            Camera cam = GetComponent<Camera>();
            float h = cam != null ? cam.orthographicSize : 5f;
            float w = h * Screen.width / Screen.height;
            return new Rect(-w, -h, 2f * w, 2f * h);
        }
    }
}
