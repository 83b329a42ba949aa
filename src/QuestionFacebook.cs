using UnityEngine;

/// <summary>
/// Yes/no question "connect with Facebook?" (Prefabs/QuestionFacebook). The screen that opens it
/// names itself with SetParent and is answered through its EnableFacebook or SkipFacebook. The
/// title screen's first question (MapSceneController.BeginGame) sets no parent: its answer goes to
/// the map controller, and the start is then carried on.
/// </summary>
public class QuestionFacebook : MonoBehaviour {

	public GameObject m_oQuestionText;

	private DEFS.ENABLE_FACEBOOK_PARENT m_eParent;
	private bool m_bParentSet = false;
	private bool m_bCanDoSomething = true;

	void Start() {
		// The callers parent the question under their middle-centre anchor first.
		transform.localPosition = new Vector3(0f, 0f, -5f);

		if (DataCache.m_eLanguageSelected == SystemLanguage.Spanish) {
			Helpers.SetText(m_oQuestionText, "¿Conectar con Facebook para jugar con tus amigos?");
		} else {
			Helpers.SetText(m_oQuestionText, "Connect with Facebook to play with your friends?");
		}
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive(gameObject);
		}
	}

	public void SetParent(DEFS.ENABLE_FACEBOOK_PARENT _eParent) {
		m_eParent = _eParent;
		m_bParentSet = true;
	}

	public void AcceptFacebook() {
		Answer(true);
	}

	public void CancelFacebook() {
		Answer(false);
	}

	private void Answer(bool _bEnable) {
		if (!m_bCanDoSomething)
			return;
		m_bCanDoSomething = false;

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

		if (m_bParentSet) {
			CallParent(_bEnable);
		} else {
			// The first question is asked once: nothing else marks it as asked. BeginGame then
			// goes on to the hero selector or the map.
			DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.FIRST_QUESTION_FACEBOK, 1);
			DataCache.getPlayerData().SaveDataAttribs();
			if (_bEnable) {
				DataCache.getMapSceneController().EnableFacebook();
			} else {
				DataCache.getMapSceneController().SkipFacebook();
			}
			DataCache.getMapSceneController().BeginGame();
		}

		if (DataCache.SLOW_DEVICE) {
			Destroy(gameObject);
		} else {
			Helpers.FadeOutRecursive(gameObject);
			Destroy(gameObject, 0.3f);
		}
	}

	/// <summary>
	/// Each opener registers itself with DataCache just before asking; the stage panel is the
	/// map controller's own.
	/// </summary>
	private void CallParent(bool _bEnable) {
		switch (m_eParent) {
			case DEFS.ENABLE_FACEBOOK_PARENT.COINS_PANEL:
				if (_bEnable) DataCache.getCoinsPanel().EnableFacebook(); else DataCache.getCoinsPanel().SkipFacebook();
				break;
			case DEFS.ENABLE_FACEBOOK_PARENT.DIAMONDS_PANEL:
				if (_bEnable) DataCache.getDiamondsPanel().EnableFacebook(); else DataCache.getDiamondsPanel().SkipFacebook();
				break;
			case DEFS.ENABLE_FACEBOOK_PARENT.GIFT_ITEM:
				if (_bEnable) DataCache.getGiftItem().EnableFacebook(); else DataCache.getGiftItem().SkipFacebook();
				break;
			case DEFS.ENABLE_FACEBOOK_PARENT.KEYS_PANEL:
				if (_bEnable) DataCache.getKeysPanel().EnableFacebook(); else DataCache.getKeysPanel().SkipFacebook();
				break;
			case DEFS.ENABLE_FACEBOOK_PARENT.MAP_BUTTON:
				if (_bEnable) DataCache.getMapSceneController().EnableFacebook(); else DataCache.getMapSceneController().SkipFacebook();
				break;
			case DEFS.ENABLE_FACEBOOK_PARENT.REFILL_ENERGY_PANEL:
				if (_bEnable) DataCache.getRefillEnergyPanel().EnableFacebook(); else DataCache.getRefillEnergyPanel().SkipFacebook();
				break;
			case DEFS.ENABLE_FACEBOOK_PARENT.STAGE_PANEL:
				StageMapPanel oStagePanel = DataCache.getMapSceneController().m_pStageMapPanelGameObject.GetComponent<StageMapPanel>();
				if (_bEnable) oStagePanel.EnableFacebook(); else oStagePanel.SkipFacebook();
				break;
		}
	}
}
