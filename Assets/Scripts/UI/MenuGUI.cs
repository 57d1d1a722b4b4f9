/*
 * Runs the game's menus as a small state machine whose current screen is chosen by state and drawn
 * each GUI pass in OnGUI: main menu, in-game, pause, recap and two settings screens. Awake claims
 * the static instance and copies styles and sizes from AssetImport.TheImages; Start then fills the
 * tab labels, builds every Rect in SetOrientation, applies the theme and, for the instance owner
 * only, starts StartServices. LoadGame, PauseGame, ResumeGame, MainMenu and ShowRecap move between
 * states by creating or destroying the alley prefab, hiding or showing its renderers, setting
 * Time.timeScale and switching the in-game GUI and the screenScroll component. DrawHighscore draws
 * the bottom panel with its tabs for local scores, stats and themes; its horizontal scroll offsets
 * persist between frames and ease using the unscaled realDeltaTime computed in Update.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Set by the first MenuGUI to run Awake; later instances leave it alone and do not start
    /// services.
    /// </summary>
    public static MenuGUI instance;
    /// <summary>
    /// Pixels kept free at the top of the screen. It is static and Awake raises it to 102 on
    /// high-res and 250 on iPad retina; the retina check runs second, so it wins when both are
    /// true. The title, options button, recap labels and corner buttons are all placed below it.
    /// </summary>
    public static int AD_SPACE = 52;
    private GUIStyle buttonStyle;
    private GUIStyle subButtonStyle;
    public GUIStyle orangeBoxStyle;
    public GUIStyle whiteBoxStyle;
    public GUIStyle localWhiteBoxStyle;
    private Texture2D titleImage;
    public InGameGUI gameUI;
    private Rect titleRect;
    private GameObject bowlingAlley;
    public GameObject soundClickPrefab;

    /// <summary>
    /// These static sizes are overwritten in Awake from AssetImport.TheImages, so the initial
    /// values only matter before the first Awake.
    /// </summary>
    private static int BUTTON_WIDTH = 400;
    private static int BUTTON_HEIGHT = 120;
    private static int SUB_BUTTON_HEIGHT = 100;

    private Rect button1Rect;
    private Rect button2Rect;
    private Rect moreGamesRect;

    private Rect buttonSub1Rect;
    private Rect buttonSub2Rect;
    private Rect buttonSub3Rect;

    public Texture2D optionsTexture;
    public Texture2D backTexture;
    public Texture2D pauseTexture;

    private Rect optionsRect;

    /// <summary>
    /// Chooses which screen OnGUI draws. Only the button handlers in OnGUI and the transition
    /// methods change it.
    /// </summary>
    private MenuState state;
    public Transform cameraGroupStart;

    private GUIStyle friendTabStyle;
    /// <summary>
    /// Index of the selected bottom-panel tab, compared against TAB_LOCAL, TAB_STATS and
    /// TAB_THEMES. Start sets it to TAB_THEMES.
    /// </summary>
    private int scoreToolbarInt;
    /// <summary>
    /// The main menu toolbar uses the three-entry array; pause and recap use the two-entry array,
    /// which has no themes tab, so DrawHighscore clamps the index before drawing that toolbar.
    /// </summary>
    private string[] scoreToolbarMainStrings = new string[3];
    private string[] scoreToolbarStrings = new string[2];

    /// <summary>
    /// These values index both toolbar string arrays and are compared with the index GUI.Toolbar
    /// returns, so they must stay 0, 1 and 2 in the same order as the labels.
    /// </summary>
    private static int TAB_LOCAL = 0;
    private static int TAB_STATS = 1;
    private static int TAB_THEMES = 2;

    private Rect orangeRect;
    private int orangeRectHeight = 190;
    private Rect whiteBoxRect;
    private int whiteBoxHeight = 105;
    private int whiteBoxWidth = 58;
    private int whiteBoxRectX = 10;

    private Rect friendToolbarRect;

    /// <summary>
    /// Width of the connect box. SetOrientation widens it on an iPad1 screen 1024 wide, and
    /// statsRect copies its position and height.
    /// </summary>
    private int FACEBOOK_BOX_WIDTH = 623;

    /// <summary>
    /// True only on the instance that claimed MenuGUI.instance. StartServices clears it once it
    /// runs.
    /// </summary>
    private bool startServices;
    private Rect facebookConnectRect;
    private Rect facebookConnectButtonRect;
    private Rect facebookLogoutButtonRect;
    public GUIStyle facebookConnectButton;
    public GUIStyle facebookLogoutButton;

    public Texture2D facebookDefaultImage;
    private Rect facebookImageRect;

    public string fb_userName = string.Empty;

    private Rect statsRect;
    private GUIStyle statStyle;
    public GUIStyle statDescStyle;

    string yourScore;
    public GUIStyle infoStyle;
    private GUIStyle scoreStyle;

    public GUIStyle friendBoxScoreStyle;
    public GUIStyle friendNameScoreStyle;

    private GUIStyle toggleStyle;
    private Rect sndFxRect;
    private Rect sndFxLabelRect;
    public GUIStyle settingTextStyle;

    private Rect legalTextRect;
    public GUIStyle legalTextStyle;

    private GUIStyle titleStyle;
    public GUIStyle moreGamesStyle;

    public GRLeaderboard localLeaderboard;
    public GRLeaderboard arcadeLeaderboard;

    public ScreenScroll screenScroll;

    /// <summary>
    /// These hold Strings ids, not text.
    /// </summary>
    private int friendInfoText;
    private int worldInfoText;

    public Texture2D[] localMedals;
    private string[] gameModeToolbarStrings = new string[2];
    public GUIStyle localTopScoreStyle;
    public GUIStyle gameModeStyle;
    private Rect gameModeToolbarRect;
    /// <summary>
    /// Indices into gameModeToolbarStrings. The active mode itself is read from
    /// GameModeManager.gameMode.
    /// </summary>
    private static int GAME_MODE_CLASSIC = 0;
    private static int GAME_MODE_ARCADE = 1;

    private Texture2D noteImage;
    private GUIStyle noteStyle;
    private Rect noteImageRect;
    private Rect noteTextRect;
    private Rect noteIconTextRect;
    private Rect noteIconRect;
    private Texture2D noteIcon;
    /// <summary>
    /// The note bar uses the icon layout only when this is true and noteIconUrl is not empty. A
    /// non-empty noteHref makes the bar clickable.
    /// </summary>
    private bool noteUseIcon;
    private string noteText = string.Empty;
    private string noteIconUrl = string.Empty;
    private string noteHref = string.Empty;

    public GUIStyle themeStyle;
    private int themeIndex;
    public Renderer backgroundRenderer;

    /// <summary>
    /// Static value that SetOrientation sets to 16 or 12 on iPad1, depending on whether the screen
    /// is 1024 wide.
    /// </summary>
    private static int MIN_THEMES = 12;
    public Texture2D themeLockImg;
    public Texture2D themeLockWhiteImg;
    /// <summary>
    /// Awake picks the large or the normal lock images, and the themes tab always draws with these
    /// two fields.
    /// </summary>
    private Texture2D themeLockImgUsed;
    public Texture2D themeLockImgLarge;
    private Texture2D themeLockWhiteImgUsed;
    public Texture2D themeLockWhiteImgLarge;

    public GUIStyle coinText;
    public GUIStyle popupBoxStyle;


    /// <summary>
    /// While true, the themes tab shows a yes/no prompt for themeToBuy in place of the thumbnail
    /// grid.
    /// </summary>
    private bool showConfirmThemeBuy = false;
    public GUIStyle yesNoStyle;
    public Texture2D emptyTheme;
    public Transform messageBottom;
    /// <summary>
    /// The background's scale as captured in Awake. SetOrientation scales from this saved value, so
    /// repeated calls at width 1024 stay at 1.35 times the original rather than compounding to 1.35
    /// squared.
    /// </summary>
    private Vector3 backgroundScale;

    private GUIStyle openfButton;
    private Rect openfRect;
    private bool isEmailAvailable = false;
    private Rect gameCenterRect;
    private GUIStyle gameCenterButton;
    private bool gameCenterAvailable = true;

    private string flurryApi = "YOUR_FLURRY_API_KEY";

    GameObject grAd;

    /// <summary>
    /// Horizontal scroll offsets in pixels for each panel. They persist across frames and tab
    /// switches; DrawHighscore updates localOffsetX and themeOffsetX.
    /// </summary>
    private float friendOffsetX;
    private float worldOffsetX;
    private float localOffsetX;
    private float themeOffsetX;

    static string SCORE_REPLACE = "<s>";

    /// <summary>
    /// Built from Time.realtimeSinceStartup so that scroll easing keeps moving on the pause screen,
    /// where Time.timeScale is 0.
    /// </summary>
    private float lastTime;
    private float realDeltaTime;


    private int themeToBuy;
    private Texture2D tempImage;
    /// <summary>
    /// Token that StringTable.Get replaces with the coin count in the theme note.
    /// </summary>
    private string coinReplaceStr = "<credits>";

    private void Awake()
    {
        // Unity's bool conversion treats a destroyed object as false, so a new menu takes over the
        // instance once the old one has been destroyed.
        if (!MenuGUI.instance)
        {
            MenuGUI.instance = this;
            startServices = true;
        }
        else
        {
            startServices = false;
        }

        // Saved before SetOrientation can rescale the background on iPad1.
        backgroundScale = backgroundRenderer.gameObject.transform.localScale;

        titleImage = AssetImport.TheImages.titleImage;
        noteImage = AssetImport.TheImages.noteImage;
        // GUIStyle is a reference type, so these fields share the same style objects as
        // AssetImport.TheImages. Changes made later, such as padding, alignment and text colour in
        // SetTheme, apply to that shared object.
        buttonStyle = AssetImport.TheImages.buttonStyle;
        subButtonStyle = AssetImport.TheImages.subButtonStyle;
        BUTTON_WIDTH = AssetImport.TheImages.mainButtonWidth;
        BUTTON_HEIGHT = AssetImport.TheImages.mainButtonHeight;
        SUB_BUTTON_HEIGHT = AssetImport.TheImages.subButtonHeight;
        friendTabStyle = AssetImport.TheImages.friendTabStyle;
        openfButton = AssetImport.TheImages.openfStyle;
        FACEBOOK_BOX_WIDTH = AssetImport.TheImages.facebookBoxWidth;

        statStyle = AssetImport.TheImages.statStyle;
        // Screens narrower than 500 pixels get 50-pixel side padding on the stats labels.
        if (Screen.width < 500)
        {
            statStyle.padding.left = 50;
            statStyle.padding.right = 50;
        }
        noteStyle = AssetImport.TheImages.noteStyle;

        orangeRectHeight = AssetImport.TheImages.orangeRectHeight;
        whiteBoxHeight = AssetImport.TheImages.whiteBoxHeight;
        whiteBoxWidth = AssetImport.TheImages.whiteBoxWidth;
        scoreStyle = AssetImport.TheImages.scoreStyle;
        infoStyle = AssetImport.TheImages.yourScoreStyle;
        titleStyle = AssetImport.TheImages.menuTitleStyle;
        settingTextStyle = AssetImport.TheImages.settingTextStyle;

        toggleStyle = AssetImport.TheImages.toggleStyle;

        // Shifts the message anchor vertically once per Awake by the amount AssetImport.TheImages
        // supplies for this device.
        Vector3 vecPos = messageBottom.position;
        vecPos.y += AssetImport.TheImages.messageOffsetBottom;
        messageBottom.position = vecPos;
        gameCenterButton = AssetImport.TheImages.gameCenterButton;

        // Order matters: an iPad retina device that also reports high-res ends with 250.
        if (AssetImport.IsHighRes) AD_SPACE = 102;
        if (AssetImport.IsiPadRetina) AD_SPACE = 250;

        // The large lock overlays are used only when large theme thumbs are on and the device is
        // not an iPad1.
        if (AssetImport.UseLargeThemeThumbs && AssetImport.IsIPad1 == false)
        {
            themeLockImgUsed = themeLockImgLarge;
            themeLockWhiteImgUsed = themeLockWhiteImgLarge;
        }
        else
        {
            themeLockImgUsed = themeLockImg;
            themeLockWhiteImgUsed = themeLockWhiteImg;
        }
    }


    // Use this for initialization
    void Start()
    {
        // Counts launches. GetInt returns 0 for a missing key, so the first launch stores 1.
        int startCount = PlayerPrefs.GetInt("prefstartcount");
        startCount++;
        PlayerPrefs.SetInt("prefstartcount", startCount);


        // With the layout pass off, OnGUI must place everything with explicit Rects, as it does;
        // GUILayout calls would not work here.
        useGUILayout = false;
        // Must be set before SetOrientation, because moreGamesRect is sized from
        // themeMoreGameTexture[themeIndex].
        themeIndex = ThemeManager.instance.themeIndex;

        scoreToolbarStrings[TAB_LOCAL] = StringTable.Get(Strings.LOCAL);
        scoreToolbarStrings[TAB_STATS] = StringTable.Get(Strings.STATS);

        scoreToolbarMainStrings[TAB_LOCAL] = StringTable.Get(Strings.LOCAL);
        scoreToolbarMainStrings[TAB_STATS] = StringTable.Get(Strings.STATS);
        scoreToolbarMainStrings[TAB_THEMES] = StringTable.Get(Strings.TAB_THEMES);

        gameModeToolbarStrings[GAME_MODE_CLASSIC] = StringTable.Get(Strings.GAME_MODE_CLASSIC);
        gameModeToolbarStrings[GAME_MODE_ARCADE] = StringTable.Get(Strings.GAME_MODE_ARCADE);

        // Each Start resets the mode to classic, so the local and stats tabs first read the
        // classic tables.
        GameModeManager.gameMode = GameModeManager.CLASSIC;

        SetOrientation();

        state = MenuState.MENU_MAIN;

        SetTheme();
        showConfirmThemeBuy = false;
        // The menu opens on the themes tab, and its note text is set to match.
        scoreToolbarInt = TAB_THEMES;
        SetNoteText(scoreToolbarInt);

        // Only the instance that claimed the singleton starts services.
        if (startServices)
        {
            StartCoroutine(StartServices());
        }

        AdController.ShowBannerAd();
    }

    /// <summary>
    /// Recomputes every Rect from the current Screen size and textures, so it can be called again
    /// after the screen size changes. It reads themeIndex, the toggle background and the button
    /// sizes that Awake loaded.
    /// </summary>
    public void SetOrientation()
    {
        // Vertical gap between the play button and moreGamesRect: 70 pixels, or 160 on high-res.
        int startOffset = 70;
        if (AssetImport.IsIPad1)
        {
            // An iPad1 screen 1024 wide gets a connect box 254 pixels wider than the imported
            // width; any other width gets the imported width back.
            if (Screen.width == 1024)
            {
                FACEBOOK_BOX_WIDTH = AssetImport.TheImages.facebookBoxWidth + 254;
            }
            else
            {
                FACEBOOK_BOX_WIDTH = AssetImport.TheImages.facebookBoxWidth;
            }
        }

        if (AssetImport.IsHighRes)
        {
            startOffset = 160;
        }
        // Worked example: with AD_SPACE 52 and a screen 960 high, the title top is at 67, the
        // first main button at 400 and the second at 520.
        int startY = AD_SPACE + 15;
        int startMiddle = Screen.height / 2 - 80;

        int startSecond = startMiddle + 120;

        titleRect = new Rect(Screen.width / 2 - titleImage.width / 2, startY, titleImage.width, titleImage.height);

        // Shrinks the title to 95% of the screen width, keeping its aspect ratio. On a screen 640
        // wide with a 700-pixel title: 608/700 ≈ 0.869, so the title becomes 608 wide, its height
        // scales by the same factor, and x is recentred to 16.
        if (titleRect.width > Screen.width * 0.95f)
        {
            int divisionWidth = (int) (Screen.width * 0.95f);
            float scale = divisionWidth / titleRect.width;
            titleRect.width *= scale;
            titleRect.height *= scale;
            titleRect.x = Screen.width / 2 - titleRect.width / 2;
        }


        // Integer halves centre the buttons, so an odd width can leave them one pixel off centre.
        button1Rect = new Rect(Screen.width / 2 - BUTTON_WIDTH / 2, startMiddle, BUTTON_WIDTH, BUTTON_HEIGHT);
        button2Rect = new Rect(Screen.width / 2 - BUTTON_WIDTH / 2, startSecond, BUTTON_WIDTH, BUTTON_HEIGHT);
        moreGamesRect = new Rect(Screen.width / 2 - ThemeManager.instance.themeMoreGameTexture[themeIndex].width / 2,
            button1Rect.y + startOffset, ThemeManager.instance.themeMoreGameTexture[themeIndex].width,
            ThemeManager.instance.themeMoreGameTexture[themeIndex].height);

        // The three sub-buttons stack from one third of the screen height with 2-pixel gaps: their
        // tops are at H/3, H/3+SUB+2 and H/3+2·(SUB+2).
        buttonSub1Rect = new Rect(Screen.width / 2 - BUTTON_WIDTH / 2, Screen.height / 3, BUTTON_WIDTH,
            SUB_BUTTON_HEIGHT);
        buttonSub2Rect = new Rect(Screen.width / 2 - BUTTON_WIDTH / 2, Screen.height / 3 + SUB_BUTTON_HEIGHT + 2,
            BUTTON_WIDTH, SUB_BUTTON_HEIGHT);
        buttonSub3Rect = new Rect(Screen.width / 2 - BUTTON_WIDTH / 2, Screen.height / 3 + 2 * (SUB_BUTTON_HEIGHT + 2),
            BUTTON_WIDTH, SUB_BUTTON_HEIGHT);


        // Top-right corner, 8 pixels from the edge and just below the ad space. It is sized from
        // the black options texture whichever colour variant SetTheme later picks.
        optionsRect = new Rect(
            Screen.width - AssetImport.TheImages.optionsBlack.width - 8, AD_SPACE, AssetImport.TheImages.optionsBlack.width,
            AssetImport.TheImages.optionsBlack.height);

        // Integer math puts the toggle at 80% of the width; on a screen 640 wide, 640/10*8 = 512.
        sndFxRect = new Rect(Screen.width / 10 * 8, Screen.height / 3, toggleStyle.normal.background.width,
            toggleStyle.normal.background.height);
        sndFxLabelRect = new Rect(Screen.width / 10, Screen.height / 3, Screen.width, toggleStyle.normal.background.height + 20);

        // Starts 20 pixels above the bottom edge and is given the full screen height, so the
        // label's lower part lies off screen.
        legalTextRect = new Rect(20, (Screen.height - 20), Screen.width - 40, Screen.height);

        // The orange panel is anchored to the bottom. The white boxes start 10 pixels inside its
        // top, and the tab toolbar sits directly above it at the height of the tab background.
        orangeRect = new Rect(0, Screen.height - orangeRectHeight, Screen.width, orangeRectHeight);
        whiteBoxRect = new Rect(whiteBoxRectX, Screen.height - orangeRectHeight + 10, whiteBoxWidth, whiteBoxHeight);
        friendToolbarRect = new Rect(0, Screen.height - orangeRectHeight - friendTabStyle.onNormal.background.height,
            Screen.width, friendTabStyle.onNormal.background.height);

        facebookConnectRect = new Rect(whiteBoxRectX, Screen.height - orangeRectHeight + 10, FACEBOOK_BOX_WIDTH,
            whiteBoxHeight);

        // Centres the connect button inside facebookConnectRect, using its background texture
        // size.
        facebookConnectButtonRect = new Rect(
            facebookConnectRect.x + facebookConnectRect.width / 2 - facebookConnectButton.normal.background.width / 2,
            facebookConnectRect.y + facebookConnectRect.height / 2 - facebookConnectButton.normal.background.height / 2,
            facebookConnectButton.normal.background.width, facebookConnectButton.normal.background.height);

        // The logout button is horizontally centred on the sound toggle's left edge, 55 pixels
        // below it.
        facebookLogoutButtonRect = new Rect(sndFxRect.x - facebookLogoutButton.normal.background.width / 2,
            sndFxRect.y + 55, facebookLogoutButton.normal.background.width,
            facebookLogoutButton.normal.background.height);

        facebookImageRect = new Rect(0, 0, 50, 50);

        // Takes the connect box's position and height but spans the full width minus a 10-pixel
        // margin on each side.
        statsRect = facebookConnectRect;
        statsRect.width = Screen.width - 2 * whiteBoxRectX;

        // Unlike the GUI rects built here, this touch area starts at y = 0 and has the panel's
        // height.
        screenScroll.touchRect = new Rect(0, 0, Screen.width, orangeRectHeight);

        // Placed directly under the title, possibly scaled, and inset 20 pixels on each side.
        gameModeToolbarRect = new Rect(20, titleRect.y + titleRect.height, Screen.width - 40,
            gameModeStyle.onNormal.background.height);

        // The note bar spans the bottom at the height of noteImage. The icon variant shifts the
        // text 50 pixels right and puts a 42x44 icon near the bar's vertical middle.
        noteImageRect = new Rect(0, Screen.height - noteImage.height, Screen.width, noteImage.height);
        noteTextRect = new Rect(0, Screen.height - noteImage.height, Screen.width, noteImage.height);
        noteIconTextRect = new Rect(50, Screen.height - noteImage.height, Screen.width - 60, noteImage.height);
        noteIconRect = new Rect(18, Screen.height - noteImage.height / 2 - 14, 42, 44);

        // The openf and Game Center buttons share the top-left spot below the ad space.
        openfRect = new Rect(5, AD_SPACE, openfButton.normal.background.width,
            openfButton.normal.background.height);

        gameCenterRect = new Rect(5, AD_SPACE, gameCenterButton.normal.background.width,
            gameCenterButton.normal.background.height);

        // On an iPad1 screen 1024 wide, the background is scaled 1.35 times and MIN_THEMES becomes
        // 16; on other widths the saved scale is restored and MIN_THEMES becomes 12.
        if (AssetImport.IsIPad1)
        {
            if (Screen.width == 1024)
            {
                backgroundRenderer.gameObject.transform.localScale = new Vector3(backgroundScale.x*1.35f,
                    backgroundScale.y * 1.35f,
                    backgroundScale.z * 1.35f);
                MenuGUI.MIN_THEMES = 16;
            }
            else
            {
                backgroundRenderer.gameObject.transform.localScale = backgroundScale;
                MenuGUI.MIN_THEMES = 12;
            }
        }
    }

    /// <summary>
    /// Coroutine started from Start. It marks both info texts as waiting, clears startServices and
    /// waits one frame before starting the GRFlurry session. Afterwards gameCenterAvailable is
    /// false, which hides the recap screen's Game Center button on this instance.
    /// </summary>
    private IEnumerator StartServices()
    {
        friendInfoText = Strings.WAITING_FOR_SERVER;
        worldInfoText = Strings.WAITING_FOR_SERVER;
        startServices = false;
        yield return 0;
        GRFlurry.startSession(flurryApi);
        gameCenterAvailable = false;
    }

    public void OnApplicationPause(bool pause)
    {
    }

    void StartAppDelegate(string s)
    {
    }


    /// <summary>
    /// Destroys the scoreboard texture held by the in-game GUI, if one exists, and always clears
    /// the reference.
    /// </summary>
    void OnDisable()
    {
        if (gameUI.scoreBoardTexture)
            Destroy(gameUI.scoreBoardTexture);
        gameUI.scoreBoardTexture = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled frame time, measured between Update calls, which DrawHighscore uses for scroll
        // easing.
        realDeltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Unity may call this several times per frame, once per GUI event. GUI.Button returns true
    /// only on the event for the click, so each handler runs once per click; every handler spawns
    /// soundClickPrefab at the main camera.
    /// </summary>
    void OnGUI()
    {
        switch (state)
        {
            case MenuState.MENU_MAIN:
                GUI.DrawTexture(titleRect, titleImage);
                if (GUI.Button(button1Rect, StringTable.Get(Strings.PLAY), buttonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    LoadGame();
                }

                if (GUI.Button(optionsRect, optionsTexture, buttonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    state = MenuState.MENU_MAIN_OPTIONS;
                }

                // The main menu passes true, so the toolbar offers all three tabs.
                DrawHighscore(true);

                if (GUI.Button(button2Rect, "Exit", buttonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    // Application.Quit has no effect in the Unity editor.
                    Application.Quit();
                }
                break;

            case MenuState.MENU_INGAME:

                // During play, only a pause button is drawn, in the options slot.
                if (GUI.Button(optionsRect, pauseTexture, buttonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    PauseGame();
                }
                break;

            case MenuState.MENU_INGAME_PAUSE:

                GUI.Label(titleRect, StringTable.Get(Strings.TITLE_PAUSE), titleStyle);

                if (GUI.Button(buttonSub1Rect, StringTable.Get(Strings.RESUME), subButtonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    ResumeGame();
                }

                if (GUI.Button(buttonSub2Rect, StringTable.Get(Strings.MAIN_MENU), subButtonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    MainMenu();
                }

                if (GUI.Button(optionsRect, optionsTexture, buttonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    state = MenuState.MENU_INGAME_OPTIONS;
                }

                // Pause passes false, so the toolbar offers only the local and stats tabs.
                DrawHighscore(false);

                break;

            case MenuState.MENU_RECAP:
                // The default labels sit 20 and 52 pixels below the ad space. iPad1 is checked
                // before high-res, so it gets its own taller, lower positions.
                Rect recapRect = new Rect(0, 20 + AD_SPACE, Screen.width, 32);
                Rect recapScoreRect = new Rect(0, 52 + AD_SPACE, Screen.width, 32);

                if (AssetImport.IsIPad1)
                {
                    recapRect.height = 80;
                    recapScoreRect.height = 64;
                    recapScoreRect.y = 142 + AD_SPACE;
                    recapRect.y = 66 + AD_SPACE;
                }
                else if (AssetImport.IsHighRes)
                {
                    recapRect.height = 80;
                    recapScoreRect.height = 64;
                    recapScoreRect.y = 146 + AD_SPACE;
                    recapRect.y = 70 + AD_SPACE;
                }
                GUI.Label(recapRect, StringTable.Get(Strings.YOUR_SCORE), infoStyle);
                // yourScore is filled in by ShowRecap and keeps its previous value when no score
                // was found.
                GUI.Label(recapScoreRect, yourScore, scoreStyle);

                if (GUI.Button(buttonSub1Rect, StringTable.Get(Strings.PLAY_AGAIN), subButtonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    LoadGame();
                }

                if (GUI.Button(buttonSub2Rect, StringTable.Get(Strings.MAIN_MENU), subButtonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    MainMenu();
                }

                // Stays true unless StartServices has run on this instance.
                if (gameCenterAvailable)
                {
                    if (GUI.Button(gameCenterRect, string.Empty, gameCenterButton))
                    {
                        Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                        GRGameCenter.ShowLeaderboard();
                    }
                }
                DrawHighscore(false);
                break;
            // Both settings states draw the same screen; they differ only in the state that the
            // back button returns to.
            case MenuState.MENU_MAIN_OPTIONS:
            case MenuState.MENU_INGAME_OPTIONS:

                GUI.Label(titleRect, StringTable.Get(Strings.TITLE_SETTINGS), titleStyle);
                GUI.Label(sndFxLabelRect, StringTable.Get(Strings.SOUND_EFFECTS), settingTextStyle);

                // GUI.Toggle returns the possibly changed value on every pass, so action is taken
                // only when it differs from the stored setting.
                bool sndOn = SoundManager.SoundFX();
                bool sndOnTmp = GUI.Toggle(sndFxRect, sndOn, string.Empty, toggleStyle);

                if (sndOn != sndOnTmp)
                {
                    GRFlurry.logEvent(Prefs.FLURRY_SOUND_ADJUST);
                    SoundManager.SetSoundFX(sndOnTmp);
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                }

                sndFxLabelRect.y += 50;

                sndFxLabelRect.y -= 50;

                GUI.Label(legalTextRect, StringTable.Get(Strings.LEGAL_LINE), legalTextStyle);

                // The back button returns to pause when the settings screen was opened in-game,
                // and to the main menu otherwise.
                if (GUI.Button(optionsRect, backTexture, buttonStyle))
                {
                    Instantiate(soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
                    if (state == MenuState.MENU_INGAME_OPTIONS)
                        state = MenuState.MENU_INGAME_PAUSE;
                    else state = MenuState.MENU_MAIN;
                }
                break;
        }
    }

    /// <summary>
    /// Starts a round. Any existing alley is removed first, so Play Again rebuilds from scratch.
    /// Time.timeScale is reset because pause sets it to 0, and renderers are re-enabled because
    /// pause hides them. Swiping is turned off during play. PreNewGame is broadcast before NewGame,
    /// so listeners can prepare before the round begins.
    /// </summary>
    void LoadGame()
    {
        DestroyAlley();

        CreateAlley();

        Time.timeScale = 1f;

        gameUI.gameObject.SetActiveRecursively(true);
        gameUI.SetOrientation();
        Component[] components = bowlingAlley.GetComponentsInChildren(typeof (Renderer));

        foreach (Renderer objRenderer in components)
        {
            objRenderer.enabled = true;
        }

        screenScroll.enabled = false;
        RootGameObject.instance.gameObject.BroadcastMessage("PreNewGame");
        RootGameObject.instance.gameObject.BroadcastMessage("NewGame");
        state = MenuState.MENU_INGAME;

        GRFlurry.logEvent(Prefs.FLURRY_GAME_STARTED);
        // The theme index is appended to the event name, giving one event per theme.
        GRFlurry.logEvent(Prefs.FLURRY_THEME_PLAYED + themeIndex);
    }

    /// <summary>
    /// Freezes time-scaled updates with Time.timeScale 0 and hides every renderer under the alley
    /// so the menu shows over the background. Clearing BallCurveMouse's touchDown keeps a drag that
    /// was in progress from carrying over after resume. The root hierarchy then receives
    /// DoGamePauseBroadcast.
    /// </summary>
    void PauseGame()
    {
        Time.timeScale = 0f;
        Component[] components = bowlingAlley.GetComponentsInChildren(typeof (Renderer));

        foreach (Renderer objRenderer in components)
        {
            objRenderer.enabled = false;
        }
        screenScroll.enabled = true;
        gameUI.gameObject.SetActiveRecursively(false);
        BallCurveMouse.instance.touchDown = false;
        RootGameObject.instance.gameObject.BroadcastMessage("DoGamePauseBroadcast");

        state = MenuState.MENU_INGAME_PAUSE;
    }

    /// <summary>
    /// Undoes PauseGame without rebuilding the alley, and lays out the in-game GUI again with
    /// gameUI.SetOrientation.
    /// </summary>
    void ResumeGame()
    {
        Time.timeScale = 1f;
        Component[] components = bowlingAlley.GetComponentsInChildren(typeof (Renderer));

        foreach (Renderer objRenderer in components)
        {
            objRenderer.enabled = true;
        }

        screenScroll.enabled = false;
        gameUI.gameObject.SetActiveRecursively(true);
        gameUI.SetOrientation();
        state = MenuState.MENU_INGAME;
    }

    /// <summary>
    /// Used from pause and recap. It resets Time.timeScale, which may be 0 after a pause, before
    /// tearing down the alley and the in-game GUI images.
    /// </summary>
    void MainMenu()
    {
        Time.timeScale = 1f;
        DestroyAlley();
        gameUI.CleanImages();
        gameUI.gameObject.SetActiveRecursively(false);
        screenScroll.enabled = true;

        state = MenuState.MENU_MAIN;
    }

    /// <summary>
    /// Re-enables swiping for the bottom panel, then shows the recap screen.
    /// </summary>
    void GameOver()
    {
        screenScroll.enabled = true;

        ShowRecap();
    }

    void ShowRecap()
    {
        DestroyAlley();
        gameUI.gameObject.SetActiveRecursively(false);

        // The recap score is read from the PREF_GAME_TOTAL entry. If it is missing, yourScore is
        // left unchanged.
        GRScoreInt score = GRScoreInt.Get(Prefs.PREF_GAME_TOTAL);
        if (score != null)
        {
            yourScore = score.score + string.Empty;
        }
        score = null;
        state = MenuState.MENU_RECAP;
    }

    /// <summary>
    /// Moves the main camera to cameraGroupStart, then instantiates at the origin the Resources
    /// prefab named by the current theme's themeName entry.
    /// </summary>
    void CreateAlley()
    {
        Camera.main.transform.position = cameraGroupStart.position;

        bowlingAlley =
            (GameObject)
                Instantiate(Resources.Load(ThemeManager.instance.themeName[themeIndex]), Vector3.zero,
                    Quaternion.identity);
        bowlingAlley.transform.parent = this.gameObject.transform.parent; //in order to get the alley scalled
    }

    /// <summary>
    /// Unity's null check also skips an alley that has already been destroyed. Message positions
    /// are reset and CleanUpAlley is broadcast before Destroy, so listeners still see the alley
    /// while they clean up. Destroy takes effect at the end of the frame.
    /// </summary>
    void DestroyAlley()
    {
        if (bowlingAlley)
        {
            MessageManager.instance.ResetMessagePositions();
            RootGameObject.instance.gameObject.BroadcastMessage("CleanUpAlley");
            Destroy(bowlingAlley.gameObject);
        }
    }

    /// <summary>
    /// Draws the bottom panel for the selected tab, then the tab toolbar, then the note bar. isMain
    /// chooses the three-tab or the two-tab toolbar.
    /// </summary>
    void DrawHighscore(bool isMain)
    {
        GUI.Box(orangeRect, string.Empty, orangeBoxStyle);
        int gamesCounterBoxWidthSpace = 5;
        if (scoreToolbarInt == TAB_LOCAL)
        {
            // Local score boxes are laid out right to left, starting 10 pixels from the right
            // edge. A positive offset slides the row right and reveals the boxes beyond the left
            // edge.
            whiteBoxRect.x = Screen.width - whiteBoxRect.width - 10;
            // Furthest allowed offset. For example, a TOP_COUNT of 10 with 58-pixel boxes on a
            // screen 640 wide gives 11·60 − 640 = 20.
            float scrollMaxDX = (LocalLeaderboard.TOP_COUNT + 1)*(whiteBoxRect.width + 2) - Screen.width;
            whiteBoxRect.x += localOffsetX;

            // On iPad1 the offset is never changed here.
            if (!AssetImport.IsIPad1)
            {
                localOffsetX += screenScroll.horizInput;

                // -1 marks an offset within range. Past either end, the swipe input is zeroed and
                // the target becomes that end. The Approximately check stops an offset near 0
                // being pulled to a negative maximum when all the boxes already fit on screen.
                float fTarget = -1;
                if (localOffsetX < 0)
                {
                    screenScroll.horizInput = 0;
                    fTarget = 0;
                }
                else if (localOffsetX > scrollMaxDX && !Mathf.Approximately(localOffsetX, 0))
                {
                    screenScroll.horizInput = 0;
                    fTarget = scrollMaxDX;
                }

                // The offset eases back only after the finger lifts. Mathf.Lerp clamps t to 1, and
                // at 60 frames per second t ≈ 0.17, so each frame closes about a sixth of the gap.
                if (fTarget != -1 && !screenScroll.touchDown)
                {
                    localOffsetX = Mathf.Lerp(localOffsetX, fTarget, realDeltaTime*10);
                }
            }
            for (int i = 0; i < LocalLeaderboard.TOP_COUNT; i++)
            {
                // Scores and strike counts come from the classic or the arcade local leaderboard,
                // depending on GameModeManager.gameMode.
                int tScore = GameModeManager.gameMode == GameModeManager.CLASSIC ? LocalLeaderboard.instance.GetScoreAt(i) : LocalArcadeLeaderboard.instance.GetScoreAt(i);
                int tStrike = GameModeManager.gameMode == GameModeManager.CLASSIC ? LocalLeaderboard.instance.GetStrikesAt(i) : LocalArcadeLeaderboard.instance.GetStrikesAt(i);

                string tLabel = StringTable.Get(Strings.STAT_STRIKES)+"\n"+tStrike+"\n\n"+StringTable.Get(Strings.LOCAL_SCORE)+"\n\n";
                GUI.Box(whiteBoxRect, tLabel, localWhiteBoxStyle);
                GUI.Label(whiteBoxRect, string.Empty + tScore, localTopScoreStyle);
                // A medal is drawn only for ranks that have a medal texture and a positive score.
                // It sits at the box's lower-right corner, overhanging by 3 pixels.
                if (i < localMedals.Length && tScore >0)
                {
                    int medalWidth = localMedals[i].width;
                    int medalHeight = localMedals[i].height;
                    Rect medalRect = new Rect(whiteBoxRect.x + whiteBoxRect.width - medalWidth+3, whiteBoxRect.y+whiteBoxRect.height - medalHeight + 3, medalWidth, medalHeight);
                    GUI.DrawTexture(medalRect, localMedals[i]);
                }
                // Moves left by the box width plus a 5-pixel gap for the next rank.
                whiteBoxRect.x -= whiteBoxRect.width + gamesCounterBoxWidthSpace;
            }
        }
        else if (scoreToolbarInt == TAB_STATS)
        {
            GUI.Box(statsRect, string.Empty, whiteBoxStyle);

            // The stat keys come from the classic or the arcade set, depending on the mode.
            string gp = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_GAMES_PLAYED : GameStats.STAT_ARCADE_GAMES_PLAYED;
            string ts = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_TOTAL_SCORE : GameStats.STAT_ARCADE_TOTAL_SCORE;
            string p = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_PERFECT : GameStats.STAT_ARCADE_PERFECT;
            string s = GameModeManager.gameMode == GameModeManager.CLASSIC ? GameStats.STAT_STRIKE : GameStats.STAT_ARCADE_STRIKE;


            String statsNames = StringTable.Get(Strings.STAT_GAMES_PLAYED) + "\n" +
                                StringTable.Get(Strings.STAT_PERFECT) + "\n" +
                                StringTable.Get(Strings.STAT_STRIKES) + "\n" +
                                StringTable.Get(Strings.STAT_AVG_SCORE);

            // statStyle is shared, so its alignment is set just before each label. Names are drawn
            // left-aligned and values right-aligned in the same rect, and the two texts must list
            // their lines in the same order.
            statStyle.alignment = TextAnchor.MiddleLeft;
            GUI.Label(statsRect, statsNames, statStyle);

            int gamesPlayed = GameStats.GetStat(gp);
            int averageScore = 0;
            // Integer average: a total of 1234 over 7 games gives 176. With no games played it
            // stays 0 and no division is done.
            if (gamesPlayed > 0)
            {
                averageScore = GameStats.GetStat(ts)/gamesPlayed;
            }


            string stats = gamesPlayed
                           + "\n" + GameStats.GetStat(p)
                           + "\n" + GameStats.GetStat(s)
                           + "\n" + averageScore;


            statStyle.alignment = TextAnchor.MiddleRight;
            GUI.Label(statsRect, stats, statStyle);

            GUI.Label(statsRect, StringTable.Get(Strings.STAT_DESCRIPTION), statDescStyle);
        } 
        else if (scoreToolbarInt == TAB_THEMES) {
			if (showConfirmThemeBuy) {
				
				// The prompt covers the panel, inset 5 pixels on the left and 10 at the top, and
				// is shortened by the note bar's height.
				Rect confirmRect = new Rect (orangeRect.x + 5, orangeRect.y + 10, (orangeRect.width - 8), (orangeRect.height - noteImage.height));
				GUI.Box (confirmRect, StringTable.Get (Strings.THEME_UNLOCK_CONFIRM), popupBoxStyle);
				
				int bw = 88;
				int bh = 76;
				// The 88x76 yes and no buttons sit on either side of the screen centre, 20 pixels
				// apart.
				Rect yesRect = new Rect (Screen.width / 2 - 10 - bw, confirmRect.y + 20, bw, bh);
				Rect noRect = new Rect (Screen.width / 2 + 10, confirmRect.y + 20, bw, bh);
				
				// Confirming buys the theme, selects and stores it as current, logs it, restyles
				// the menu and rebuilds the note text, since the coin count has changed.
				if (GUI.Button (yesRect, StringTable.Get (Strings.YES), yesNoStyle)) {
					Instantiate (soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
					showConfirmThemeBuy = false;
					ThemeManager.instance.BuyTheme (themeToBuy);
					themeIndex = themeToBuy;
					ThemeManager.instance.SetThemeIndex (themeIndex);
					GRFlurry.logEvent (Prefs.FLURRY_THEME_UNLOCKED + themeIndex);
					SetTheme();
					SetNoteText(TAB_THEMES);
				}
				if (GUI.Button (noRect, StringTable.Get (Strings.NO), yesNoStyle)) {
					showConfirmThemeBuy = false;
					Instantiate (soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
				}
			} else {

                // Thumbnails scroll everywhere except on a landscape iPad1, where the offset eases
                // back to 0.
                if (!AssetImport.IsIPad1 || (AssetImport.IsIPad1 && !AssetImport.IsLandscape))
                {
                    // Assumes at least one preview image, because previewImages[0] sets the step.
                    // For example, 12 previews 100 pixels wide on a screen 640 wide give 12·105 −
                    // 640 + 4 = 624.
                    float scrollMaxDX = ((ThemeManager.instance.previewImages.Length)*
                                         (ThemeManager.instance.previewImages[0].width + 5) -
                                         Screen.width + 4);

                    themeOffsetX += screenScroll.horizInput;

                    float fTarget = -1;
                    if (themeOffsetX < 0)
                    {
                        screenScroll.horizInput = 0;
                        fTarget = 0;
                    }
                    else if (themeOffsetX > scrollMaxDX && !Mathf.Approximately(themeOffsetX, 0))
                    {
                        screenScroll.horizInput = 0;
                        fTarget = scrollMaxDX;
                    }


                    if (fTarget != -1 && !screenScroll.touchDown)
                    {
                        // Same edge easing as the local tab, but five times faster.
                        themeOffsetX = Mathf.Lerp(themeOffsetX, fTarget, realDeltaTime*50);
                    }
                }
                else
                {
                    themeOffsetX = Mathf.Lerp(themeOffsetX, 0, realDeltaTime*50);
                }




				for (int i = 0, themeCount = ThemeManager.instance.previewImages.Length; i < themeCount; ++i) {
					if (i < ThemeManager.instance.previewImages.Length) 
                    {
						// Thumbnails run right to left: x = Screen.width − (i+1)·(width+5) +
						// offset. On a screen 640 wide with 100-pixel previews, the first is at
						// 535 and the second at 430.
						Rect themeRect = new Rect (Screen.width - ThemeManager.instance.previewImages [i].width * (i + 1) - 5 * (i + 1) + themeOffsetX, whiteBoxRect.y, ThemeManager.instance.previewImages [i].width, ThemeManager.instance.previewImages [i].height);
						GUI.DrawTexture (themeRect, ThemeManager.instance.previewImages [i]);


						bool isLocked = ThemeManager.instance.IsThemeLocked (i);
                        int coins = ThemeManager.instance.themeCoinUnlockFree[i];
                        // A theme counts as affordable when the coin count is at least its entry
                        // in themeCoinUnlockFree.
                        bool canAfford = ThemeManager.instance.GetCoinCount() >= coins;

						// A locked theme gets a lock overlay at its bottom-left with the coin
						// cost. If unaffordable, the white lock is drawn and the normal lock is
						// layered on top at 55% alpha. GUI.color is global, so alpha is set back
						// to 1 before later drawing.
						if (isLocked) {
							Rect lockedRect = new Rect (themeRect.x,
							                           themeRect.y + themeRect.height - themeLockImgUsed.height,
							                           themeLockImgUsed.width, themeLockImgUsed.height);
                            if (canAfford)
                            {
                                GUI.DrawTexture(lockedRect, themeLockImgUsed);
                                GUI.Label(lockedRect, coins + string.Empty, coinText);
							} else {
                                
                                GUI.DrawTexture(lockedRect, themeLockWhiteImgUsed);

                                Color backgroundColor = GUI.color;
                                backgroundColor.a = 0.55f;
								GUI.color = backgroundColor;
								GUI.DrawTexture (lockedRect, themeLockImgUsed);
                                GUI.Label(lockedRect, coins + string.Empty, coinText);
								backgroundColor.a = 1f;
								GUI.color = backgroundColor;
							}
						}

						// A transparent button covers each thumbnail. Locked and affordable opens
						// the prompt; locked and unaffordable does nothing and plays no sound;
						// unlocked applies the theme at once.
						if (GUI.Button (themeRect, string.Empty, themeStyle)) {
							if (isLocked) {
                                if (canAfford)
                                {
                                    Instantiate(soundClickPrefab, Camera.main.transform.position,
										Camera.main.transform.rotation);
									themeToBuy = i;
									showConfirmThemeBuy = true;
								}
							} else {
								Instantiate (soundClickPrefab, Camera.main.transform.position,
								            Camera.main.transform.rotation);
								themeIndex = i;
								ThemeManager.instance.SetThemeIndex (themeIndex);
								SetTheme ();
							}
						}
					} else {
						Rect themeRect = new Rect (Screen.width - emptyTheme.width * (i + 1) - 5 * (i + 1) + themeOffsetX, whiteBoxRect.y, emptyTheme.width, emptyTheme.height);
						GUI.DrawTexture (themeRect, emptyTheme);
					}
				}
			}
		}

		// The index is saved to detect a tab change. It is read before the clamp below, so when
		// the clamp moves the index from themes to stats, that frame counts as a change and runs
		// the handler.
		int oldScoreTB = scoreToolbarInt;
		if (isMain) {
			scoreToolbarInt = GUI.Toolbar (friendToolbarRect, scoreToolbarInt, scoreToolbarMainStrings, friendTabStyle);
		} else {
			if (scoreToolbarInt >= scoreToolbarStrings.Length) {
				scoreToolbarInt = scoreToolbarStrings.Length - 1;
			}
			scoreToolbarInt = GUI.Toolbar (friendToolbarRect, scoreToolbarInt, scoreToolbarStrings, friendTabStyle);
        }
		// On a tab change: the stats tab turns off swiping, the other two turn it on, and every
		// branch rebuilds the note text.
		if (oldScoreTB != scoreToolbarInt) {
			Instantiate (soundClickPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
			if (scoreToolbarInt == TAB_STATS) {
				screenScroll.enabled = false;
				GRFlurry.logEvent (Prefs.FLURRY_STATS_PAGE);
                SetNoteText(scoreToolbarInt);
            } else if (scoreToolbarInt == TAB_LOCAL) {
				screenScroll.enabled = true;
				GRFlurry.logEvent (Prefs.FLURRY_LOCAL_SCORES);
                SetNoteText(scoreToolbarInt);
            } else if (scoreToolbarInt == TAB_THEMES) {
				screenScroll.enabled = true;
                SetNoteText(scoreToolbarInt);
            }
        }
		// The note bar is drawn last, so it sits above the panel.
		DrawNote();
    }

    /// <summary>
    /// Themes tab: when the coin count is exactly 1 the singular text is used, otherwise the
    /// general one; coinReplaceStr is replaced by the coin count. Every other tab shows the default
    /// note. Both paths turn the icon layout off.
    /// </summary>
    private void SetNoteText(int tab)
    {
        if (tab == TAB_THEMES)
        {
			noteUseIcon = false;
            if (ThemeManager.instance.GetCoinCount() == 1)
            {
				noteText = StringTable.Get(Strings.THEME_UNLOCK_INFO_1, coinReplaceStr, ThemeManager.instance.GetCoinCountStr());
			}
            else
            {
				noteText = StringTable.Get(Strings.THEME_UNLOCK_INFO, coinReplaceStr, ThemeManager.instance.GetCoinCountStr());
			}
        }
        else
        {
            noteUseIcon = false;
            noteText = StringTable.Get(Strings.NOTE_DEFAULT);
        }
    }

    /// <summary>
    /// Coroutine that downloads the note icon, but only when a URL is set and no icon has been
    /// loaded yet. Yielding the WWW object waits until the download finishes.
    /// </summary>
    private IEnumerator DownloadNoteIcon()
    {
        if (noteIconUrl != string.Empty && noteIcon == null)
        {
            WWW wwwImage = new WWW(noteIconUrl);
            yield return wwwImage;
            noteIcon = wwwImage.texture;
        }
    }

    /// <summary>
    /// The icon, once downloaded, is drawn at the left with the text moved right; without it the
    /// text spans the bar. When noteHref is set, an invisible button over the note opens that link.
    /// </summary>
    private void DrawNote()
    {
        GUI.DrawTexture(noteImageRect, noteImage);
        if (noteUseIcon && noteIconUrl != string.Empty)
        {
            if (noteIcon != null)
                GUI.DrawTexture(noteIconRect, noteIcon);
            GUI.Label(noteIconTextRect, noteText, noteStyle);
        }
        else
        {
            GUI.Label(noteTextRect, noteText, noteStyle);
        }
        if (noteHref != string.Empty && GUI.Button(noteTextRect, string.Empty, noteStyle))
        {
            Application.OpenURL(noteHref);
        }
    }

    /// <summary>
    /// Draws a single player box. Nothing is drawn when logged in with no friend. When logged out
    /// the box reads as the local player, with the best score from localLeaderboard, or 0 if there
    /// is none.
    /// </summary>
    void DrawPlayerHighscore(Rect playerRect, BowlingFriend friend, bool loggedIn)
    {
        if (friend != null || !loggedIn)
        {
            GUI.Box(playerRect, string.Empty, whiteBoxStyle);

            // These shared styles are set to top-centre for the name, then switched to lower-right
            // for the score and the count.
            friendBoxScoreStyle.alignment = TextAnchor.UpperCenter;
            friendNameScoreStyle.alignment = TextAnchor.UpperCenter;
            GUI.Label(playerRect, (loggedIn ? friend.friendName : StringTable.Get(Strings.YOU)), friendNameScoreStyle);
            friendBoxScoreStyle.alignment = TextAnchor.LowerRight;
            friendNameScoreStyle.alignment = TextAnchor.LowerRight;
            playerRect.y -= 2;

            int score = 0;
            int scoreC = 0;

            if (loggedIn)
            {
                score = friend.friendScore;
                scoreC = friend.friendScoreCount;
            }
            else
            {
                GRScoreInt scoreObj = localLeaderboard.GetScore();
                if (scoreObj != null)
                {
                    score = scoreObj.score;
                    scoreC = scoreObj.counter;
                }
            }

            // The score is drawn 12 pixels above the count line in total, and playerRect is
            // restored afterwards. The repeat count appears only when it is above 1.
            playerRect.y -= 10;
            GUI.Label(playerRect, string.Empty + score, friendBoxScoreStyle);
            playerRect.y += 10;
            playerRect.y += 2;

            if (scoreC > 1)
            {
                GUI.Label(playerRect, "x" + scoreC, friendNameScoreStyle);
            }
            // The 50x50 picture sits 4 pixels in and 25 pixels down. The friend's downloaded image
            // is used only when logged in and it is available; otherwise facebookDefaultImage is
            // shown.
            facebookImageRect.x = playerRect.x + 4;
            facebookImageRect.y = playerRect.y + 25;

            if (friend == null)
            {
                tempImage = null;
            }
            else
            {
                tempImage = BowlingFriendManager.instance.GetImageForUrl(friend.friendImageUrl);
            }

            GUI.DrawTexture(facebookImageRect, (loggedIn && tempImage != null) ? tempImage : facebookDefaultImage);
        }
    }

    /// <summary>
    /// Applies the current theme. The background texture is loaded by name from Resources into the
    /// shared material, so every renderer using that material changes. The theme font colour is
    /// then copied into the shared GUI styles.
    /// </summary>
    void SetTheme()
    {
        backgroundRenderer.sharedMaterial.mainTexture =
            (Texture2D) Resources.Load(ThemeManager.instance.backgroundImages[themeIndex]);


        infoStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
        buttonStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
        settingTextStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
        titleStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
        subButtonStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];

        moreGamesStyle.normal.background = ThemeManager.instance.themeMoreGameTexture[themeIndex];


        legalTextStyle.normal.textColor = ThemeManager.instance.themeFontColor[themeIndex];
        // Black themes get the black toggle and icons; every other theme colour gets the white
        // ones.
        if (ThemeManager.instance.themeColor[themeIndex] == ThemeManager.ThemeColor.BLACK)
        {
            toggleStyle.onNormal.background = AssetImport.TheImages.toggleCheckedBlack;
            toggleStyle.normal.background = AssetImport.TheImages.toggleEmptyBlack;
            optionsTexture = AssetImport.TheImages.optionsBlack;
            backTexture = AssetImport.TheImages.backBlack;
            pauseTexture = AssetImport.TheImages.pauseBlack;
        }
        else
        {
            toggleStyle.onNormal.background = AssetImport.TheImages.toggleCheckedWhite;
            toggleStyle.normal.background = AssetImport.TheImages.toggleEmptyWhite;
            optionsTexture = AssetImport.TheImages.optionsWhite;
            backTexture = AssetImport.TheImages.backWhite;
            pauseTexture = AssetImport.TheImages.pauseWhite;
        }
    }

    /// <summary>
    /// Screens that OnGUI can draw. The two options states draw the same page and differ only in
    /// where the back button returns.
    /// </summary>
    enum MenuState
    {
        MENU_MAIN,
        MENU_INGAME,
        MENU_INGAME_PAUSE,
        MENU_RECAP,
        MENU_MAIN_OPTIONS,
        MENU_INGAME_OPTIONS
    }
}
