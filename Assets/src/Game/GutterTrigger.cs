/*
 * Ends the current roll when the ball enters this trigger. The ball is deactivated and the scene
 * root gets BallOutOfArea. If isGutter is set, the current mode's score manager records a gutter
 * ball, and then EndRoll runs. Other objects on layer 9 that touch the trigger get their Pin
 * component scribbled out instead.
 */
using UnityEngine;

public class GutterTrigger : MonoBehaviour
{
	public static GutterTrigger instance;
    public bool isGutter;
	
	void Awake()
	{
		// Only the first instance to wake becomes the static instance.
		if(!instance)
			instance = this;
	}
	
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == Ball.instance.gameObject)
        {   
            // The ball is deactivated first, so any further contact during the same roll fails
            // this check and the roll ends only once.
            if(Ball.instance.IsBallActive())
            {   
                Ball.instance.BallActive(false);
                RootGameObject.instance.gameObject.BroadcastMessage("BallOutOfArea");
                
                // For gutter triggers, GutterBall always runs before EndRoll.
                if(isGutter)
                {                    
                    if(GameModeManager.gameMode == GameModeManager.CLASSIC)                    
                        ScoreManagerClassic.instance.GutterBall();                    
                    else if(GameModeManager.gameMode == GameModeManager.ARCADE)                    
                        ScoreManagerArcade.instance.GutterBall(); 
                }                
                
                if(GameModeManager.gameMode == GameModeManager.CLASSIC)                                     
                    ScoreManagerClassic.instance.EndRoll();                
                else if(GameModeManager.gameMode == GameModeManager.ARCADE)                
                    ScoreManagerArcade.instance.EndRoll();
            }            
        }         
        else if(other.gameObject.layer == 9) // the ball might still bounce off other pins. flag them scribblex off
        {
            Pin pin = (Pin) other.gameObject.GetComponent("Pin");
            pin.ScribbleOut();                        
        }
    }
}
