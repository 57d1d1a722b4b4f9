/*
 * Builds the pin, its scribble, the ball hole and one alley object per name in GameScene.THEMES,
 * and registers each with Host so that Resources.Load can find it by name. Register makes the pin
 * and the ball hole before any alley, because Build loads both by name while wiring PinManager and
 * BallHoleTrigger. Pin registers its scribble itself before returning. Every alley part is placed
 * through Prefabs.Make under the alley root, and each trigger zone is a box spanned by two
 * corners.
 */
using UnityEngine;

// The bowling alley prefab of a theme, and the pin, scribble and ball hole prefabs it uses. Metres:
// the ball rests at x = 1.8 and rolls along -x down the lane (|z| < 0.53) to the pins, 18 m away;
// the gutters lie beside the lane and the pit behind the pins.
public class Alley
{
    public static void Register()
    {
        Host.RegisterAsset(Pin());
        Host.RegisterAsset(Prefab("Ball Hole").AddComponent<BallHole>().gameObject);
        foreach (string theme in GameScene.THEMES)
            Host.RegisterAsset(Build(theme));
    }

    static GameObject Prefab(string name)
    {
        GameObject obj = new GameObject(name);
        Prefabs.Show(obj);
        return obj;
    }

    /// <summary>
    /// Make sets the position after parenting, so x, y and z are world coordinates. The alley root
    /// stays at the origin, so they equal offsets inside the alley.
    /// </summary>
    static GameObject Part(string name, Transform alley, float x, float y, float z)
    {
        return Prefabs.Make(name, alley, new Vector3(x, y, z));
    }

    static GameObject Trigger(string name, Transform alley, Vector3 from, Vector3 to)
    {
        // The box is centred between the two corners and sized by their absolute differences, so
        // corner order does not matter. The Roll Trigger's corners (0.1, 0, -0.6) and (0.5, 1,
        // 0.6) give centre (0.3, 0.5, 0) and size (0.4, 1, 1.2).
        GameObject obj = Part(name, alley, (from.x + to.x) / 2, (from.y + to.y) / 2, (from.z + to.z) / 2);
        Prefabs.Box(obj, new Vector3(Mathf.Abs(to.x - from.x), Mathf.Abs(to.y - from.y), Mathf.Abs(to.z - from.z)), true);
        return obj;
    }

    static GameObject Pin()
    {
        GameObject scribble = Prefab("Pin Scribble");
        Prefabs.Audio(scribble, "scribble", 0.3f);
        scribble.AddComponent<PinScribble>();
        scribble.AddComponent<SoundFXPrefab>();
        Host.RegisterAsset(scribble);

        GameObject pinObj = Prefab("Pin");
        pinObj.layer = 9;
        Prefabs.Box(pinObj, new Vector3(0.12f, 0.38f, 0.12f), false);
        Rigidbody body = pinObj.AddComponent<Rigidbody>();
        body.mass = 1.5f;
        body.drag = 3;
        Prefabs.Audio(pinObj, "pin", 0.3f);
        pinObj.AddComponent<Pin>().scribbleMeOut = scribble;
        return pinObj;
    }

    static GameObject Build(string theme)
    {
        GameObject alleyObj = new GameObject(theme);
        Transform alley = alleyObj.transform;

        ThemeSetup setup = Part("ThemeSetup", alley, 0, 0, 0).AddComponent<ThemeSetup>();
        setup.messageMaterial = new Material();
        setup.messageMaterial.name = "Message " + theme;
        setup.iphoneScoreTile = Prefabs.Art("score tile " + theme, 60, 70);
        setup.iphoneScoreTileEnd = Prefabs.Art("score tile end " + theme, 64, 70);
        setup.iphoneFontTexture = Prefabs.Art("font " + theme, 128, 128);
        setup.messageTexture = Prefabs.Art("messages " + theme, 256, 256);

        Part("ScoreManager", alley, 0, 0, 0).AddComponent<ScoreManagerClassic>();

        PinManager pins = Part("PinManager", alley, 0, 0, 0).AddComponent<PinManager>();
        pins.pinPrefab = (GameObject)Resources.Load("Pin");
        pins.pinDisplay = new GameObject[10];
        // Each pair is a row number and a sideways offset in pin spacings, starting with the head
        // pin; an entry's index is the pin's index.
        float[,] triangle = { { 0, 0 }, { 1, -0.5f }, { 1, 0.5f }, { 2, -1 }, { 2, 0 }, { 2, 1 }, { 3, -1.5f }, { 3, -0.5f }, { 3, 0.5f }, { 3, 1.5f } };
        for (int i = 0; i < 10; i++)
        {
            pins.pinDisplay[i] = Part("Pin Display " + (i + 1), pins.transform, 0, 0, 0);
            // Rows lie 0.264 m apart along -x and spacings are 0.305 m across. The head pin stands
            // at x = -16, z = 0, and pin 10, entry {3, 1.5}, at x = -16.792, z = 0.4575, short of
            // the pit at -17.2. y = 0.19 is half the pin's 0.38 m collider, which stands it on the
            // floor.
            GameObject marker = Part("Pin " + (i + 1), alley, -16 - 0.264f * triangle[i, 0], 0.19f, 0.305f * triangle[i, 1]);
            marker.AddComponent<LoadPinPrefab>().pinID = i;
        }

        GameObject ballObj = Part("Ball", alley, 1.8f, 0.11f, 0);
        ballObj.layer = 8;
        // The 0.22 m box centred at y = 0.11 rests on the floor; the pick-up position below sits
        // 0.08 m higher.
        Prefabs.Box(ballObj, new Vector3(0.22f, 0.22f, 0.22f), false);
        Rigidbody ballBody = ballObj.AddComponent<Rigidbody>();
        ballBody.mass = 20;
        ballBody.drag = 0.1f;
        Prefabs.Audio(ballObj, "roll", 2);
        Ball ball = ballObj.AddComponent<Ball>();
        ball.ballRenderer = Prefabs.Show(ballObj);
        ball.ballOutlineRenderer = Prefabs.Show(Part("Ball Outline", ball.transform, 1.8f, 0.11f, 0));
        ball.pickUpPosition = Part("Pick Up Position", alley, 1.8f, 0.19f, 0).transform;
        ball.borderBack = Part("Border Back", alley, 1.8f, 0.11f, 0).transform;
        // The side borders lie 1 m down the lane from the ball's start, at z = ±0.5, just inside
        // the lane's 0.53 m half-width.
        ball.borderRight = Part("Border Right", alley, 0.8f, 0.11f, 0.5f).transform;
        ball.borderLeft = Part("Border Left", alley, 0.8f, 0.11f, -0.5f).transform;

        GameObject shadow = Part("Shadow", alley, 1.8f, 0.01f, 0);
        shadow.AddComponent<Shadow>();
        MatchPosition match = shadow.AddComponent<MatchPosition>();
        match.targetTransform = ball.transform;
        match.lockY = true;
        ball.shadowRenderer = Prefabs.Show(shadow);

        Part("Ball Control", alley, 0, 0, 0).AddComponent<BallControlMouse>();

        GameObject laneObj = Part("Lane", alley, -8, 0, 0);
        laneObj.AddComponent<Animation>();
        LaneController lane = laneObj.AddComponent<LaneController>();
        lane.texture1 = Prefabs.Art("lane " + theme, 64, 512);
        lane.texture2 = Prefabs.Art("lane pick up " + theme, 64, 512);
        lane.switchMatObj1 = laneObj;
        Prefabs.Show(laneObj);
        lane.switchMatObj2 = Part("Lane Arrows", alley, -3, 0.01f, 0);
        Prefabs.Show(lane.switchMatObj2);

        Trigger("Roll Trigger", alley, new Vector3(0.1f, 0, -0.6f), new Vector3(0.5f, 1, 0.6f)).AddComponent<RollTrigger>();
        Trigger("Spin Zone", alley, new Vector3(-10, 0, -0.6f), new Vector3(0, 1, 0.6f)).AddComponent<BallCurveMouse>();
        // Each gutter is a 0.3 m strip from z = ±0.53 to ±0.83, running from x = 0 to the pit's
        // edge at -17.2. isGutter is set here and left false for the Pit.
        Trigger("Gutter Left", alley, new Vector3(-17.2f, 0, -0.83f), new Vector3(0, 1, -0.53f)).AddComponent<GutterTrigger>().isGutter = true;
        Trigger("Gutter Right", alley, new Vector3(-17.2f, 0, 0.53f), new Vector3(0, 1, 0.83f)).AddComponent<GutterTrigger>().isGutter = true;
        Trigger("Pit", alley, new Vector3(-19, 0, -1.5f), new Vector3(-17.2f, 1, 1.5f)).AddComponent<GutterTrigger>();
        Trigger("Camera Stop", alley, new Vector3(-14, 0, -1), new Vector3(-11, 3, 1)).AddComponent<CameraStopTrigger>();
        // The hole trigger covers almost the same box as the Pit but stops at x = -17.4 instead of
        // -17.2.
        BallHoleTrigger hole = Trigger("Ball Hole Trigger", alley, new Vector3(-19, 0, -1.5f), new Vector3(-17.4f, 1, 1.5f)).AddComponent<BallHoleTrigger>();
        hole.holePrefab = (GameObject)Resources.Load("Ball Hole");
        return alleyObj;
    }
}
