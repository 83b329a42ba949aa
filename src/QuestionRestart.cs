using UnityEngine;

/// <summary>
/// Yes/no question opened by PausePanel.QuestionRetry (Prefabs/QuestionRestart) over the pause
/// panel. Yes hands over to PausePanel.RetryStage, which does the energy check; no removes the
/// question and leaves the pause panel as it was.
/// </summary>
public class QuestionRestart : MonoBehaviour {

	public GameObject m_oQuestionText;

	private bool m_bCanDoSomething = true;

	void Start() {
		// PausePanel parents the question under the middle-centre anchor after Display, so it is
		// placed here, in front of the pause panel.
		transform.localPosition = new Vector3(0f, 0f, -5f);
	}

	public void Display() {
		int iEnergy = LevelsDefinitions.getLevelEnergy(DataCache.getLevelSelected());
		string sCost = string.Empty;
		// With the energy restriction removed RetryStage charges nothing, so no cost is shown.
		if (!DataCache.m_bEnergyRemove) {
			sCost = (DataCache.m_eLanguageSelected == SystemLanguage.Spanish) ? "\nGasta " + iEnergy + " de energía" : "\nIt uses " + iEnergy + " energy";
		}
		if (DataCache.m_eLanguageSelected == SystemLanguage.Spanish) {
			Helpers.SetText(m_oQuestionText, "¿Reiniciar la fase?" + sCost);
		} else {
			Helpers.SetText(m_oQuestionText, "Restart this stage?" + sCost);
		}

		gameObject.SetActive(true);
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive(gameObject);
		}

		// While the question is up the back key answers no.
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_PAUSE_DIALOG, CancelRestart);
	}

	public void AcceptRestart() {
		if (!m_bCanDoSomething)
			return;
		m_bCanDoSomething = false;

		// The pause panel's back delegate is given back first: when energy is short RetryStage
		// keeps the scene and the refill panel later returns to the pause panel.
		NoodleBackHandler.setBackButtonDelegateForState(new NoodleBackHandler.BackDelegate(DataCache.getGameController().Pause), NoodleBackHandler.State.GAME_PAUSE_DIALOG);
		DataCache.GetPausePanel().RetryStage();
		Destroy(gameObject);
	}

	public void CancelRestart() {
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
