/*
 * Fits the camera view to a fixed 1.5 height-to-width ratio, centring it with black bars on the
 * sides or top and bottom, then removes itself.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void  Awake()
    {
        Camera camera = gameObject.GetComponent<Camera>();
        float targetaspect = 1.5f;
        float windowaspect = (float)Screen.height / Screen.width;

        bool isPillarbox = targetaspect > windowaspect;

        if (isPillarbox)
        {
            float scalewidth = windowaspect / targetaspect;
            
            // ピラーボックス（左右が黒）
            camera.rect = new Rect((1.0f - scalewidth) * 0.5f, 0.0f, scalewidth, 1.0f);
        }
        else
        {
            // For a 1080x1920 screen, windowaspect is about 1.778, so scaleheight is 1.5/1.778 ≈
            // 0.844 and the y offset is about 0.078.
            float scaleheight = targetaspect / windowaspect;
            
            // レターボックス（上下が黒）
            camera.rect = new Rect(0.0f, (1.0f - scaleheight) * 0.5f, 1.0f, scaleheight);
        }


        // Only this component is removed; the camera keeps its rect.
        Destroy(this);
    }
}
