/*
 * Places up to four selector figures for friends whose last played stage matches a given stage.
 * Each figure goes to a distinct random slot across the screen width and plays a short scale pop.
 * BuildFriends instantiates and fills the figures, and GetFreePosition picks and reserves an
 * unused slot, then converts it to an x coordinate between the upper anchors.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendSelectorManager : MonoBehaviour 
{
	public 	GameObject	m_oParent;
	
	/// <summary>
	/// One flag per slot, set when GetFreePosition reserves that slot. Nothing in this class clears
	/// these flags.
	/// </summary>
	private bool[]		m_bPossitionsOccupied = new bool[4];
	/// <summary>
	/// Counts the figures placed and is also the next index into m_oItemsAdded. BuildFriends does
	/// not reset it, so the cap of four covers every call on this component.
	/// </summary>
	private int			m_iAdded;
	
	public GameObject 	m_oScrollArea;
	public GameObject[]	m_oItemsAdded;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	public void BuildFriends ( int _iStageBuild)
	{	
		//Reset
		m_oItemsAdded = new GameObject[4];
		for(int i = 0; i < 4; i++)
		{
			m_oItemsAdded[i] = null;
		}
		
		List<string> aFriendsCodes = FriendData.GetFriendsStoredCodes();		
		for(int i =0; i < aFriendsCodes.Count; i++)
		{
			string sCode = aFriendsCodes[i];
			int iStage = FriendData.GetFriendLastStagePlayed(sCode);
			
			
			// Friends are taken in stored order, and once four figures are placed, later matches
			// are skipped.
			if(iStage == _iStageBuild 	&&
				m_iAdded < 4)
			{
				GameObject oObjectAdded = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/FriendSelectorDummy"));
				oObjectAdded.GetComponent<FriendSelectorDummy>().InitializeWithCode(sCode);
				
				oObjectAdded.transform.parent = (GameObject.FindGameObjectWithTag("AnchorLowerCenter")).transform;
				
				oObjectAdded.transform.localPosition =  new Vector3(GetFreePosition(), 13, 0);
				
				m_oItemsAdded[m_iAdded] = oObjectAdded;
				
				m_iAdded++;
				
				// Go Tween
				oObjectAdded.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
				// Sets the global default ease to SineIn before the pop tweens are built. Starting
				// from 1.8, the figure grows to 2.2 in 0.2 s and settles at 2.0 in 0.1 s.
				Go.defaultEaseType = GoEaseType.SineIn;
				
				GoTween oUp = new GoTween(oObjectAdded.transform, 0.2f, new GoTweenConfig().scale(new Vector3(2.2f, 2.2f,2.2f), false), null);
				GoTween oDown = new GoTween(oObjectAdded.transform, 0.1f, new GoTweenConfig().scale(new Vector3(2.0f, 2.0f,2.0f), false), null);
				
				GoTweenChain oChain = new GoTweenChain();
				oChain.append(oUp).append(oDown).play();
				oChain.autoRemoveOnComplete = true;
			}
		}
	}
	
	public int GetFreePosition()
	{
		// fSize is the distance between the upper-right and upper-left anchors; for example,
		// anchors at 480 and -480 give 960.
		float fSize = (GameObject.FindGameObjectWithTag("AnchorUpperRight")).transform.localPosition.x;
		fSize += (GameObject.FindGameObjectWithTag("AnchorUpperLeft")).transform.localPosition.x * -1.0f;
		int iPosition = UnityEngine.Random.Range(0,4);
		
		// Redraws until an unreserved slot comes up.
		while(m_bPossitionsOccupied[iPosition])
		{
			iPosition = UnityEngine.Random.Range(0,4);
		}
		
		m_bPossitionsOccupied[iPosition] = true;
		
		// Slots sit at 1.5, 2.75, 4.25 and 5.5 sixths of the width from the left anchor. With a
		// width of 960, one sixth is 160, so slot 0 gives 240 - 480 = -240 and slot 3 gives 880 -
		// 480 = 400, with the result cast to int.
		switch(iPosition)
		{
			case 0:
			default:
				return (int)((fSize/6.0f) * 1.5 + ((GameObject.FindGameObjectWithTag("AnchorUpperLeft")).transform.localPosition.x));
			case 1:
				return (int)((fSize/6.0f) * 2.75 + ((GameObject.FindGameObjectWithTag("AnchorUpperLeft")).transform.localPosition.x));
			case 2:
				return (int)((fSize/6.0f) * 4.25 + ((GameObject.FindGameObjectWithTag("AnchorUpperLeft")).transform.localPosition.x));
			case 3:
				return (int)((fSize/6.0f) * 5.5 + ((GameObject.FindGameObjectWithTag("AnchorUpperLeft")).transform.localPosition.x));
		}
	}
	
	public void FacebookButtonClicked()
	{
	}
}
