using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the lane between its pick-up and idle looks. It crossfades the matching animation when
/// that clip exists, then swaps the main texture on two objects: texture2 after 0.3 s on pick-up,
/// texture1 after 0.01 s on put-down or roll.
/// </summary>
public class LaneController : MonoBehaviour 
{	
	public static LaneController instance;
	
	public Texture texture1;
	public Texture texture2;
	private Texture currentTexture;
	
	public GameObject switchMatObj1;
	public GameObject switchMatObj2;
	private float fadeLen = 0.3f;
  	
	void Awake()
	{
		if(!instance)
			instance = this;
	}
	
	public void PickUpBall(bool pickUp)
	{	     
		if(pickUp)
		{
			if(animation["pickup"])
				animation.CrossFade("pickup");
			
			StartCoroutine(SwitchMaterial(texture2, fadeLen));
		}
		else
		{
			if(animation["idle"])
				animation.CrossFade("idle");
			
			StartCoroutine(SwitchMaterial(texture1, 0.01f));
		}
	}
    
    public void RollBall()
	{
		if(animation["idle"])
	   		animation.CrossFade("idle");
		
		StartCoroutine(SwitchMaterial(texture1, 0.01f));
	}
    
    public IEnumerator SwitchMaterial(Texture to, float delay)
	{		
		if(to != null)
		{						
			// currentTexture is stored before the wait and read after it, so if a newer switch
			// starts during the delay, both coroutines apply the newest texture.
			currentTexture = to;
			yield return new WaitForSeconds(delay);
						
			switchMatObj1.renderer.material.SetTexture("_MainTex", currentTexture);		
			switchMatObj2.renderer.material.SetTexture("_MainTex", currentTexture);
		}
	}
}
