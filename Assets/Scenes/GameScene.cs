/*
 * Builds the game's scene through Host.LoadScene. Build registers every prefab and art asset
 * before making any object, because the GUI, message and sound fields below are filled by name
 * through Resources.Load. It then wires the objects to each other. The menu receives the in-game
 * GUI, the camera's start marker, the bottom message anchor, the background renderer, the screen
 * scroller and the leaderboard. The theme manager receives arrays that run parallel to THEMES.
 */
using UnityEngine;

// The game's scene, as the editor held it: the camera, the menu, the in-game GUI, the messages and the
// managers, all under one root so that broadcasts reach them. Prefabs and art are registered first.
public class GameScene
{
    /// <summary>
    /// This order is shared: Alley builds one alley per entry, and every ThemeManager array in
    /// Build, the background asset names included, is indexed in this order. A new theme needs an
    /// entry in each of them.
    /// </summary>
    public static string[] THEMES = { "Paper", "Chalkboard" };

    public static void Load()
    {
        // Because Build runs inside LoadScene, none of its behaviours gets Awake or OnEnable until
        // every field below has been set.
        Host.LoadScene(Build);
    }

    static void Build()
    {
        Prefabs.Register();

        GameObject root = Prefabs.Make("Root", null, Vector3.zero);
        root.AddComponent<RootGameObject>();

        // The main camera looks down the lane (along -x) from behind the ball.
        Vector3 cameraStart = new Vector3(4.2f, 1.3f, 0);
        GameObject cameraObj = Prefabs.Make("Main Camera", root.transform, cameraStart);
        cameraObj.tag = "MainCamera";
        // Yaw -90 turns the camera's forward from +z to -x, down the lane, and pitch 15 tilts it
        // down toward the floor.
        cameraObj.transform.rotation = Quaternion.Euler(15, -90, 0);
        cameraObj.AddComponent<Camera>();
        cameraObj.AddComponent<BallFollowCamera>();
        Prefabs.Box(cameraObj, new Vector3(0.2f, 0.2f, 0.2f), false);
        cameraObj.AddComponent<Rigidbody>().isKinematic = true;
        // An empty marker left at the camera's starting position, handed to the menu as
        // cameraGroupStart.
        Transform cameraGroupStart = Prefabs.Make("Camera Group Start", root.transform, cameraStart).transform;

        // Made before the menu, which takes its bottom anchor.
        MessageManager messages = Messages(root, cameraObj.transform);

        GameObject inGame = Prefabs.Make("InGameGUI", root.transform, Vector3.zero);
        InGameGUI gameUI = inGame.AddComponent<InGameGUI>();
        gameUI.sndNewRoundPrefab = (GameObject)Resources.Load("Sound New Round");
        // Deactivated before LoadScene refreshes the root, so the in-game GUI gets no Awake or
        // OnEnable at load.
        inGame.active = false;

        // At x = -40, well beyond the pit at -19, in front of a camera that looks along -x.
        GameObject background = Prefabs.Make("Background", root.transform, new Vector3(-40, 0, 0));
        Renderer backgroundRenderer = Prefabs.Show(background);

        GameObject menuObj = Prefabs.Make("Menu", root.transform, Vector3.zero);
        ScreenScroll screenScroll = menuObj.AddComponent<ScreenScroll>();
        MenuGUI menu = menuObj.AddComponent<MenuGUI>();
        menu.gameUI = gameUI;
        menu.soundClickPrefab = (GameObject)Resources.Load("Sound Click");
        menu.cameraGroupStart = cameraGroupStart;
        menu.messageBottom = messages.messageBottom;
        menu.backgroundRenderer = backgroundRenderer;
        menu.screenScroll = screenScroll;
        menu.facebookConnectButton.normal.background = Prefabs.Art("facebook connect", 100, 30);
        menu.facebookLogoutButton.normal.background = Prefabs.Art("facebook logout", 100, 30);
        menu.facebookDefaultImage = Prefabs.Art("facebook default", 50, 50);
        menu.gameModeStyle.onNormal.background = Prefabs.Art("game mode tab", 140, 30);
        menu.localMedals = new Texture2D[] { Prefabs.Art("medal gold", 20, 20), Prefabs.Art("medal silver", 20, 20), Prefabs.Art("medal bronze", 20, 20) };
        menu.themeLockImg = Prefabs.Art("theme lock", 40, 20);
        menu.themeLockWhiteImg = Prefabs.Art("theme lock white", 40, 20);
        menu.themeLockImgLarge = Prefabs.Art("theme lock large", 60, 30);
        menu.themeLockWhiteImgLarge = Prefabs.Art("theme lock white large", 60, 30);
        menu.emptyTheme = Prefabs.Art("empty theme", 170, 60);

        ThemeManager themes = Prefabs.Make("ThemeManager", root.transform, Vector3.zero).AddComponent<ThemeManager>();
        themes.themeName = THEMES;
        themes.backgroundImages = new string[] { "Background Paper", "Background Chalkboard" };
        themes.themeColor = new ThemeManager.ThemeColor[] { ThemeManager.ThemeColor.BLACK, ThemeManager.ThemeColor.WHITE };
        themes.previewImages = new Texture2D[] { Prefabs.Art("preview Paper", 170, 60), Prefabs.Art("preview Chalkboard", 170, 60) };
        themes.themeFontColor = new Color[] { Color.black, Color.white };
        themes.themeMoreGameTexture = new Texture2D[] { Prefabs.Art("more games Paper", 100, 30), Prefabs.Art("more games Chalkboard", 100, 30) };
        themes.themeCoinUnlock = new int[] { 0, 2 };
        themes.themeCoinUnlockFree = new int[] { 0, 2 };

        Prefabs.Make("GameModeManager", root.transform, Vector3.zero).AddComponent<GameModeManager>();
        Prefabs.Make("SoundManager", root.transform, Vector3.zero).AddComponent<SoundManager>();
        Prefabs.Make("AdController", root.transform, Vector3.zero).AddComponent<AdController>();
        Prefabs.Make("LocalLeaderboard", root.transform, Vector3.zero).AddComponent<LocalLeaderboard>();
        GRLeaderboard local = Prefabs.Make("GRLeaderboard", root.transform, Vector3.zero).AddComponent<GRLeaderboard>();
        local.leaderBoardName = Prefs.LOCAL_LEADERBOARD;
        // The menu's localLeaderboard is this GRLeaderboard, not the LocalLeaderboard component
        // made just above.
        menu.localLeaderboard = local;
    }

    // The nine messages in IMAGE_* order, in front of the camera: they slide from the top into view.
    static MessageManager Messages(GameObject root, Transform cameraTransform)
    {
        MessageManager manager = Prefabs.Make("MessageManager", root.transform, Vector3.zero).AddComponent<MessageManager>();
        // TransformPoint turns camera-local offsets into world points, and Make places the anchors
        // there after parenting. The anchors therefore sit 2 m in front of the camera, 3 m and 0.3
        // m up in its own frame.
        manager.messageTop = Prefabs.Make("Message Top", cameraTransform, cameraTransform.TransformPoint(new Vector3(0, 3, 2))).transform;
        manager.messageBottom = Prefabs.Make("Message Bottom", cameraTransform, cameraTransform.TransformPoint(new Vector3(0, 0.3f, 2))).transform;
        manager.sndWinPrefab = (GameObject)Resources.Load("Sound Win");
        manager.sndLosePrefab = (GameObject)Resources.Load("Sound Lose");

        string[] names = { "Strike", "Double", "Turkey", "Perfect", "Six Pack", "Spare", "Gutterball", "Bagger", "Blank" };
        // A single material for all nine messages, assigned over the per-object material that Show
        // creates.
        Material material = new Material { name = "Message" };
        manager.messages = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            manager.messages[i] = Prefabs.Make("Message " + names[i], cameraTransform, manager.messageTop.position);
            Prefabs.Show(manager.messages[i]).material = material;
        }

        // Indexed by IMAGE_BAGGER, so this child lands under the right message only while names
        // keeps the IMAGE_* order.
        GameObject baggerObj = Prefabs.Make("Bagger Number", manager.messages[MessageManager.IMAGE_BAGGER].transform, manager.messageTop.position);
        Camera baggerCamera = baggerObj.AddComponent<Camera>();
        baggerCamera.orthographic = true;
        manager.bagger = baggerObj.AddComponent<BaggerNumber>();
        manager.bagger.cam = baggerCamera;
        return manager;
    }
}
