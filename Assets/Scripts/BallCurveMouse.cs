/*
 * Lets the player add spin with a second mouse swipe while the ball is inside this object's
 * trigger. Entering with an active ball opens the window, a press records the start point and
 * resets the timer, and the release turns the swipe into a speed and direction for
 * Ball.AddCurveForce. Leaving the trigger closes the window and tells InGameGUI the spin is over.
 */
using UnityEngine;

public class BallCurveMouse : MonoBehaviour {

    public static BallCurveMouse instance;

    public bool touchDown = false;

    private Vector3 startPos;
    private float curveTime;
    private Vector3 endPos;

    private bool curveActive = false;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    void Start()
    {
        touchDown = false;
        curveActive = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only an active ball opens the window, so a ball passing through while inactive cannot be
        // curved.
        if (other.gameObject == Ball.instance.gameObject && Ball.instance.IsBallActive())
        {
            curveActive = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == Ball.instance.gameObject)
        {
            curveActive = false;
            touchDown = false;
            InGameGUI.instance.BallSpinOver();
        }
    }

    void Update()
    {

        if (curveActive)
        {

            if (Input.GetMouseButtonDown(0))
            {
                if (!touchDown)
                {
                    touchDown = true;
                    startPos = Input.mousePosition;
                    curveTime = 0;
                }
            }
            else if (touchDown)
            {
                // Timing starts on the frame after the press and includes the release frame's
                // delta.
                curveTime += Time.deltaTime;

                if (Input.GetMouseButtonUp(0))
                {
                    touchDown = false;
                    endPos = Input.mousePosition;

                    AddCurve();

                }
            }

        }
    }

    private void AddCurve()
    {

        float height = endPos.y - startPos.y;
        float baseDist = endPos.x - startPos.x;

        float dist = Mathf.Sqrt(Mathf.Abs(height) * Mathf.Abs(height) + Mathf.Abs(baseDist) * Mathf.Abs(baseDist));

        // This guards the division, e.g. 200 pixels in 0.25 s gives a speed of 800, passed on as
        // 200, which AddCurveForce clamps to 50.
        if (curveTime > 0)
        {
            float speed = dist / curveTime;

            // mousePosition has z of 0, so the normalized swipe lies in x/y and AddCurveForce uses
            // it as the torque axis.
            Vector3 dir = endPos - startPos;
            dir = dir.normalized;
            Ball.instance.AddCurveForce(speed * .25f, dir);
        }
    }
}
