/*
 * Shows a pulse effect wherever the primary mouse button is released. On devices not flagged slow,
 * Start builds a pool of Pulse prefab instances under the current scene's middle-centre anchor,
 * hides them, and starts one polling coroutine chosen by the displayed screen. On slow devices the
 * object disables itself instead. Each release reuses the next pooled instance in round-robin
 * order.
 */
using UnityEngine;
using System.Collections;

public class TouchListener : MonoBehaviour
{
    private const int MAX_ELEMENTS = 8;

    private Camera m_oCamera;
    private GameObject[] m_oPulseArray;
    private int m_iPulseCounter;

    void Start()
    {
      
        // Clears any coroutine of either name on this behaviour before one is started below.
        StopCoroutine("UpdateCoroutineGame");
        StopCoroutine("UpdateCoroutineMap");

        m_oCamera = tk2dCamera.Instance.camera;
        if (DataCache.SLOW_DEVICE == false)
{
        m_oPulseArray = new GameObject[ MAX_ELEMENTS ];
        for ( int i = 0; i < MAX_ELEMENTS; i++ ) {
            m_oPulseArray[ i ] = (GameObject)Instantiate( Resources.Load( "Prefabs/Pulse" ) );
            // The parent depends on which screen is displayed, so the matching controller must be
            // available through DataCache when Start runs.
            if ( DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE )
                m_oPulseArray[ i ].transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
            else
                m_oPulseArray[ i ].transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
            m_oPulseArray[ i ].SetActive( false );
        }
        m_iPulseCounter = 0;
        if ( DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE )
            StartCoroutine("UpdateCoroutineGame");
        else
            StartCoroutine("UpdateCoroutineMap");
        }
        else
        {
              this.gameObject.SetActive(false);
        }
    }

    IEnumerator UpdateCoroutineMap()
    {
        while ( true )
        {

            if ( Input.GetMouseButtonUp( 0 ) )
            {
                Vector3 oPoint = m_oCamera.ScreenToWorldPoint( Input.mousePosition );
                m_oPulseArray[ m_iPulseCounter ].GetComponent<Pulse>().Play();
                // Only the x and y of the world point are used; z is set to 0.
                m_oPulseArray[ m_iPulseCounter ].transform.position = new Vector3( oPoint.x, oPoint.y, 0.0f );
                // Pre-increment then wrap: after index 7 the counter becomes 8, a multiple of
                // MAX_ELEMENTS, and is reset to 0.
                if ( ++m_iPulseCounter % MAX_ELEMENTS == 0 )
                    m_iPulseCounter = 0;
            }
            yield return null;
        }
    }

    IEnumerator UpdateCoroutineGame()
    {
        while ( true )
        {
            // While the game is started and not paused, input is ignored and the check repeats
            // every 0.2 seconds, so pulses appear only when the game is paused or not yet started.
            if ( DataCache.getGameController().GetGamePaused() == false && DataCache.getGameController().GetGameStarted() == true ) {
                yield return new WaitForSeconds( 0.2f );
                continue;
            }

            if ( Input.GetMouseButtonUp( 0 ) )
            {
                Vector3 oPoint = m_oCamera.ScreenToWorldPoint( Input.mousePosition );
                m_oPulseArray[ m_iPulseCounter ].GetComponent<Pulse>().Play();
                m_oPulseArray[ m_iPulseCounter ].transform.position = new Vector3( oPoint.x, oPoint.y, 0.0f );
                if ( ++m_iPulseCounter % MAX_ELEMENTS == 0 )
                    m_iPulseCounter = 0;
            }
            yield return null;
        }
    }
}
