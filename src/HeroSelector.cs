/*
 * Lets the player pick a hero head from pages of five and enter a name. m_iDisplayHeadsNum is the
 * page shared by ReloadHeads, the arrow handlers and Active: ReloadHeads repaints the five slot
 * sprites after every page change, Active turns a clicked slot into a head index, and FinishButton
 * stores the name and hands control back to the map scene.
 */
using UnityEngine;

public class HeroSelector : MonoBehaviour {
	
	public GameObject m_oLeftButton;
	public GameObject m_oRightButton;
	public GameObject[] m_oHeadsButtonsSprites;
	public GameObject m_oPlayerDummy;

	public GameObject m_oTextInput;

	/// <summary>
	/// Zero-based page of heads on show; page p covers heads p*5 to p*5+4.
	/// </summary>
	private int m_iDisplayHeadsNum;

	private bool m_bCanDoSomething=true;

	// Use this for initialization
	void Start () {
		ReloadHeads();
	}

	private void ReloadHeads()
	{
		int iStartHead = m_iDisplayHeadsNum*5;
		int iPosToPutHead=0;
		for(int i=iStartHead;i<(iStartHead+5);i++)
		{
			if(i<(int)WeaponsDefinitions.HEADS_DEF.TOTAL)
			{
				m_oHeadsButtonsSprites[iPosToPutHead].SetActive(true);
				// Pads the one-based head number to three digits: i=0 gives HeroHead001Idle01, and
				// i=9 gives HeroHead010Idle01.
				if(i<9)
				{
					m_oHeadsButtonsSprites[iPosToPutHead].GetComponent<tk2dSprite>().SetSprite("HeroHead00"+(i+1)+"Idle01");
				}
				else if(i<99)
				{
					m_oHeadsButtonsSprites[iPosToPutHead].GetComponent<tk2dSprite>().SetSprite("HeroHead0"+(i+1)+"Idle01");
				}
				else
				{
					m_oHeadsButtonsSprites[iPosToPutHead].GetComponent<tk2dSprite>().SetSprite("HeroHead"+(i+1)+"Idle01");
				}
				
			}
			else
			{
				// A slot is hidden when its head index is past the last head; Active checks
				// activeSelf, so clicks on a hidden slot do nothing.
				m_oHeadsButtonsSprites[iPosToPutHead].SetActive(false);
			}
			iPosToPutHead++;
		}
	}
	
	private void TextChanged()
	{

	}

	private void FinishButton()
	{
		// The flag is cleared at once and not set back in this class, so repeated clicks during
		// the fade-out run this only once.
		if(m_bCanDoSomething==true)
		{
			m_bCanDoSomething=false;
			string sName = m_oTextInput.GetComponent<tk2dUITextInput>().Text;
			if(sName == string.Empty)
				sName = "Player";
			
			sName += " ";
			DataCache.getPlayerData().SetName(sName);
			DataCache.getPlayerData().SaveData();
			
			DataCache.getMapSceneController().HeroSelectorFinished();
			DataCache.getPlayerData().SetHeadValue((WeaponsDefinitions.HEADS_DEF)DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED),2);
			Helpers.FadeOutDestroyRecursive(this.gameObject);
			DataCache.getMapSceneController().EnableButtons();
			DataCache.getMapSceneController().EnableMovement();
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
	}

	private void SecretLeft()
	{

	}

	private void SecretRight()
	{

	}

	private void HeadLeft()
	{
		if(m_iDisplayHeadsNum>0)
		{
			m_iDisplayHeadsNum--;
			ReloadHeads();
		}
	}

	private void HeadRight()
	{
		if(m_iDisplayHeadsNum<10)
		{
			m_iDisplayHeadsNum++;
			ReloadHeads();
		}
	}

	private void Active(int _iNum)
	{
		if(m_oHeadsButtonsSprites[(_iNum-1)].activeSelf==true)
		{
			// Slot number and page give the zero-based head, for example slot 3 on page 2 is
			// 3+2*5-1=12.
			DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED,(_iNum+m_iDisplayHeadsNum*5)-1);
			m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
		}
	}

	private void Head1Selected()
	{
		Active(1);
	}
	
	private void Head2Selected()
	{
		Active(2);
	}
	
	private void Head3Selected()
	{
		Active(3);
	}
	
	private void Head4Selected()
	{
		Active(4);
	}
	
	private void Head5Selected()
	{
		Active(5);
	}
	
	private void Head6Selected()
	{
		Active(6);
	}
	
	private void Head7Selected()
	{
		Active(7);
	}
}
