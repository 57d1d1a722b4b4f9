/*
 * Launches the ball when it enters this trigger. Physics takes over, the control script rolls it,
 * the camera follows it, and ball control stays off until a ResetGame broadcast turns it back on.
 */
using UnityEngine;

public class RollTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Ball.instance.gameObject)
        {
            Rigidbody rb = Ball.instance.rigidbody;
            rb.isKinematic = false;
            BallControlBase.instance.RollBall();
            BallFollowCamera.instance.SetTarget(Ball.instance.transform);
            BallControlBase.instance.gameObject.active = false;
        }
    }

    public void ResetGame(bool newFrame)
    {
        BallControlBase.instance.gameObject.active = true;
    }
}
