using UnityEngine;

/// <summary>
/// Yes/no question opened by PausePanel.QuestionExit (Prefabs/QuestionQuest) over the pause panel.
/// Yes hands over to PausePanel.ExitStage, which charges the stage's energy and loads the map; no
/// removes the question and leaves the pause panel as it was.
/// </summary>
public class QuestionQuest : MonoBehaviour {

	public GameObject m_oQuestionText;

	private bool m_bCanDoSomething = true;

	void Start() {
		// PausePanel parents the question under the middle-centre anchor after Display, so it is
		// placed here, in front of the pause panel.
		transform.localPosition = new Vector3(0f, 0f, -5f);
	}

	public void Display() {
		// ExitStage charges the stage's energy whatever the energy restriction says.
		int iEnergy = LevelsDefinitions.getLevelEnergy(DataCache.getLevelSelected());
		if (DataCache.m_eLanguageSelected == SystemLanguage.Spanish) {
			Helpers.SetText(m_oQuestionText, "¿Salir de la fase?\nPerderás " + iEnergy + " de energía");
		} else {
			Helpers.SetText(m_oQuestionText, "Leave this stage?\nYou will lose " + iEnergy + " energy");
		}

		gameObject.SetActive(true);
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive(gameObject);
		}

		// While the question is up the back key answers no.
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_PAUSE_DIALOG, CancelExit);
	}

	public void AcceptExit() {
		if (!m_bCanDoSomething)
			return;
		m_bCanDoSomething = false;

		// The pause panel's back delegate is given back first, so the back key never reaches this
		// destroyed question.
		NoodleBackHandler.setBackButtonDelegateForState(new NoodleBackHandler.BackDelegate(DataCache.getGameController().Pause), NoodleBackHandler.State.GAME_PAUSE_DIALOG);
		DataCache.GetPausePanel().ExitStage();
		Destroy(gameObject);
	}

	public void CancelExit() {
		if (!m_bCanDoSomething)
			return;
		m_bCanDoSomething = false;

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		// Back to the pause panel: the back key resumes the game again, as PausePanel set it.
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_PAUSE_DIALOG, new NoodleBackHandler.BackDelegate(DataCache.getGameController().Pause));

		if (DataCache.SLOW_DEVICE) {
			Destroy(gameObject);
		} else {
			Helpers.FadeOutRecursive(gameObject);
			Destroy(gameObject, 0.3f);
		}
	}
}
