/*
 * Plays the scribble effect's sound on start and holds the current mode's activePinPops raised
 * from Start until the effect is disabled. This makes DelayEndRoll wait while any scribble is
 * still active.
 */
using UnityEngine;

public class PinScribble : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (GameModeManager.gameMode == GameModeManager.CLASSIC)
        {
            ScoreManagerClassic.instance.activePinPops++;
        }
        else if (GameModeManager.gameMode == GameModeManager.ARCADE)
        {
            ScoreManagerArcade.instance.activePinPops++;
        }

        SoundManager.PlaySoundFX(gameObject);
	}

    void OnDisable()
    {
        if (GameModeManager.gameMode == GameModeManager.CLASSIC)
        {
            ScoreManagerClassic.instance.activePinPops--;
        }
        else if (GameModeManager.gameMode == GameModeManager.ARCADE)
        {
            ScoreManagerArcade.instance.activePinPops--;
        }
    }
}
