/*
 * Defines ButtonDown and ButtonUp handlers that only write log messages.
 */
using UnityEngine;

public class ToogleImageButton : tk2dUIBaseItemControl
{

    [SerializeField]
    void Start()
    {
    }

    void ButtonDown()
    {
        Debug.Log( "ButtonDown" );
    }

    void ButtonUp()
    {
        Debug.Log( "ButtonUp" );
    }
}
