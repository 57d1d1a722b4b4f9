/*
 * Draws the in-game overlay: a frame label and help prompt, plus either a classic scoreboard or
 * arcade score and ball labels. The classic board is one texture built by copying pixel blocks
 * from a font atlas onto a row of tiles. PreNewGame starts CreateScoreBoard, which builds the
 * board once. NextFrame and UpdateScoreBoard then repaint it from ScoreManagerClassic, and the
 * Ball* methods step the help prompt along. When not on iPad Retina, the board scrolls sideways to
 * keep the current frame in view.
 */
using UnityEngine;
using System.Collections;

public class InGameGUI : MonoBehaviour {
	
	/// <summary>
	/// Only the first instance to wake becomes the static instance.
	/// </summary>
	public static InGameGUI instance;
	public GUIStyle textStyle;
	
	public Texture2D scoreTile;
	public Texture2D scoreTileEnd;
	
	public Texture2D fontTexture;
	
	private bool showPaperStrip;
	private bool showNextFrameInfo;
	private bool showHelpDisplay;
	
	private int helpDisplayText;
	
	private Rect frameTextRect;
	private Rect helpTextRect;
	
	private Rect scoreBoardRect;
	
	public GameObject sndNewRoundPrefab;
	
	private int SCOREBOARD_TOP_BUFFER;
	
	private Rect scoreNumRect;
	
	/// <summary>
	/// Pixel caches filled by InitScoreBoard and dropped by CleanImages.
	/// </summary>
	private Color[][] scoreFontPixels;
	private Color[][] frameFontPixels;
	private Color[][] frameHighlightPixels;
	private Color[] scoreTilePixels;
	private Color[] scoreTileEndPixels;
	
	public Texture2D scoreBoardTexture;
	
	public GUIStyle arcadeTextStyle;
    public GUIStyle arcadeHelpStyle;
	/// <summary>
	/// Distances down from the top of the board texture to the frame-number row, the roll row and
	/// the running-total row. Awake overwrites them for the current resolution.
	/// </summary>
	private int row1Offset = 32;
	private int row2Offset = 64;
	private int row3Offset = 90;
	private int FRAME_LETTERS_COUNT = 10;
	/// <summary>
	/// Each row is one glyph rectangle: x, y, width, height, with y counted down from the top of
	/// the atlas. The glyph index is the frame index.
	/// </summary>
	private int[,] ipadRoundLetters = { {0, 0, 28, 28}, // 0 pos xy, 1 dim wh
									    {28, 0, 28, 28},
										{56, 0, 28, 28},
										{84, 0, 28, 28},
										{112, 0, 28, 28}, // no border!
										{140, 0, 28, 28}, // no border!
										{0, 28, 28, 28},
										{28, 28, 28, 28},
										{56, 28, 28, 28},
										{84, 28, 28, 28}
									  };
									  
	private int[,] ipadRoundHighlightLetters = { {0, 78, 32, 36}, // 0 - 1
									    		 {32, 78, 32, 36},
												 {64, 78, 32, 36},
												 {96, 78, 32, 36},
												 {128, 78, 32, 36}, // no border!
												 {0, 114, 32, 36}, // 5
												 {32, 114, 32, 36},
												 {64, 114, 32, 36},
												 {96, 114, 32, 36},
												 {128, 114, 32, 36} // no border!
									  	       };
												  
	private int SCORE_LETTERS_COUNT = 12;
	
	/// <summary>
	/// Glyphs 0–9 are looked up by digit or pin count; 10 and 11 are the spare and strike marks
	/// named below.
	/// </summary>
	private int[,] ipadScoreLetters = { {0, 56, 15, 22}, // 0 
									    {15, 56, 15, 22},
										{30, 56, 15, 22},
										{45, 56, 15, 22},
										{60, 56, 15, 22},
										{75, 56, 15, 22},
										{90, 56, 15, 22}, // 6
										{105, 56, 15, 22},
										{120, 56, 15, 22},
										{135, 56, 15, 22}, 
										{150, 56, 15, 22}, // 10
										{165, 56, 15, 22} // 11
									  };
									  
	private static int STRIKE_FONT_INDEX = 11;
	private static int SPARE_FONT_INDEX = 10;
									  
	// for iPhone 			  
	private int[,] iphoneRoundLetters = { {0, 0, 20, 20}, // 0 pos xy, 1 dim wh
								          {20, 0, 20, 20},
										  {40, 0, 20, 20},
										  {60, 0, 20, 20},
										  {80, 0, 20, 20}, // no border!
										  {100, 0, 20, 20}, // no border!
										  {0, 20, 20, 20},
										  {20, 20, 20, 20},
										  {40, 20, 20, 20},
										  {60, 20, 20, 20}
									  };
									  
	private int[,] iphoneRoundHighlightLetters = { {0, 72, 23, 26}, // 0 - 1
									               {23, 72, 23, 26},
												   {46, 72, 23, 26},
												   {69, 72, 23, 26},
												   {92, 72, 23, 26}, // no border!
												   {0, 98, 23, 26}, // 5
												   {23, 98, 23, 26},
												   {46, 98, 23, 26},
												   {69, 98, 23, 26},
												   {92, 98, 27, 26} // no border!
									  	         };
	
	private int[,] iphoneScoreLetters = { {0, 40, 11, 16}, // 0 
									      {11, 40, 11, 16},
										  {22, 40, 11, 16},
										  {33, 40, 11, 16},
										  {44, 40, 11, 16},
										  {55, 40, 11, 16},
										  {66, 40, 11, 16}, // 6
										  {77, 40, 11, 16},
										  {88, 40, 11, 16},
										  {99, 40, 11, 16}, // 9 
										  {0, 56, 11, 16}, // 10
										  {11, 56, 11, 16} // 11
									    };

	/// <summary>
	/// Set to the iPad or iPhone tables by InitScoreBoard. Drawing uses them, so InitScoreBoard
	/// must have run first.
	/// </summary>
	private int[,] roundLetters;
	private int[,] roundHighlightLetters;
	private int[,] scoreLetters;

	// Use this for initialization
	
	void Awake() 
    {
        if(!instance)
            instance = this;

        if(AssetImport.IsHighRes)
        {
            row1Offset = 32;
		    row2Offset = 64;
            row3Offset = 90;
        }
        else
        {
            row1Offset = 26;
		    row2Offset = 47;
            row3Offset = 66;
        }       

        // Replaces whatever textStyle was assigned in the inspector.
        textStyle = AssetImport.TheImages.ingameTextStyle;
    }
	
	void Start ()
	{
        // OnGUI uses only explicit-rect GUI calls, so Unity's layout pass can be skipped.
        useGUILayout = false;        
        showPaperStrip = false;
        showNextFrameInfo = false;
        showHelpDisplay = true;
        SetOrientation();
        // Reads scoreTile.width when not on iPad Retina, so scoreTile must be assigned by then.
        SetFrameScoreXPosition(0);	        
	}
    
    /// <summary>
    /// Recomputes the label and board rects from the current screen size. GUI y runs downward, so
    /// Screen.height minus the tile height puts the board at the bottom edge.
    /// </summary>
    public void SetOrientation()
    {
        if(AssetImport.IsHighRes)
        {
            frameTextRect = new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2);
            helpTextRect = new Rect(0, Screen.height / 2 + 40, Screen.width, Screen.height / 2);
        }
        else
        {
            frameTextRect = new Rect(0, Screen.height / 2 - 20, Screen.width, Screen.height / 2);
            helpTextRect = new Rect(0, Screen.height / 2 + 20, Screen.width, Screen.height / 2);    
        }

        if(scoreTile)
        {
            // Nine tiles plus the end tile wide, matching the texture that InitScoreBoard
            // allocates.
            scoreBoardRect = new Rect(0, Screen.height - scoreTile.height - SCOREBOARD_TOP_BUFFER,
                                          scoreTile.width * 9 + scoreTileEnd.width, scoreTile.height + SCOREBOARD_TOP_BUFFER);                                
            
            if(AssetImport.IsHighRes)
                scoreBoardRect.x = Screen.width / 2 - scoreBoardRect.width / 2;
        }
    }
    
    /// <summary>
    /// After this, scoreBoardTexture is null, so SetScoreBoardPixels does nothing and the next
    /// CreateScoreBoard rebuilds everything.
    /// </summary>
    public void CleanImages()
    {   
        Destroy(scoreBoardTexture);
        
        for(int i = 0; i < SCORE_LETTERS_COUNT; i++)        
            scoreFontPixels[i] = null;
        
        for(int i = 0; i < FRAME_LETTERS_COUNT; i++)        
            frameFontPixels[i] = null;    
        
        for(int i = 0; i < FRAME_LETTERS_COUNT; i++)        
            frameHighlightPixels = null;
        
        scoreBoardTexture = null;
        scoreFontPixels = null;
        frameFontPixels = null;
        frameHighlightPixels = null;
        scoreTilePixels = null;
        scoreTileEndPixels = null;
    }        
	
	// New game without intrusion
	public void PreNewGame()
	{    
        // Arcade mode never builds the board texture, so OnGUI draws only text there.
        if(GameModeManager.gameMode == GameModeManager.CLASSIC)       
            StartCoroutine(CreateScoreBoard());                
    }
    
    // Begin new game
    public void NewGame()
    {            
        // Everything is hidden first; NextFrame(false) then turns the frame label and pick-up
        // prompt back on without the sound.
        showPaperStrip = false;
        showNextFrameInfo = false;
        showHelpDisplay = false;
        
        NextFrame(false);
        
        if(AdController.IsFullScreenAdReady())
            AdController.DisplayFullScreenAd();
        else
            AdController.RequestFullScreenAd();
    }
    
    /// <summary>
    /// Builds the board only when no texture exists. SetOrientation sizes the rect from the tiles,
    /// InitScoreBoard allocates the texture and caches, and SetScoreBoardPixels paints them.
    /// Painting before the allocation would just return.
    /// </summary>
    public IEnumerator CreateScoreBoard()
    {   
        if(!scoreBoardTexture)
        {
            RootGameObject.instance.gameObject.BroadcastMessage("SetTheme");            
            SetOrientation();               
            InitScoreBoard();
            SetScoreBoardPixels();            
            // All the work happens before this first yield.
            yield return 0;
        }           
    }
		
	void OnGUI()
	{
	   	if(showNextFrameInfo)
		{
            // Stays 0 in any other mode. Score managers report frames starting at 1.
            int frameNumber = 0;
            
            if(GameModeManager.gameMode == GameModeManager.CLASSIC)
                frameNumber = ScoreManagerClassic.instance.GetFrameNumber();
            else if(GameModeManager.gameMode == GameModeManager.ARCADE)
                frameNumber = ScoreManagerArcade.instance.GetFrameNumber();
			    
            GUI.Label(frameTextRect, StringTable.Get(Strings.FRAME) + " " + frameNumber, textStyle);
		}
		
		if(showHelpDisplay)
		{
			GUI.Label(helpTextRect, StringTable.Get(helpDisplayText), textStyle);
		}
        
       if(GameModeManager.gameMode == GameModeManager.CLASSIC)
       {
   	        if(scoreBoardTexture)
    	    {
    			GUI.DrawTexture(scoreBoardRect, scoreBoardTexture);	
    		}
       }
       else if(GameModeManager.gameMode == GameModeManager.ARCADE)
       {
            // Both labels share one rect and one style, so the alignment is set just before each
            // one. The style is left at UpperRight afterwards.
            arcadeTextStyle.alignment = TextAnchor.UpperLeft;
            GUI.Label(new Rect(6, Screen.height - 25, Screen.width - 12, 25), 
                StringTable.Get (Strings.ARCADE_SCORE) + ScoreManagerArcade.instance.GetScore(), arcadeTextStyle);
            
            arcadeTextStyle.alignment = TextAnchor.UpperRight;
            int balls = ScoreManagerArcade.instance.GetBallCount();  
            GUI.Label(new Rect(6, Screen.height - 25, Screen.width - 12, 25), 
                StringTable.Get (Strings.ARCADE_BALLS) + balls, arcadeTextStyle);
            
            GUI.Label(new Rect(6, Screen.height - 50, Screen.width - 12, 50), 
                StringTable.Get (Strings.ARCADE_HELP), arcadeHelpStyle);
       }
	}
	
	
	// Begin new game, done resetting.
    // The pins and camera are not ready yet
	public void ResetGame()
	{           
        // The same as a new frame, but with the new-round sound.
        NextFrame(true);
    }
    
    public void UpdateScoreBoard() 
    {             
        SetScoreBoardPixels();                     
    }   
    
    // Pick up ball for the next frame.
    public void NextFrame(bool playSoundFX)
    {            
        SetScoreBoardPixels();
        
        showHelpDisplay = true;             
        showNextFrameInfo = true;
        
        helpDisplayText = Strings.PICK_UP_BALL;
        
        // Converts the 1-based frame number to the 0-based index used for scrolling.
        int frameIndex = 0;
        
        if(GameModeManager.gameMode == GameModeManager.CLASSIC)
            frameIndex = ScoreManagerClassic.instance.GetFrameNumber() - 1;
        else if(GameModeManager.gameMode == GameModeManager.ARCADE)
            frameIndex = ScoreManagerArcade.instance.GetFrameNumber() - 1;
        
        SetFrameScoreXPosition(frameIndex);
        
        if(playSoundFX)        
   			Instantiate(sndNewRoundPrefab, Camera.main.transform.position, Camera.main.transform.rotation);        
    }
    
    /// <summary>
    /// Scrolls so the current frame sits three tiles from the left edge, clamped so the board never
    /// leaves a gap on either side. Example: with 64-px tiles and index 5, x = -320 + 192 = -128.
    /// At index 0, x = 192, which clamps to 0.
    /// </summary>
    private void SetFrameScoreXPosition(int frameNum)
    {
        if(!AssetImport.IsiPadRetina)
        {
            scoreBoardRect.x = -scoreTile.width * frameNum + 3 * scoreTile.width;
            
            if(scoreBoardRect.x > 0)
                scoreBoardRect.x = 0;
            else if(scoreBoardRect.x < -(scoreBoardRect.width - Screen.width))
                scoreBoardRect.x = -(scoreBoardRect.width - Screen.width);
        } 
    }
	
	/// <summary>
	/// The prompt goes pick up → roll → spin → hidden, and putting the ball down returns to pick
	/// up.
	/// </summary>
	public void BallPickedUp()
	{
        helpDisplayText = Strings.ROLL_BALL;
		showNextFrameInfo = false;		
	}
	
	public void BallPutDown()
	{
		helpDisplayText = Strings.PICK_UP_BALL;
	}
	
	public void BallRolled()
	{
		helpDisplayText = Strings.SPIN_BALL;
	}
	
	public void BallSpinOver()
	{        
		showHelpDisplay = false;
	}
	
	// SCORE LETTERING
	
	private void InitScoreBoard()
	{	
		// ARGB32 without mipmaps, nine tiles plus the end tile wide.
		scoreBoardTexture = new Texture2D(scoreTile.width * 9 + scoreTileEnd.width, scoreTile.height + SCOREBOARD_TOP_BUFFER, 
            TextureFormat.ARGB32, false);
		
		// get tile and tile end pixels
		scoreTilePixels = scoreTile.GetPixels(0,0,scoreTile.width, scoreTile.height, 0);
		scoreTileEndPixels = scoreTileEnd.GetPixels(0,0,scoreTileEnd.width, scoreTileEnd.height, 0);
		
		// get score font pixels
		scoreFontPixels = new Color[SCORE_LETTERS_COUNT][];
		frameFontPixels = new Color[FRAME_LETTERS_COUNT][];
		frameHighlightPixels = new Color[FRAME_LETTERS_COUNT][];
		
        if(AssetImport.IsHighRes)
        {
            roundLetters = ipadRoundLetters;
            roundHighlightLetters = ipadRoundHighlightLetters;
            scoreLetters = ipadScoreLetters;
        }
        else
        {
            roundLetters = iphoneRoundLetters;
            roundHighlightLetters = iphoneRoundHighlightLetters;
            scoreLetters = iphoneScoreLetters;
        }
		
		for(int i = 0; i < SCORE_LETTERS_COUNT; i++)
		{
			// The tables count y from the atlas top, while GetPixels counts from the bottom, so y
			// is flipped. Example: iPad glyph 0 at y 56 with height 22 is read from atlas height −
			// 78.
			scoreFontPixels[i] = fontTexture.GetPixels(scoreLetters[i, 0], fontTexture.height - scoreLetters[i, 1] - scoreLetters[i, 3], 
				scoreLetters[i, 2], scoreLetters[i, 3], 0);
		}
		
		for(int i = 0; i < FRAME_LETTERS_COUNT; i++)
		{
			frameFontPixels[i] = fontTexture.GetPixels(roundLetters[i, 0], fontTexture.height - roundLetters[i, 1] - roundLetters[i, 3], 
				roundLetters[i, 2], roundLetters[i, 3], 0);
		}
		
		for(int i = 0; i < FRAME_LETTERS_COUNT; i++)
		{
			frameHighlightPixels[i] = fontTexture.GetPixels(roundHighlightLetters[i, 0], fontTexture.height - roundHighlightLetters[i, 1] - roundHighlightLetters[i, 3], 
				roundHighlightLetters[i, 2], roundHighlightLetters[i, 3], 0);
		}		
	}
	
	private void SetScoreBoardPixels()
	{        
		// Returns until InitScoreBoard has created the texture.
		if(!scoreBoardTexture)
			return;
		
		int total = 0;
        bool isHighRes = AssetImport.IsHighRes;
		
		// One pass per frame of the game; i is both the tile position and the frame index.
		for(int i = 0; i < 10; i++)
		{		
			// set tile pixels
			scoreBoardTexture.SetPixels(i * scoreTile.width, 0, scoreTile.width, scoreTile.height, scoreTilePixels, 0);
			// Drawn after the regular tile, so at i = 9 the end tile covers the ordinary tile at
			// the same x.
			scoreBoardTexture.SetPixels( 9 * scoreTile.width, 0, scoreTileEnd.width, scoreTileEnd.height, scoreTileEndPixels, 0);
			
			// set score letter pixels
			int index = i;
			int indexPlus = index + 1;
			
			// frame 1 score 1			
			int score1 = 0;
            
            // Outside classic mode every score stays 0. Negative scores are not drawn.
            if(GameModeManager.gameMode == GameModeManager.CLASSIC) 
			    score1 = ScoreManagerClassic.instance.GetScore(i, 0);
            
			
			if(score1 >= 0)
			{
				int score1XOffset =  isHighRes ? 30 : 20;
			
				// The tenth frame has three roll boxes, so its first two rolls move left.
				if(indexPlus == 10)
					score1XOffset =  isHighRes ? 6 : 3;
			
				// Ten pins on the first ball turn into the strike glyph.
				if(score1 == 10)
					score1 = STRIKE_FONT_INDEX;
			
				DrawScoreLetter(i * scoreTile.width + score1XOffset, scoreBoardTexture.height - row2Offset, score1);
			}
			
			
			// frame 1 score 2
			int score2 = 0;
            
            if(GameModeManager.gameMode == GameModeManager.CLASSIC) 
			    score2 = ScoreManagerClassic.instance.GetScore(i, 1);
            		
			// In the tenth frame, a strike followed by 10 shows two strikes. Otherwise two rolls
			// adding to 10 show a spare, for example 7 then 3.
			if(indexPlus == 10 && score1 == STRIKE_FONT_INDEX && score2 == 10)
			{
				score2 = STRIKE_FONT_INDEX;
			}
			else if(score2 > 0 && score1 != 10 && score1 + score2 == 10)
			{
				score2 = SPARE_FONT_INDEX;
			}
		
			if(score2 >= 0)
			{
				int score2XOffset =  isHighRes ? 54 : 40;
			
				if(indexPlus == 10)
					score2XOffset = isHighRes ? 32 : 20;
			
				DrawScoreLetter(i * scoreTile.width + score2XOffset, scoreBoardTexture.height - row2Offset, score2);
			}
		
			// frame 1 score 3
			// should only appear on 10th frame
			if(indexPlus == 10)
			{
				int score3 = 0;
                
                if(GameModeManager.gameMode == GameModeManager.CLASSIC) 
				    score3 = ScoreManagerClassic.instance.GetScore(i, 2);
				
				// Example for the third roll: X, 6, 4 shows 6 then a spare. After X, X, X all
				// three are strikes.
				if(score3 == 10)
					score3 = STRIKE_FONT_INDEX;			
				
				if(score2 != SPARE_FONT_INDEX && score2 != STRIKE_FONT_INDEX && score2 + score3 == 10)
					score3 = SPARE_FONT_INDEX;
				
				if(score3 >= 0)
				{					
	                int offset = isHighRes ? 52 : 40;				
					DrawScoreLetter(i * scoreTile.width + offset, scoreBoardTexture.height - row2Offset, score3);
				}
	        }
			
			// frame score total
            
            int frameTotal = 0;
            
            if(GameModeManager.gameMode == GameModeManager.CLASSIC) 
			    frameTotal = ScoreManagerClassic.instance.GetScoreTotal(i);
            
			if(frameTotal >= 0)
			{
				// total accumulates frame by frame, so each tile shows the running score.
				total += frameTotal;
				
				// Example: 137 gives 1, 3, 7. 45 gives only 4 and 5, with the last digit moved
				// right. 8 draws one digit at 25. A zero tens digit is still drawn when there are
				// hundreds, as in 105.
				int hun = total / 100;
				int dec = (total % 100) / 10;
				int digi = total % 10;
				
				int digiOffset = 25;
				
				if(hun > 0)
				{
					DrawScoreLetter(i * scoreTile.width + (isHighRes ? 14 : 10), scoreBoardTexture.height - row3Offset, hun);
				}
				
				if(dec > 0 || hun > 0)
				{
					DrawScoreLetter(i * scoreTile.width + (isHighRes ? 28 : 20), scoreBoardTexture.height - row3Offset, dec);				
					digiOffset = isHighRes ? 43 : 30;
				}
												
				DrawScoreLetter(i * scoreTile.width + digiOffset, scoreBoardTexture.height - row3Offset, digi);				
			}
			
			// frame
            int frameIndex = 0;
            
            if(GameModeManager.gameMode == GameModeManager.CLASSIC)
                frameIndex = ScoreManagerClassic.instance.GetFrameNumber() - 1;
            else if(GameModeManager.gameMode == GameModeManager.ARCADE)
                frameIndex = ScoreManagerArcade.instance.GetFrameNumber() - 1;
            
			// The current frame gets the larger highlight glyph (36 vs 28 px tall on high-res),
			// placed 39 px from the top there instead of row1Offset.
			if(index == frameIndex)
			{
				scoreBoardTexture.SetPixels(i * scoreTile.width + 25, scoreBoardTexture.height - (isHighRes ? 39 : row1Offset), 
					roundHighlightLetters[index, 2], roundHighlightLetters[index, 3], frameHighlightPixels[index], 0);	
			}
			else
			{
				scoreBoardTexture.SetPixels(i * scoreTile.width + 25, scoreBoardTexture.height - row1Offset, 
					roundLetters[index, 2], roundLetters[index, 3], frameFontPixels[index], 0);				
			}
		}
		
		// Uploads all the SetPixels changes; without it the drawn board would not change.
		scoreBoardTexture.Apply();
	}
	
	void DrawScoreLetter(int x, int y, int letterIndex)
	{
		// letterIndex must be 0–11, matching both the cache and the size table.
		scoreBoardTexture.SetPixels(x, y, scoreLetters[letterIndex, 2], scoreLetters[letterIndex, 3], scoreFontPixels[letterIndex], 0);
	}
}
