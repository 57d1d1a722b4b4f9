/*
 * Picks and lazily loads one ImageImporter prefab from Resources to match the screen, and exposes
 * the screen-size tests used to choose it and to choose layout values. The first read of TheImages
 * calls LoadAssets, which instantiates the matching prefab and caches its ImageImporter in
 * _imageImport, and later reads return the cached component. LoadAssets tries its tests in a fixed
 * order, so a screen that matches IsIPad1 gets the IPad prefab before any size-based test is
 * tried.
 */
using UnityEngine;

public class AssetImport : MonoBehaviour {
	public static bool _isIPad = false;
	public static ImageImporter _imageImport;
	
	public static ImageImporter TheImages{
	  get {
		if(_imageImport == null){
			LoadAssets();
		}
		
		return _imageImport;
	  }
	  
	}

    public static bool IsIPad1
    {
        get
        {
            // Compares the sum of width and height, so 1024x768 matches in either orientation, as
            // does any other pair that adds up to 1792.
            if (Screen.width + Screen.height == 1024 + 768)
            {
                return true;
            }

            return false;
        }
    }

    public static bool IsHighRes
    {
        get
        {
            // The threshold is 150*1064 = 159600 pixels, e.g. 480x320 = 153600 falls below it and
            // 960x640 is above it.
            if (Screen.width * Screen.height > 150 * 1064)
            {
                return true;
            }

            return false;
        }
    }

    public static bool UseLargeThemeThumbs
    {
        get
        {
            // Wide screens also need a height over 2000, while narrower ones only need a height
            // over 1000, e.g. 1536x2048 gives true, 1920x1080 false and 640x1136 true.
            if (Screen.width > 1500)
            {
                if (Screen.height > 2000)
                {
                    return true;
                }

                return false;
            }

            if (Screen.height > 1000)
            {
                return true;
            }

            return false;
        }
    }

    public static bool IsiPadRetina
    {

        get
        {
            if (Screen.height > 2000)
            {
                return true;
            }

            return false;
        }

    }

    public static bool IsLandscape
    {
        get
        {
            // True only for a screen matching IsIPad1 whose width is over 1000, such as 1024 wide
            // by 768 high but not 768 by 1024.
            if (IsIPad1 && Screen.width > 1000)
            {
                return true;
            }

            return false;
        }
    }
	
	private static void LoadAssets(){
		
        if (IsIPad1)
        {
            GameObject loadItem = (GameObject)Instantiate(Resources.Load("ImageImport IPad"), Vector3.zero, Quaternion.identity);
            _imageImport = (ImageImporter)loadItem.GetComponent("ImageImporter");
        }
        else if (UseLargeThemeThumbs)
        {
            GameObject loadItem = (GameObject)Instantiate(Resources.Load("ImageImport iPhone5"), Vector3.zero, Quaternion.identity);
            _imageImport = (ImageImporter)loadItem.GetComponent("ImageImporter");
        }
        else if (IsHighRes)
        {
            GameObject loadItem = (GameObject)Instantiate(Resources.Load("ImageImport Retina"), Vector3.zero, Quaternion.identity);
            _imageImport = (ImageImporter)loadItem.GetComponent("ImageImporter");
        }
		else {
			GameObject loadItem = (GameObject)Instantiate(Resources.Load("ImageImport IPhone"), Vector3.zero, Quaternion.identity);
			_imageImport = (ImageImporter)loadItem.GetComponent("ImageImporter");
		}
		
    }
}
