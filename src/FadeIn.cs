/*
 * Fades the sprite on this object in, from transparent to opaque, over a given number of seconds
 * by tweening its color alpha, then removes this component once the tween completes.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {

	#region FUNCIONS PADRÓ

	// Use this for initialization
	void Start () 
	{

	}

	#endregion


	#region CUSTOM FUNCTIONS

		private void StartWithTime(float _fTime)
		{
			Color _color = gameObject.GetComponent<tk2dSprite>().color;
			// Alpha is forced to 0 first so the fade always starts invisible, whatever alpha the
			// sprite had, while its RGB is kept.
			gameObject.GetComponent<tk2dSprite>().color = new Color (_color.r,_color.g,_color.b,0f);


			Go.defaultEaseType=GoEaseType.Linear;

			Go.addTween (new GoTween (gameObject.GetComponent<tk2dSprite>(), _fTime, new GoTweenConfig ().colorProp ("color", new Color (_color.r,_color.g,_color.b,1f), false), _tween => FinishAction ()));
		}

		// Funcion que se ejecuta al finalizar el fade
		private void FinishAction()
		{
			// Only this component is destroyed; the object stays, fully opaque.
			Destroy(this);
		}

	#endregion

}
