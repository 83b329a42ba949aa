/*
 * A smoke effect that destroys its own GameObject once its sprite animation completes.
 */
using UnityEngine;

public class JewelSmoke : MonoBehaviour {
	
	// Use this for initialization
	void Start() {
        gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = Finish;
    }

    private void Finish(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        Destroy(gameObject);
    }
}
