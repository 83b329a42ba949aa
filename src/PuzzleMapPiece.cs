/*
 * Reveals one piece of a map puzzle and can show how much of that piece's equipment the player
 * owns. ShowPuzzlePiece hides the piece, scales it in 0.5 s later with a sound, then finishes 0.25
 * s after that. MoveToPosition instead tweens the piece back to the spot recorded at Start.
 * FinishMovement releases the m_bActionFinished lock, tells the calling button to launch its
 * discover step, and adds a particle effect for the piece's grid slot. DisplayEquipmentPiece and
 * RemoveEquipmentPiece create and dispose of a count badge.
 */
using UnityEngine;

public class PuzzleMapPiece : MonoBehaviour 
{
	/// <summary>
	/// Acts as a lock: ShowPuzzlePiece ignores calls while it is false, and only FinishMovement
	/// sets it back to true.
	/// </summary>
	private bool 	m_bActionFinished = true;
	
	public bool 	m_bAppearFromRight;
	public bool 	m_bAppearFromLeft;
	public bool 	m_bAppearFromTop;
	public bool 	m_bAppearFromBottom;

	private Vector3	m_oOriginalPosition;

  /// <summary>
  /// FinishMovement checks these flags in order and uses only the first true one; with none set, no
  /// particle effect is added.
  /// </summary>
  public bool     m_bBottomLeftPiece;
  public bool     m_bBottomPiece;
  public bool     m_bBottomRightPiece;
  public bool     m_bMiddleLeftPiece;
  public bool     m_bMiddlePiece;
  public bool     m_bMiddleRightPiece;

  private GameObject m_oCallingButton;
  
  public int     m_iPieceNumber;

  private GameObject   m_oNumOfEquipment;

	void Start() 
	{
		// Copied at Start so MoveToPosition can bring the piece back here after it has been moved.
		m_oOriginalPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z);
	}


  public void ShowPuzzlePiece(GameObject _oCallingButton)
  {
    if(!m_bActionFinished)
    {
      return;
    }

    m_oCallingButton = _oCallingButton;
    
    m_bActionFinished = false;
    
    // Hidden now and brought back by ScaleFunction half a second later.
    gameObject.SetActive(false);
    Invoke("ScaleFunction", 0.5f);
  }

  private void ScaleFunction()
  {
    Helpers.ScaleInActive(gameObject);

    Invoke("FinishMovement", 0.25f);
    
    SoundManager.PlaySound(SoundManager.FX_LIST.FX_NEW_STAR);
  }
  
	public void MoveToPosition()
	{
    Go.defaultEaseType = GoEaseType.BackOut;

    GoTween _oTween = new GoTween(
      transform,
      1.0f,
      new GoTweenConfig().localPosition(m_oOriginalPosition, false),

      (AbstractGoTween __oTween) =>
      {
        // Ends in FinishMovement, which uses m_oCallingButton, so an earlier ShowPuzzlePiece must
        // have set it.
        this.FinishMovement();        
      }
    );
    Go.addTween(_oTween);
	}

	public void FinishMovement()
	{
		m_bActionFinished = true;

    // m_oCallingButton must have been set by ShowPuzzlePiece and must carry a MapButton component.
    m_oCallingButton.GetComponent<MapButton>().LaunchDiscover();

    if(!DataCache.SLOW_DEVICE)
    {

      if(m_bBottomLeftPiece)
      {
        // A new PuzzleParticleEffect is added on each finish; DisplayEquipmentPiece later finds it
        // through GetComponent.
        gameObject.AddComponent<PuzzleParticleEffect>().Initialize(PuzzleParticleEffect.PUZZLE_POSITIONS.BOTTOM_LEFT);
      }
      else if(m_bBottomPiece)
      {
        gameObject.AddComponent<PuzzleParticleEffect>().Initialize(PuzzleParticleEffect.PUZZLE_POSITIONS.BOTTOM_MIDDLE);
      }
      else if(m_bBottomRightPiece)
      {
        gameObject.AddComponent<PuzzleParticleEffect>().Initialize(PuzzleParticleEffect.PUZZLE_POSITIONS.BOTTOM_RIGHT);
      }
      else if(m_bMiddleLeftPiece)
      {
        gameObject.AddComponent<PuzzleParticleEffect>().Initialize(PuzzleParticleEffect.PUZZLE_POSITIONS.MIDDLE_LEFT);
      }
      else if(m_bMiddlePiece)
      {
        gameObject.AddComponent<PuzzleParticleEffect>().Initialize(PuzzleParticleEffect.PUZZLE_POSITIONS.MIDDLE);
      }
      else if(m_bMiddleRightPiece)
      {
        gameObject.AddComponent<PuzzleParticleEffect>().Initialize(PuzzleParticleEffect.PUZZLE_POSITIONS.MIDDLE_RIGHT);
      }
        
    }
	}

  public bool IsMoving()
  {
    return m_bActionFinished;
  }

  public void DisplayEquipmentPiece()
  {
    if(!DataCache.SLOW_DEVICE)
    {
      // Checked only on fast devices, since only those ever get the effect added.
      if(gameObject.GetComponent<PuzzleParticleEffect>())
      {
        gameObject.GetComponent<PuzzleParticleEffect>().Deactive();
      }
    }


    // Loaded from Resources and parented to the piece at a fixed local offset of (49, -38).
    m_oNumOfEquipment = (GameObject)Instantiate(Resources.Load("Prefabs/PuzzleEquipmentLeft"));
    m_oNumOfEquipment.transform.parent = gameObject.transform;
    Helpers.SetLocalPosition(m_oNumOfEquipment, 49, -38, 0);

    // Each piece owns two consecutive indices in every equipment list: piece 1 uses 0 and 1, and
    // piece 3 uses 4 and 5.
    int _iNeededField = (m_iPieceNumber - 1)*2;
    int _iCounter = 0;
    

    // An item counts as owned when its stored value is above zero; two items in each of four
    // categories make the total of 8 shown.
    if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)(_iNeededField)) > 0) {_iCounter ++;}
    if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)(_iNeededField+1)) > 0) {_iCounter ++;}

    if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)(_iNeededField)) > 0) {_iCounter ++;}
    if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)(_iNeededField+1)) > 0) {_iCounter ++;}

    if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)(_iNeededField)) > 0) {_iCounter ++;}
    if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)(_iNeededField+1)) > 0) {_iCounter ++;}

    if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)(_iNeededField)) > 0) {_iCounter ++;}
    if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)(_iNeededField+1)) > 0) {_iCounter ++;}

    // Only the label word changes with the language; the count is always shown as n/8.
    switch(DataCache.m_eLanguageSelected)
    {
      case SystemLanguage.Spanish:
        m_oNumOfEquipment.GetComponent<PuzzleEquipmentLeft>().InitWithText("Equipo\n" + _iCounter + "/8");
        break;
      case SystemLanguage.French:
        m_oNumOfEquipment.GetComponent<PuzzleEquipmentLeft>().InitWithText("Équipement\n" + _iCounter + "/8");
        break;
      case SystemLanguage.German:
        m_oNumOfEquipment.GetComponent<PuzzleEquipmentLeft>().InitWithText("Ausrüstung\n" + _iCounter + "/8");
        break;
      case SystemLanguage.Russian:
        m_oNumOfEquipment.GetComponent<PuzzleEquipmentLeft>().InitWithText("Оборудование\n" + _iCounter + "/8");
        break;
      default:
        m_oNumOfEquipment.GetComponent<PuzzleEquipmentLeft>().InitWithText("Equipment\n" + _iCounter + "/8");
        break;
    }

    
    // On slow devices the badge appears at once without fading.
    if(!DataCache.SLOW_DEVICE)
    {
      Helpers.FadeInRecursive(m_oNumOfEquipment);
    }
  }

  public void RemoveEquipmentPiece()
  {
    // Skips when no badge is shown, so repeated calls do nothing.
    if(m_oNumOfEquipment != null)
    {
      if(!DataCache.SLOW_DEVICE)
      {
        Helpers.FadeOutDestroyRecursive(m_oNumOfEquipment);
      }
      else
      {
        Destroy(m_oNumOfEquipment);
      }

      // Cleared at once so a later DisplayEquipmentPiece creates a new badge and this one is not
      // removed twice.
      m_oNumOfEquipment = null;
    }
  }

}
