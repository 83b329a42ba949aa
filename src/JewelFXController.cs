/*
 * A destroy effect: Initialize shows it and plays the destroy clip, and when the clip completes
 * Die hides it and sets m_isDead back to true.
 */
using UnityEngine;

public class JewelFXController : MonoBehaviour {
	private tk2dSpriteAnimator m_animation;
	public bool m_isDead = true;
	
	void Awake()
	{
		gameObject.SetActive(false);
		m_isDead = true;
		m_animation = transform.GetComponent<tk2dSpriteAnimator>();
	}

	public void Initialize()
	{
		gameObject.SetActive(true);
		m_isDead = false;
		m_animation.Play("Jewel01FXDestroy");
		m_animation.AnimationCompleted = HitCompleteDelegate;
	}
	
	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		Die();
	}
	
	public void Die()
	{
		m_isDead = true;
		gameObject.SetActive(false);
	}
}
