/*
 * Holds no logic of its own: every texture, style and size is set in the Unity inspector and read
 * elsewhere. InGameGUI, for example, takes ingameTextStyle through AssetImport.TheImages. An
 * unassigned texture stays null and an unassigned size stays zero.
 */
using UnityEngine;

// This class contains all the image textures and styles used by the GUI. 
// Texture are assigned in the editor. 
public class ImageImporter : MonoBehaviour
{
	public Texture2D titleImage;	
	public Texture2D noteImage;
	
	public GUIStyle buttonStyle;
	public GUIStyle subButtonStyle;
	public int mainButtonWidth;
	public int mainButtonHeight;
	public int subButtonWidth;
	public int subButtonHeight;
	public GUIStyle friendTabStyle;
    public int facebookBoxWidth;
	
	public GUIStyle statStyle;
	public GUIStyle noteStyle;
	
	public int orangeRectHeight;
	public int whiteBoxHeight;
	public int whiteBoxWidth;
	
	public GUIStyle ingameTextStyle;
	public GUIStyle yourScoreStyle;
	public GUIStyle scoreStyle;
	
	public GUIStyle menuTitleStyle;
	public GUIStyle settingTextStyle;
	
	public GUIStyle toggleStyle;
	
	/// <summary>
	/// The toggle, pause, back and options icons each come as a black and white pair, and nothing
	/// here chooses between them.
	/// </summary>
	public Texture2D toggleEmptyBlack;
	public Texture2D toggleEmptyWhite;
	public Texture2D toggleCheckedBlack;
	public Texture2D toggleCheckedWhite;
	
	public Texture2D pauseBlack;
	public Texture2D pauseWhite;
	
	public Texture2D backBlack;
	public Texture2D backWhite;
	
	public Texture2D optionsBlack;
	public Texture2D optionsWhite;
	
	public float messageOrthoSize;
	public float messageXPosition;
	public float messageXLandscape;
	public float messageOffsetBottom;
	
	public GUIStyle messageStyle;

    public GUIStyle openfStyle;
    public GUIStyle gameCenterButton;

}
