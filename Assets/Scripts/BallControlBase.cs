/*
 * Shared swipe handling for the mouse and touch ball controllers: subclasses push pointer
 * positions while the ball is held, and lastPositions keeps a sliding window of them. RollBall
 * turns the oldest and newest stored points into a speed and an angle for Ball.RollBall, then
 * notifies LaneController and clears the window.
 */
using UnityEngine;
using System.Collections;

public class BallControlBase : MonoBehaviour {

    public static BallControlBase instance;

    /// <summary>
    /// Raycasts test layer 8 only.
    /// </summary>
    protected const int layerMask_ball = 1 << 8;

    protected bool touchDown;
    private Vector2 startPos;
    private Vector2 endPos;
    private float startTime;
    private float endTime;

	protected bool flick;
    protected float flickSpeed;
    protected int touchId = -1;
    private static int POSITION_COLLECT_SIZE = 6;
    protected ArrayList lastPositions = new ArrayList();
	
	void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    public void RollBall()
    {
        touchDown = false;

        startTime = 0;
        // Elapsed time is estimated as the current frame time times the sample count, and at least
        // one stored position is needed for the indexing below.
        endTime = Time.deltaTime * lastPositions.Count;
        startPos = (Vector3)lastPositions[0];
        endPos = (Vector3)lastPositions[lastPositions.Count - 1];

        float o = endPos.y - startPos.y;
        float a = endPos.x - startPos.x;

        // Subtracting 90 makes a straight upward swipe 0 degrees, so an up-right swipe with o
        // equal to a gives 45 - 90 = -45.
        float angle = Mathf.Atan2(o, a) * Mathf.Rad2Deg - 90;
        float dist = Mathf.Sqrt(Mathf.Abs(o) * Mathf.Abs(o) + Mathf.Abs(a) * Mathf.Abs(a));

        // Speed is in pixels per second scaled by 0.6, e.g. 300 pixels over 5 frames of 0.02 s
        // gives 300 / 0.1 * 0.6 = 1800.
        float speed = dist / Mathf.Abs(endTime - startTime) * .6f;
		
		Vector3 tmpVel = endPos - startPos;
        tmpVel = tmpVel.normalized;

        Vector3 torqueVec;
        torqueVec.x = -tmpVel.y; // we get angular velocity in the direction perpendicular with the moving direction
        torqueVec.y = tmpVel.z; // some Y angular velocity
        torqueVec.z = tmpVel.x; 
       
        if (torqueVec.x > 0)
        {
            torqueVec.x = -torqueVec.x; //THIS HAS TO BE HERE - DO NOT KNOW WHY
        }

        Ball.instance.RollBall(speed, angle);
		
		LaneController.instance.RollBall();
		
		lastPositions.Clear ();
    }

    protected void PushNewPosition(Vector3 touchPos)
    {
        lastPositions.Add(touchPos);

        // Once the count reaches 6 the oldest point is dropped, so at most 5 positions are kept.
        if (lastPositions.Count >= POSITION_COLLECT_SIZE)
        {
            lastPositions.RemoveAt(0);
        }
    }
}
