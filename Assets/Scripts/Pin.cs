/*
 * Represents one pin. It records its starting pose, registers with PinManager under pinID and
 * judges whether it still stands. A knocked pin leaves play by being deactivated, either on a
 * reset or half a second after ScribbleOut. During that delay it raises the current mode's
 * activePinPops, so end-of-roll scoring waits until the pin is gone and its scribble effect is in
 * place.
 */
using UnityEngine;
using System.Collections;

public class Pin : MonoBehaviour
{
    public int pinID;
    public GameObject scribbleMeOut;

	private Vector3 startPos;
	private Quaternion startRot;

    Transform thisTransform;

    bool scribbledOut;

    // Use this for initialization
    void Start()
    {
        thisTransform = transform;

        startPos = thisTransform.position;
		startRot = thisTransform.rotation;

        // pinID must be 0 to 9 to fit PinManager's ten slots, and a repeated id overwrites the
        // earlier pin. The array already exists here because Awake runs before Start.
        PinManager.instance.AddPin(this, pinID);

        scribbledOut = false;
    }

    public void ResetPin(bool newFrame)
    {
        // On a new frame every pin is re-racked; otherwise only standing pins are reset, and
        // fallen ones are hidden for the next ball.
        if (newFrame || IsStanding())
        {
            scribbledOut = false;
            rigidbody.velocity = Vector3.zero;
            thisTransform.position = startPos;
			thisTransform.rotation = startRot;
            rigidbody.Sleep();
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    public bool IsStanding()
    {
        if (!scribbledOut && gameObject.active)
        {
            // A pin counts as down if it has slid more than 0.1 units, or if its up axis tilts
            // more than about 18 degrees from vertical (world y not above 0.95).
            if (Mathf.Abs(Vector3.Distance(thisTransform.position, startPos)) > 0.1f)
            {
                return false;
            }
            else if (transform.TransformDirection(Vector3.up).y > 0.95f)
            {
                return true;
            }
        }
        return false;
    }

    public void ScribbleOut()
    {
        if (!scribbledOut)
        {
            scribbledOut = true;
            StartCoroutine(DelayedScribble());
        }
    }

    IEnumerator DelayedScribble()
    {
        if (GameModeManager.gameMode == GameModeManager.CLASSIC)
        {
            ScoreManagerClassic.instance.activePinPops++;
        }
        else if (GameModeManager.gameMode == GameModeManager.ARCADE)
        {
            ScoreManagerArcade.instance.activePinPops++;
        }

        // activePinPops stays raised through this wait, so DelayEndRoll holds scoring until the
        // pin has been replaced by its scribble.
        yield return new WaitForSeconds(0.5f);
        
        if (GameModeManager.gameMode == GameModeManager.CLASSIC)
        {
            ScoreManagerClassic.instance.activePinPops--;
        }
        else if (GameModeManager.gameMode == GameModeManager.ARCADE)
        {
            ScoreManagerArcade.instance.activePinPops--;
        }

        if (scribbleMeOut)
        {
            GameObject scribble = (GameObject)Instantiate(scribbleMeOut, thisTransform.position, thisTransform.rotation);
            // It is parented to the pin's parent rather than to the pin, so deactivating the pin
            // on the next line leaves the scribble active.
            scribble.transform.parent = transform.parent;
        }
        transform.gameObject.SetActiveRecursively(false);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == Ball.instance.gameObject)
        {
            SoundManager.PlaySoundFX(gameObject);
        }
    }
}
