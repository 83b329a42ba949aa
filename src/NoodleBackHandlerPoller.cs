using UnityEngine;

/// <summary>
/// Made by NoodleBackHandler on an object kept across scenes: reads the back key every frame.
/// </summary>
public class NoodleBackHandlerPoller : MonoBehaviour
{
	void Update()
	{
		NoodleBackHandler.Poll();
	}
}
