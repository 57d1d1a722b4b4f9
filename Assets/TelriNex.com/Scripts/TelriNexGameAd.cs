/*
 * Downloads an ad image, slides it down from above the screen to MenuGUI.AD_SPACE, and draws it
 * whenever a caller invokes DrawAd from its own GUI pass. SetGameAd must be called first. If a
 * PlayerPrefs key hashed from the prefix and URL already exists, the object destroys itself
 * without downloading. Clicking the image opens href, and clicking the close strip removes the ad.
 * Both clicks set that key, so the same URL is skipped later.
 */
using System.Collections;
using UnityEngine;

public class TelriNexGameAd : MonoBehaviour {
	private string imageurl = string.Empty;
	private string href = string.Empty;
	private Texture2D img;
	private Rect imageRect;
	private Rect touchRect;
	private Rect closeRect;
	
	private int closeH = 25;
	private int closeW = 70;
	
	private string PREF_PREFIX = "gr_ad";
	
	private void Start () {
		useGUILayout = false;
	}
	
	public void CustomDestroy () {
		if(img) {
			Destroy (img);
		}
		
		Destroy (gameObject);
	}
	
	public void SetGameAd (string strImageurl, string strHref) {
		href = strHref;
		imageurl = strImageurl;

		string hash_current = GRHash.GetHash (PREF_PREFIX + imageurl);
		
		if(PlayerPrefs.HasKey (hash_current)) {
			CustomDestroy ();
		}
		else {
			StartCoroutine (DownloadImage (imageurl));
		}
	}
	
	private IEnumerator DownloadImage (string imageurl) {
		
		if(imageurl != string.Empty) {
			WWW wwwImage = new WWW (imageurl);
			yield return wwwImage;

			img = wwwImage.texture;
			
			float startY = -img.height;
			
			imageRect = new Rect (Screen.width / 2 - img.width / 2, startY, img.width, img.height);
			// touchRect leaves out the bottom closeH pixels, and closeRect fills them as a 70x25
			// strip at the right edge.
			touchRect = new Rect (Screen.width / 2 - img.width / 2, startY, img.width, img.height - closeH);
			closeRect = new Rect (touchRect.x + touchRect.width - closeW, touchRect.y + touchRect.height, closeW, closeH);
			
			float t = 0.0f;
			
			// t grows by frame time, so the slide lasts about one second; the assignments after
			// the loop snap to the exact end position.
			while(t < 1) {
				float newY = Mathf.Lerp (startY, MenuGUI.AD_SPACE, t);
				
				imageRect.y = newY;
				touchRect.y = newY;
				closeRect.y = touchRect.y + touchRect.height;

				yield return 0;
				t += Time.deltaTime;
			}
			
			imageRect.y = MenuGUI.AD_SPACE;
			touchRect.y = MenuGUI.AD_SPACE;
			closeRect.y = touchRect.y + touchRect.height;
		}
	}

	public void DrawAd () {
		// img stays null until the download completes, so nothing is drawn before then.
		if(img != null) {
			GUI.DrawTexture (imageRect, img);
			
			if(GUI.Button (touchRect, string.Empty, string.Empty)) {
				SBManager.instance.sb_flurryLogEvent (Prefs.FLURRY_GAME_AD_CLICK);
				Application.OpenURL (href);
				
				string hash_current = GRHash.GetHash (PREF_PREFIX + imageurl);
				PlayerPrefs.SetInt (hash_current, 1);
			}
			
			if(GUI.Button (closeRect, string.Empty, string.Empty)) {
				CustomDestroy ();
				
				string hash_ad = GRHash.GetHash (PREF_PREFIX + imageurl);
				PlayerPrefs.SetInt (hash_ad, 1);
			}
		}
	}
}
