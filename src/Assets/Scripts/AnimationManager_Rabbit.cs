/*
 * Keeps a clip in animationState until the next Update plays it by name and sets the field back to
 * null, so each assignment plays once. SetExternalParametr turns the object straight to face
 * tr_MainDirect, because Slerp with t of 1 gives the whole target rotation.
 */
using UnityEngine;

public class AnimationManager_Rabbit : MonoBehaviour {
	
	public AnimationClip animationState;
	
	public AnimationClip Kick_01;
	
	public AnimationClip Wake_up_01;
	
	public AnimationClip EmotionJoy_01;
	
	public AnimationClip EmotionJoy_02;
	
	public AnimationClip EmotionJoy_03;
	
	public AnimationClip Hit_01;
	
	public AnimationClip Hit_02;
	
	public AnimationClip Dead_01;
	
	public AnimationClip Dead_02;
	
	public Transform tr_MainDirect;
	
	// Update is called once per frame
	void Update () {
		
		if(animationState != null)
			{
				animation.Play(animationState.name);
			
				animationState = null;
			}
	}
	
	public void SetExternalParametr()
		{
			if(tr_MainDirect != null)
				{
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(tr_MainDirect.position - transform.position),1);
				}
		}
}
