using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Android back button. Each screen sets the back-button state it shows, and each state may
/// keep a BackDelegate that runs when Back is pressed in that state. A NoodleBackHandlerPoller,
/// kept across scenes, reads the key every frame and applies the delayed state changes.
/// </summary>
public static class NoodleBackHandler
{
	public delegate void BackDelegate();

	public enum SceneId
	{
		MAP_SCENE,
		BATTLE_SCENE
	}

	public enum State
	{
		IGNORE_BACK_PRESS,
		MAP_BASE,
		MAP_STAGE_INFO,
		MAP_OPTIONS,
		MAP_PLAYER_PANEL,
		MAP_ARMORY,
		MAP_SHOP,
		MAP_POWERUPS,
		MAP_CREDITS,
		MAP_GET_COINS,
		MAP_GET_DIAMONDS,
		MAP_GET_KEYS,
		MAP_GET_LIVES,
		GAME_BASE,
		GAME_PAUSE_DIALOG,
		GAME_WIN,
		GAME_REWARD,
		GAME_STAGE_COMPLETE,
		PAUSE_GET_COINS,
		PAUSE_GET_DIAMONDS,
		PAUSE_GET_KEYS,
		WIN_ARMORY,
		WIN_GET_DIAMONDS,
		WIN_GET_KEYS,
		END_PANEL,
		END_GET_DIAMONDS,
		ARMORY_GET_COINS
	}

	private static State m_eState = State.MAP_BASE;
	private static Dictionary<State, BackDelegate> m_oDelegates = new Dictionary<State, BackDelegate>();

	// A state asked for with setStateAfterDelay waits here until its time comes.
	private static bool m_bDelayedPending = false;
	private static State m_eDelayedState;
	private static float m_fDelayedTime;

	private static NoodleBackHandlerPoller m_oPoller = null;

	public static void init()
	{
		CreatePoller();
	}

	public static State GetState
	{
		get { return m_eState; }
	}

	public static SceneId CurrentSceneType
	{
		get
		{
			return (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE) ? SceneId.BATTLE_SCENE : SceneId.MAP_SCENE;
		}
	}

	/// <summary>
	/// Switches at once. A delayed switch still waiting comes all the same when its delay ends.
	/// </summary>
	public static void setState(State _eState)
	{
		CreatePoller();
		m_eState = _eState;
	}

	/// <summary>
	/// The current state stays until the delay ends, and the new one is set then, whatever setState
	/// did in between: a screen that opens another and then closes itself leaves the new screen's
	/// state. A later call to setStateAfterDelay replaces the pending switch.
	/// </summary>
	public static void setStateAfterDelay(State _eState, float _fDelay)
	{
		CreatePoller();
		m_bDelayedPending = true;
		m_eDelayedState = _eState;
		m_fDelayedTime = Time.time + _fDelay;
	}

	public static void setStateWithDelegate(State _eState, BackDelegate _oBackDelegate)
	{
		m_oDelegates[_eState] = _oBackDelegate;
		setState(_eState);
	}

	/// <summary>
	/// Registers what Back does in that state without switching to it.
	/// </summary>
	public static void setBackButtonDelegateForState(BackDelegate _oBackDelegate, State _eState)
	{
		CreatePoller();
		m_oDelegates[_eState] = _oBackDelegate;
	}

	/// <summary>
	/// Called by the poller once per frame: the delayed switch first, then the back key.
	/// </summary>
	public static void Poll()
	{
		if(m_bDelayedPending && Time.time >= m_fDelayedTime)
		{
			m_bDelayedPending = false;
			m_eState = m_eDelayedState;
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			BackPressed();
		}
	}

	/// <summary>
	/// Runs the delegate of the current state. IGNORE_BACK_PRESS and states with no delegate do
	/// nothing. A delegate whose object was destroyed (a screen of another scene) is dropped.
	/// </summary>
	public static void BackPressed()
	{
		if(m_eState == State.IGNORE_BACK_PRESS)
			return;

		BackDelegate oDelegate;
		if(!m_oDelegates.TryGetValue(m_eState, out oDelegate) || oDelegate == null)
			return;

		if(oDelegate.Target is Object && (Object)oDelegate.Target == null)
		{
			m_oDelegates.Remove(m_eState);
			return;
		}

		oDelegate();
	}

	/// <summary>
	/// The poller lives on its own object kept across scenes; it is made again if it was destroyed.
	/// </summary>
	private static void CreatePoller()
	{
		if(m_oPoller != null)
			return;

		GameObject oObject = new GameObject("NoodleBackHandler");
		Object.DontDestroyOnLoad(oObject);
		m_oPoller = oObject.AddComponent<NoodleBackHandlerPoller>();
	}
}
