/*
 * Shared font colour, overwritten by ThemeSetup.SetTheme when a theme is applied.
 */
using UnityEngine;

public class StaticData : MonoBehaviour {
	public static Color baggerFontColor	= new Color(255,255,255);
}
