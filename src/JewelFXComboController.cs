/*
 * A combo effect that starts hidden and marked dead. Initialize shows it and plays the combo clip,
 * and when the clip completes the callback calls Die, so isDead reports it free again.
 */
using UnityEngine;

public class JewelFXComboController : MonoBehaviour {
	private bool m_bIsDead;
	private tk2dSpriteAnimator m_oAnimation;
	
	void Awake()
	{
		gameObject.SetActive(false);
		m_bIsDead = true;
		m_oAnimation = transform.GetComponent<tk2dSpriteAnimator>();
	}

	public void Initialize()
	{
		gameObject.SetActive(true);
		m_bIsDead = false;
		m_oAnimation.Play("JewelFXCombo");
		m_oAnimation.AnimationCompleted = HitCompleteDelegate;
	}
	
	void HitCompleteDelegate(tk2dSpriteAnimator _oSprite, tk2dSpriteAnimationClip _oClip)
	{
		Die();
	}
	
	public void Die()
	{
		m_bIsDead = true;
		gameObject.SetActive(false);
	}
	
	public bool isDead
	{
		get { return m_bIsDead; }
		set { m_bIsDead = value; }
	}
}
