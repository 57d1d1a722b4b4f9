/*
 * Draws an integer label with OnGUI at the screen height of this object's transform, using the
 * orthographic size, GUIStyle and x offsets from AssetImport.TheImages. Awake takes the style and
 * camera size, Start builds the label rectangle, and OnEnable recolours the style. Each OnGUI call
 * projects the position through cam and redraws while the parent is active in the hierarchy.
 */
using UnityEngine;

public class BaggerNumber : MonoBehaviour {

    public static BaggerNumber instance;

    public int baggerNumber = 4;

    private GUIStyle style;
    private Rect drawRect;

    private Transform thisTransform;

    public Camera cam;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
		
		cam.orthographicSize = AssetImport.TheImages.messageOrthoSize;
		style = AssetImport.TheImages.messageStyle;
    }

    void Start()
    {
        useGUILayout = false;

        thisTransform = transform;
		
		drawRect = new Rect((AssetImport.IsLandscape) ? AssetImport.TheImages.messageXLandscape : AssetImport.TheImages.messageXPosition, 0,
			                Screen.width, 80);
    }

    void OnEnable()
    {
        Debug.Log("XXXXXXXXXX");
        // OnEnable runs after Awake, so style is already set, and because GUIStyle is a reference
        // type the colour change also reaches the style held by TheImages.
        style.normal.textColor = StaticData.baggerFontColor;
    }

    void OnGUI()
    {
        if (transform.parent.gameObject.activeInHierarchy)
        {
            Vector3 pos = thisTransform.position;
            Vector3 screenPos = cam.WorldToScreenPoint(pos);

            //adjust because camera and screen res
            drawRect.x = (AssetImport.IsLandscape) ? AssetImport.TheImages.messageXLandscape : AssetImport.TheImages.messageXPosition;
            // GUI coordinates grow downward while screen points grow upward, so the y value is
            // flipped against Screen.height.
            drawRect.y = Screen.height - screenPos.y;

            GUI.Label(drawRect, "" + baggerNumber, style);
        }
    }
}
