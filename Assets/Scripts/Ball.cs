/*
 * Drives the bowling ball: it holds the rigidbody kinematic while the player drags, maps the
 * drag's screen position onto the lane between the border transforms, and launches the ball with a
 * force plus an optional torque. Start records the rest position and the spans between the back
 * and front borders that UpdateBallPosition interpolates across. Once the body is no longer
 * kinematic, LateUpdate waits BALL_STOP_WAIT_TIME, then ends the roll when the speed is low
 * enough, freezing the body and notifying the current mode's score manager. ResetGame returns the
 * ball to its start and re-arms that wait.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

    public static Ball instance;

    public Transform pickUpPosition;
    public Transform borderRight;
    public Transform borderLeft;
    public Transform borderBack;
    public Renderer ballRenderer;
    public Renderer shadowRenderer;
    public Renderer ballOutlineRenderer;

    private Transform thisTransform;

	public Vector3 startPos;
    private Vector3 backViewport;
    private Vector3 frontViewport;
    private float viewportDist = 0;
    private float actualDist = 0;

    private float circ;

    private Vector3 previousPosition;

    private static float BALL_STOP_WAIT_TIME = 1.0f;
    private bool ballRolling = false;
    private float checkForBallStop = 0;
    private bool ballActive = false;

    private float MAX_ROLL_SPEED = 1850;
    private float MIN_ROLL_SPEED = 400;

    private bool startRoll = false;
    private float curveSpeed = 0;

    private Vector3 movement = Vector3.zero;
    private Vector3 torqueVect = Vector3.zero;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }

    void Start() {
        rigidbody.maxAngularVelocity = 50;
        rigidbody.isKinematic = true;
        thisTransform = transform;
        startPos = thisTransform.position;
        circ = 2 * Mathf.PI * collider.bounds.extents.x;
        previousPosition = startPos;
        // viewportDist is the vertical viewport span between the back and front borders, and
        // actualDist is the world x span between them.
        backViewport = Camera.main.WorldToViewportPoint(borderBack.position);
        frontViewport = Camera.main.WorldToViewportPoint(borderRight.position);
        viewportDist = frontViewport.y - backViewport.y;
        actualDist = borderBack.position.x - borderRight.position.x;

        checkForBallStop = BALL_STOP_WAIT_TIME;
    }

    public void RollBall(float rollSpeed, float swipeAngle)
    {
        InGameGUI.instance.BallRolled();
		
		GRFlurry.logEvent(Prefs.FLURRY_BOWLING_ROLLS);

        // Speed is clamped to 400..1850, so a swipe of 3000 rolls at 1850.
        rollSpeed = Mathf.Clamp(rollSpeed, MIN_ROLL_SPEED, MAX_ROLL_SPEED);

        // The swipe angle is scaled by 0.08, so a 45 degree swipe gives a rotation of -90 - 3.6 =
        // -93.6 degrees around y.
        swipeAngle *= 0.08f;

        float rot = -90 - swipeAngle;
        transform.rotation = Quaternion.Euler(0, rot, 0);

        Vector3 newForce = transform.TransformDirection(Vector3.forward);

        // The force points along the ball's new forward direction and is scaled by 8, so a speed
        // of 400 pushes with 3200.
        rigidbody.AddForce(newForce * rollSpeed * 8.0f);
        startRoll = true;
        ballActive = true;

        SoundManager.PlaySoundFX(gameObject);
    }
	
	public void AddCurveForce(float rollSpeed, Vector3 rollDir){
		
		// Torque strength is clamped to 5..50 and the z part of the direction to -0.8..0.8.
		curveSpeed = Mathf.Clamp(rollSpeed, 5.0f, 50.0f);
		
		rollDir.z = Mathf.Clamp(rollDir.z, -0.8f, 0.8f);
		
		rigidbody.AddTorque(rollDir * curveSpeed);
	}
	
	public void PickUpBall(bool lift){
		
		Vector3 pos = thisTransform.position;
		
		if(lift){
			// Lifting only raises y to the pick-up height, while putting down snaps the ball back
			// to startPos.
			pos.y = pickUpPosition.position.y;
			
			InGameGUI.instance.BallPickedUp();
		}else{
			pos = startPos;
			
			InGameGUI.instance.BallPutDown();
		}
		
		thisTransform.position = pos;
	}

    public void UpdateBallPosition(Vector3 screenPosition)
    {
		
        Vector3 diff = Camera.main.transform.position - thisTransform.position;
        // Setting the depth to the camera-to-ball distance makes ScreenToWorldPoint land at the
        // ball's distance from the camera.
        screenPosition.z = diff.magnitude;

        Vector3 pos = Camera.main.ScreenToWorldPoint(screenPosition);
        pos.y = thisTransform.position.y;

        // Keeps z between the left and right borders.
        if (pos.z < borderLeft.position.z)
        {
            pos.z = borderLeft.position.z;
        }

        if (pos.z > borderRight.position.z)
        {
            pos.z = borderRight.position.z;
        }

        Vector3 viewportPos = Camera.main.ScreenToViewportPoint(screenPosition);

        float dist = viewportPos.y - frontViewport.y;

        // With the front border at viewport y 0.2 and the back border at 0.6 (viewportDist -0.4),
        // a pointer at 0.1 gives dist -0.1 and percent 0.75, and a pointer at or above 0.2 is
        // capped at 1, giving x = borderBack.x.
        float percent = 1 - (dist / viewportDist);

        if (percent > 1)
        {
            percent = 1;
        }

        pos.x = borderRight.position.x + actualDist * percent;

        thisTransform.position = pos;

    }

    public void HideBall()
    {
        ballRenderer.enabled = false;
        shadowRenderer.enabled = false;
        ballOutlineRenderer.enabled = false;
    }


	public void ResetGame (bool newFrame) {
		
        thisTransform.position = startPos;
        ballRenderer.enabled = true;
        shadowRenderer.enabled = true;
        ballOutlineRenderer.enabled = true;

        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = Vector3.zero;
        }
        // The body is frozen and made kinematic again so it stays put until the next roll.
        rigidbody.isKinematic = true;

        checkForBallStop = BALL_STOP_WAIT_TIME;

        startRoll = false;
	}

    void LateUpdate()
    {
		// the ball is not at rest position yet
        if (!rigidbody.isKinematic)
        {
			//ball done rolling
            if (checkForBallStop <= 0)
            {
                float speedLimit = Mathf.Abs(rigidbody.velocity.sqrMagnitude);
                if (speedLimit < .0225f)
                {
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.isKinematic = true;

                    // Only CLASSIC and ARCADE get EndRoll, and any other mode just freezes the
                    // ball.
                    if(GameModeManager.gameMode == GameModeManager.CLASSIC){
                        ScoreManagerClassic.instance.EndRoll();
                    }else if(GameModeManager.gameMode == GameModeManager.ARCADE){
                        ScoreManagerArcade.instance.EndRoll();
                    }
                }

            }
            else
            {
                checkForBallStop -= Time.deltaTime;
            }

        }
    }

    public void BallOutOfArea()
    {
        ballActive = false;
    }

    public void BallActive(bool on)
    {
        ballActive = on;
    }

    public bool IsBallActive()
    {
        return ballActive;
    }
}
