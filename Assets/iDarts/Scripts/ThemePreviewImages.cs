/*
 * Texture holder that ThemeManager loads from Resources to replace its thumbnails.
 */
using UnityEngine;

public class ThemePreviewImages : MonoBehaviour {
	public Texture2D[] previewImages;
	public Texture2D coinOverlay;
	
	
	
}
