/*
 * Applies one theme's look to the running game. SetTheme picks the high- or low-resolution score
 * tiles and font for InGameGUI, gives the message material its texture through MessageManager,
 * sets fog, and publishes the font and hint colours.
 */
using UnityEngine;

public class ThemeSetup : MonoBehaviour {
	public Color baggerFontColor = new Color(255,255,255);
	public Color hintTextColor = new Color(66/255f,68/255f,160/255f);
	public Material messageMaterial;
	public Texture2D scoreTile;
	public Texture2D scoreTileEnd;
	public Texture2D fontTexture;
	public Texture2D iphoneScoreTile;
	public Texture2D iphoneScoreTileEnd;
	public Texture2D iphoneFontTexture;
	public Texture2D messageTexture;
	public bool useFog;
	public Color useFogColor;
	public float useFogDensity;
	
	public void SetTheme(){
		if(AssetImport.IsHighRes){
			InGameGUI.instance.scoreTile = scoreTile;
			InGameGUI.instance.scoreTileEnd = scoreTileEnd;
			InGameGUI.instance.fontTexture = fontTexture;
		}else{
			InGameGUI.instance.scoreTile = iphoneScoreTile;
			InGameGUI.instance.scoreTileEnd = iphoneScoreTileEnd;
			InGameGUI.instance.fontTexture = iphoneFontTexture;
		}
		messageMaterial.mainTexture = messageTexture;
		MessageManager.instance.SetMessageMaterial(messageMaterial);
		
		RenderSettings.fog = useFog;
		// Fog colour and density are written only when fog is on, so turning fog off keeps the
		// earlier values in RenderSettings.
		if(useFog){
			RenderSettings.fogColor = useFogColor;
			RenderSettings.fogDensity = useFogDensity;
		}
		
		StaticData.baggerFontColor = baggerFontColor;
		InGameGUI.instance.textStyle.normal.textColor = hintTextColor;
	}
}
