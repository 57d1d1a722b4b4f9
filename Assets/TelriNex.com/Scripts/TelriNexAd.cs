/*
 * Draws a banner button sized to its style's normal background texture at the top-left corner, and
 * logs a click event through SBManager.
 */
using UnityEngine;

public class TelriNexAd : MonoBehaviour {
	
	public GUIStyle adButtonStyle;
	private Rect imageRect;
	
	private void Start () {
		useGUILayout = false;
		
		imageRect = new Rect (0f, 0, adButtonStyle.normal.background.width, adButtonStyle.normal.background.height);	
	}
	
	private void OnGUI () {
		
		if(GUI.Button (imageRect, string.Empty, adButtonStyle)) {
			SBManager.instance.sb_flurryLogEvent (Prefs.FLURRY_BANNER_CLICK);
		}
	}
}
