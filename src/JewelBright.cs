/*
 * A one-shot hint highlight: hidden on Awake, then each Activate shows it and plays the hint clip,
 * and the completion callback hides it again.
 */
using UnityEngine;

public class JewelBright : MonoBehaviour {
	public tk2dSpriteAnimator m_animation;
	
	// Use this for initialization
	void Awake() 
	{
		m_animation = GetComponent<tk2dSpriteAnimator>();
		gameObject.SetActive(false);
	}
	
	public void Activate()
	{
		gameObject.SetActive(true);
		m_animation.Play("JewelFXHint");
		m_animation.AnimationCompleted = HitCompleteDelegate;
	}
	
	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		gameObject.SetActive(false);
	}
}
