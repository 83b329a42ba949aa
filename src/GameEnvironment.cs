using UnityEngine;

/// <summary>
/// The game's services that live for the whole run. Only the scene manager is used.
/// </summary>
public class GameEnvironment
{
	private static GameEnvironment m_oInstance = null;

	private SceneManager m_oSceneManager = new SceneManager();

	public static GameEnvironment Instance
	{
		get
		{
			if(m_oInstance == null)
			{
				m_oInstance = new GameEnvironment();
			}
			return m_oInstance;
		}
	}

	public SceneManager SceneManager
	{
		get { return m_oSceneManager; }
	}
}
