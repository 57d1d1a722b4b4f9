/*
 * Tracks the selected theme, which themes are locked and the coin balance, and saves all three.
 * Awake restores the saved theme index, can swap in larger preview thumbnails, and loads each
 * theme's lock record by theme name, creating it if missing with only theme 0 unlocked. Each coin
 * gain or purchase saves the balance and refreshes a cached display string.
 */
using UnityEngine;

public class ThemeManager : MonoBehaviour {
	
	public enum ThemeColor {BLACK, WHITE};
	
	public static ThemeManager instance;
	
	/// <summary>
	/// These are parallel arrays where entry i describes theme i, so each must be at least as long
	/// as the indexes used on it.
	/// </summary>
	public string[]		themeName;
	public string[] 	backgroundImages;
	public ThemeColor[] themeColor;
	public Texture2D[] 	previewImages;
	public Color[]		themeFontColor;
	public Texture2D[]	themeMoreGameTexture;
	public int[]		themeCoinUnlock;
	public int[]		themeCoinUnlockFree;
	
	public int				themeIndex = 0;
	
	private GRScoreInt[] 	themeLocked;
	private GRScoreInt		gameCoins;
	private string 			creditsStr;
	
	
	
	
	private void Awake () {
		if(!instance)
			instance = this;
		
		// A missing key reads as 0, so the first theme is selected.
		themeIndex = PlayerPrefs.GetInt(Prefs.PREF_THEME);
		
		if(AssetImport.UseLargeThemeThumbs && !AssetImport.IsIPad1){
			ThemePreviewImages thumbs = Resources.Load("ThemePreviewImageLarge", typeof(ThemePreviewImages)) as ThemePreviewImages;
			for(int i = 0; i < previewImages.Length; i++){
				// The loaded prefab must have at least as many textures as previewImages.
				previewImages[i] = thumbs.previewImages[i];
			}
		}
		
		themeLocked = new GRScoreInt[themeName.Length];
		for(int i = 0; i < themeLocked.Length; i++){
			themeLocked[i] = GRScoreInt.Get(Prefs.THEME_LOCKED+themeName[i]);
			if(themeLocked[i] == null){
				themeLocked[i] = new GRScoreInt();
				if(i == 0)
					themeLocked[i].score = 0;
				else
					themeLocked[i].score = 1;
				
				themeLocked[i].Save(Prefs.THEME_LOCKED+themeName[i]);
			}
		}
		
		gameCoins = GRScoreInt.Get(Prefs.GAME_COINS);
		if(gameCoins == null){
			gameCoins = new GRScoreInt();
			gameCoins.score = 0;
			gameCoins.Save(Prefs.GAME_COINS);
		}
		
		creditsStr = string.Empty+ gameCoins.score;
		
	}
	
	public bool IsThemeLocked(int index){
		// A score of 0 means unlocked and any other value means locked.
		return themeLocked[index].score != 0;
	}
	
	public void SetThemeIndex(int index){
		themeIndex = index;
		PlayerPrefs.SetInt(Prefs.PREF_THEME, themeIndex);
	}
	
	public void AddCoin(){
		gameCoins.score++;
		gameCoins.Save(Prefs.GAME_COINS);
		creditsStr = gameCoins.score+string.Empty;
	}
	
	public void BuyTheme(int theme){
		// The price comes from themeCoinUnlockFree. With too few coins nothing changes, not even
		// the lock.
		int cost = themeCoinUnlockFree[theme];
		if(gameCoins.score >= cost){
			gameCoins.score -= cost;
			gameCoins.Save(Prefs.GAME_COINS);
			themeLocked[theme].score = 0;
			themeLocked[theme].Save(Prefs.THEME_LOCKED+themeName[theme]);
			creditsStr = gameCoins.score+string.Empty;
		}
	}
	
	public int GetCoinCount(){
		return gameCoins.score;
	}
	
	public string GetCoinCountStr(){
		return creditsStr;
	}
	
}
