/*
 * Plays the game's music and sound effects from a pool of AudioSource objects, using clips loaded
 * from Resources into static fields. Init hands in the shared list of pooled GameObjects.
 * PlaySound and PlaySong take an idle source from that pool, growing it when all are busy, set its
 * volume from the player's effects or sound attribute, and pick the clip by enum. The class keeps
 * the current song source, the last effect source and the looping lose-battle source, so later
 * calls can stop, pause or resume them. PlayStageSound maps a level number to one of ten bands of
 * 20 levels and alternates between that band's two songs through a per-band counter.
 */
using System.Collections;
using System.Collections.Generic;   // For Lists
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Each clip is loaded by path from a Resources folder when the class's static fields are
	/// initialised, so the loading happens once for the class, not on every call. This first group
	/// is music, chosen by PlaySong through SND_LIST; each numbered pair holds the two alternating
	/// tracks of one level band.
	/// </summary>
	public static AudioClip m_oAncient1    = (AudioClip)Resources.Load("Sound/SND_Ancient");
	public static AudioClip m_oAncient2    = (AudioClip)Resources.Load("Sound/SND_Ancient2");
	public static AudioClip m_oCastle1     = (AudioClip)Resources.Load("Sound/SND_Castle");
	public static AudioClip m_oCastle2     = (AudioClip)Resources.Load("Sound/SND_Castle2");
	public static AudioClip m_oCave1       = (AudioClip)Resources.Load("Sound/SND_Cave");
	public static AudioClip m_oCave2       = (AudioClip)Resources.Load("Sound/SND_Cave2");
	public static AudioClip m_oDesert1     = (AudioClip)Resources.Load("Sound/SND_Desert");
	public static AudioClip m_oDesert2     = (AudioClip)Resources.Load("Sound/SND_Desert2");
	public static AudioClip m_oDoom1       = (AudioClip)Resources.Load("Sound/SND_Doom");
	public static AudioClip m_oDoom2       = (AudioClip)Resources.Load("Sound/SND_Doom2");
	public static AudioClip m_oDungeon1    = (AudioClip)Resources.Load("Sound/SND_Dungeon");
	public static AudioClip m_oDungeon2    = (AudioClip)Resources.Load("Sound/SND_Dungeon2");
	public static AudioClip m_oForest1     = (AudioClip)Resources.Load("Sound/SND_Forest");
	public static AudioClip m_oForest2     = (AudioClip)Resources.Load("Sound/SND_Forest2");
	public static AudioClip m_oIntro       = (AudioClip)Resources.Load("Sound/SND_Intro");
	public static AudioClip m_oMap         = (AudioClip)Resources.Load("Sound/SND_Menu");
	public static AudioClip m_oMountain1   = (AudioClip)Resources.Load("Sound/SND_Mountain");
	public static AudioClip m_oMountain2   = (AudioClip)Resources.Load("Sound/SND_Mountain2");
	public static AudioClip m_oSewers1     = (AudioClip)Resources.Load("Sound/SND_Sewers");
	public static AudioClip m_oSewers2     = (AudioClip)Resources.Load("Sound/SND_Sewers2");
	public static AudioClip m_oSwamp1      = (AudioClip)Resources.Load("Sound/SND_Swamp");
	public static AudioClip m_oSwamp2      = (AudioClip)Resources.Load("Sound/SND_Swamp2");

	/// <summary>
	/// Effect clips, chosen by PlaySound through FX_LIST. FX_START_STAGE uses the asset ending in
	/// 2, and FX_BEGIN_BATTLE uses the one without a number.
	/// </summary>
	public static AudioClip m_oAttackMagic1     	= (AudioClip)Resources.Load("Sound/SFX_AttackMagic1");
	public static AudioClip m_oAttackMagic2     	= (AudioClip)Resources.Load("Sound/SFX_AttackMagic2");
	public static AudioClip m_oAttackMagic3     	= (AudioClip)Resources.Load("Sound/SFX_AttackMagic3");
	public static AudioClip m_oAttackMagic4     	= (AudioClip)Resources.Load("Sound/SFX_AttackMagic4");
	public static AudioClip m_oAttackPhysic1    	= (AudioClip)Resources.Load("Sound/SFX_AttackPhysic1");
	public static AudioClip m_oAttackPhysic2		= (AudioClip)Resources.Load("Sound/SFX_AttackPhysic2");
	public static AudioClip m_oClick				= (AudioClip)Resources.Load("Sound/SFX_Click");
	public static AudioClip m_oDestroyJewel			= (AudioClip)Resources.Load("Sound/SFX_DestroyJewel");
	public static AudioClip m_oDestroyTotem			= (AudioClip)Resources.Load("Sound/SFX_DestroyTotem");
	public static AudioClip m_oEnemyDie				= (AudioClip)Resources.Load("Sound/SFX_EnemyDie");
	public static AudioClip m_oEnemyGetDamage1		= (AudioClip)Resources.Load("Sound/SFX_EnemyGetDamage1");
	public static AudioClip m_oEnemyGetDamage2		= (AudioClip)Resources.Load("Sound/SFX_EnemyGetDamage2");
	public static AudioClip m_oGetCoins				= (AudioClip)Resources.Load("Sound/SFX_GetCoins");
	public static AudioClip m_oGetDiamond			= (AudioClip)Resources.Load("Sound/SFX_GetDiamond");
	public static AudioClip m_oGetEquipment			= (AudioClip)Resources.Load("Sound/SFX_GetEquipment");
	public static AudioClip m_oGetKeys				= (AudioClip)Resources.Load("Sound/SFX_GetKeys");
	public static AudioClip m_oGetLife				= (AudioClip)Resources.Load("Sound/SFX_GetLife");
	public static AudioClip m_oGetMana				= (AudioClip)Resources.Load("Sound/SFX_GetMana");
	public static AudioClip m_oLvlUp				= (AudioClip)Resources.Load("Sound/SFX_LevelUp");
	public static AudioClip m_oLoseBattle			= (AudioClip)Resources.Load("Sound/SFX_LoseBattle");
	public static AudioClip m_oMoveJewel			= (AudioClip)Resources.Load("Sound/SFX_MoveJewel");
	public static AudioClip m_oOpenChest			= (AudioClip)Resources.Load("Sound/SFX_OpenChest");
	public static AudioClip m_oPlayerGetDamage		= (AudioClip)Resources.Load("Sound/SFX_PlayerGetDamage");
	public static AudioClip m_oStartStage			= (AudioClip)Resources.Load("Sound/SFX_StartStageButton2");
	public static AudioClip m_oBeginBattle			= (AudioClip)Resources.Load("Sound/SFX_StartStageButton");
	public static AudioClip m_oWinBattle			= (AudioClip)Resources.Load("Sound/SFX_WinBattle");
	public static AudioClip m_oWinBattleLoop		= (AudioClip)Resources.Load("Sound/SFX_WinLoop");
	public static AudioClip m_oRespawn				= (AudioClip)Resources.Load("Sound/SFX_Respawn");
	public static AudioClip m_oElectricRespawn		= (AudioClip)Resources.Load("Sound/SFX_ElectricRespawn");
	public static AudioClip m_oNewStar				= (AudioClip)Resources.Load("Sound/SFX_NewStar");
	public static AudioClip m_oExplosion			= (AudioClip)Resources.Load("Sound/SFX_Explosion");
	public static AudioClip m_oLine					= (AudioClip)Resources.Load("Sound/SFX_Line");
	public static AudioClip m_oMulticolor			= (AudioClip)Resources.Load("Sound/SFX_MultiColor");
	public static AudioClip m_oGiftChest			= (AudioClip)Resources.Load("Sound/SFX_NewGiftChest");
	
	/// <summary>
	/// In PlaySound each value selects its clip through a switch, not by index, so reordering these
	/// entries does not change which clip plays there.
	/// </summary>
	public enum FX_LIST
	{
		FX_ATTACK_MAGIC1 = 0,
		FX_ATTACK_MAGIC2,
		FX_ATTACK_MAGIC3,
		FX_ATTACK_MAGIC4,
		FX_ATTACK_PHYSIC1,
		FX_ATTACK_PHYSIC2,
		FX_CLICK,
		FX_DESTROY_JEWEL,
		FX_DESTROY_TOTEM,
		FX_ENEMY_DIE,
		FX_ENEMY_GET_DAMAGE1,
		FX_ENEMY_GET_DAMAGE2,
		FX_GET_COINS,
		FX_GET_DIAMOND,
		FX_GET_EQUIPMENT,
		FX_GET_KEYS,
		FX_GET_LIFE,
		FX_GET_MANA,
		FX_LVL_UP,
		FX_LOSE_BATTLE,
		FX_MOVE_JEWEL,
		FX_OPEN_CHEST,
		FX_PLAYER_GET_DAMAGE,
		FX_START_STAGE,
		FX_BEGIN_BATTLE,
		FX_WIN_BATTLE,
		FX_WIN_BATTLE_LOOP,
		FX_RESPAWN,
		FX_ELECTRIC_RESPAWN,
		FX_NEW_STAR,
		FX_EXPLOSION,
		FX_LINE,
		FX_MULTICOLOR,
		FX_GIFT_CHEST
	};

	/// <summary>
	/// PlaySong maps each value through a switch. PlayStageSound uses only the numbered pairs, so
	/// SND_INTRO and SND_MAP play only when PlaySong is called with them directly.
	/// </summary>
	public enum SND_LIST
	{
		SND_ANCIENT1 = 0,
		SND_ANCIENT2,
		SND_CASTLE1,
		SND_CASTLE2,
		SND_CAVE1,
		SND_CAVE2,
		SND_DESERT1,
		SND_DESERT2,
		SND_DOOM1,
		SND_DOOM2,
		SND_DUNGEON1,
		SND_DUNGEON2,
		SND_FOREST1,
		SND_FOREST2,
		SND_INTRO,
		SND_MAP,
		SND_MOUNTAIN1,
		SND_MOUNTAIN2,
		SND_SEWERS1,
		SND_SEWERS2,
		SND_SWAMP1,
		SND_SWAMP2
	};

	/// <summary>
	/// One rotation counter per level band, indexed 0 to 9 by PlayStageSound, each holding the
	/// track index that band plays next. Because the counters are static, they persist across
	/// stages, so re-entering a band continues its alternation.
	/// </summary>
	private static int[] m_iNextSong = new int[10];

	/// <summary>
	/// Returns the band's stored track index and then advances the counter, wrapping to 0 once it
	/// reaches _iMaxSongs. With _iMaxSongs 2, successive calls return 0, 1, 0, 1. _idWorld must be
	/// 0 to 9, or the array access throws IndexOutOfRangeException. With _iMaxSongs of 1 or less,
	/// the counter resets to 0 after every call.
	/// </summary>
	public static int getNextIDSong(int _idWorld, int _iMaxSongs)
	{
		int iResult = m_iNextSong[_idWorld];

		m_iNextSong[_idWorld] += 1;

		if(m_iNextSong[_idWorld] >= _iMaxSongs)
		{
			m_iNextSong[_idWorld] = 0;
		}

		return iResult;
	}
	// **************************************************************************************************************** //
	// CODE
	// **************************************************************************************************************** //

	// List of game objects holding attached audio sources//.
	private static List<GameObject> m_oGameObjectsArray = null;
	
	/// <summary>
	/// Source of the most recently started effect, used by StopLastFX. Every PlaySound call that
	/// gets past the clip switch overwrites it.
	/// </summary>
	private static AudioSource m_oLastFX				  = null;
	/// <summary>
	/// Looping lose-battle source, set only in the FX_LOSE_BATTLE case and stopped by StopFXEnd.
	/// </summary>
	private static AudioSource m_oActualFXPlaying		  = null;
	/// <summary>
	/// Source of the current song, set by PlaySong and cleared by SetNull. SilenceSong and the lose
	/// and win battle effects dereference it, so a song must have been started first.
	/// </summary>
	private static AudioSource m_oActualAudioPlaying	  = null;

	/// <summary>
	/// Must run before any play call, because the pool methods index this list directly. The list
	/// is kept by reference, so sources added by GetFreeAudioSource also appear in the caller's
	/// list. Every object in it needs an AudioSource component, and the list must not be empty,
	/// because new objects are parented under the first object's parent.
	/// </summary>
	public static void Init(List<GameObject>  _oList)
	{
		m_oGameObjectsArray = _oList;
	}
	// Searching for a gameobject that is not being played//.
	private static AudioSource GetFreeAudioSource()
	{
		// Linear scan that returns the first idle source. A source that has finished playing is
		// reused, so one pooled object serves many short sounds over time.
		for (int iIndex = 0; iIndex < m_oGameObjectsArray.Count; iIndex++)
		{
		    if (m_oGameObjectsArray[iIndex].GetComponent<AudioSource>().isPlaying == false)
		        return m_oGameObjectsArray[iIndex].GetComponent<AudioSource>();
		}
		// All Sudio Sources are being played//, creating a new gameobject//.
		GameObject oNewGameObject = new GameObject();
		// New objects share the parent of the first pooled object. The pool only grows, so a burst
		// of overlapping sounds leaves that many objects behind.
		oNewGameObject.transform.parent = m_oGameObjectsArray[0].transform.parent;
		m_oGameObjectsArray.Add(oNewGameObject);
		oNewGameObject.AddComponent<AudioSource>();

		return oNewGameObject.GetComponent<AudioSource>();

	}

	/// <summary>
	/// Coroutine, so it must be started through a MonoBehaviour's StartCoroutine for the wait to
	/// happen. The game controller is checked after the delay, not before, so a sound queued before
	/// sound became disallowed is dropped.
	/// </summary>
	public static IEnumerator PlaySoundWithDelay(FX_LIST _eSoundType, float _delay)
	{
		yield return new WaitForSeconds(_delay);
		
		if(DataCache.getGameController().CanPlaySound())
			PlaySound(_eSoundType); // play desired sound
	}

	public static void PlaySound(FX_LIST _eSoundType)
	{
		// Always takes an idle source, so effects overlap instead of cutting each other off.
		AudioSource oFXSource = GetFreeAudioSource();
		oFXSource.loop = false;
		oFXSource.Stop();

		// With effects disabled the clip still plays at volume 0, which keeps the source busy for
		// the clip's length. In the OS X editor the volume is reduced to 0.05.
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.FX_ENABLED) > 0)
		{
			if (Application.platform == RuntimePlatform.OSXEditor)
				oFXSource.volume = 0.05f;
			else
				oFXSource.volume = 1.0f;
		}
		else
		oFXSource.volume = 0.0f;
		   
		switch (_eSoundType)
		{
			case FX_LIST.FX_ATTACK_MAGIC1:oFXSource.clip = m_oAttackMagic1;break;
			case FX_LIST.FX_ATTACK_MAGIC2:oFXSource.clip = m_oAttackMagic2;break;
			case FX_LIST.FX_ATTACK_MAGIC3:oFXSource.clip = m_oAttackMagic3;break;
			case FX_LIST.FX_ATTACK_MAGIC4:oFXSource.clip = m_oAttackMagic4;break;
			case FX_LIST.FX_ATTACK_PHYSIC1:oFXSource.clip = m_oAttackPhysic1;break;
			case FX_LIST.FX_ATTACK_PHYSIC2:oFXSource.clip = m_oAttackPhysic2;break;
			case FX_LIST.FX_CLICK:oFXSource.clip = m_oClick;break;

		   // Jewel-destruction and line effects are not stacked. If any pooled source is already
		   // playing the same clip, the call returns before Play and before m_oLastFX is updated.
		   case FX_LIST.FX_DESTROY_JEWEL:
															if(IsNotPlaying(m_oDestroyJewel))
															{
																oFXSource.clip = m_oDestroyJewel;
															}
															else
															{
																return;
															}
																												break;
			case FX_LIST.FX_DESTROY_TOTEM:oFXSource.clip = m_oDestroyTotem;break;
			case FX_LIST.FX_ENEMY_DIE:oFXSource.clip = m_oEnemyDie;break;
			case FX_LIST.FX_ENEMY_GET_DAMAGE1:oFXSource.clip = m_oEnemyGetDamage1;break;
			case FX_LIST.FX_ENEMY_GET_DAMAGE2:oFXSource.clip = m_oEnemyGetDamage2;break;
			case FX_LIST.FX_GET_COINS:oFXSource.clip = m_oGetCoins;break;
			case FX_LIST.FX_GET_DIAMOND:oFXSource.clip = m_oGetDiamond;break;
			case FX_LIST.FX_GET_EQUIPMENT:oFXSource.clip = m_oGetEquipment;break;
			case FX_LIST.FX_GET_KEYS:oFXSource.clip = m_oGetKeys;break;
			case FX_LIST.FX_GET_LIFE:oFXSource.clip = m_oGetLife;break;
			case FX_LIST.FX_GET_MANA:oFXSource.clip = m_oGetMana;break;
			case FX_LIST.FX_LVL_UP:oFXSource.clip = m_oLvlUp;break;
			// Losing replaces the music with a looping effect, stored so StopFXEnd can stop it and
			// restart stage music. The song source is stopped by SilenceSong and then paused, and
			// both steps require m_oActualAudioPlaying to be set.
			case FX_LIST.FX_LOSE_BATTLE:
																	SilenceSong();
																	oFXSource.clip = m_oLoseBattle;
																	oFXSource.loop = true;
																	m_oActualFXPlaying = oFXSource;
																	m_oActualAudioPlaying.Pause();
																																break;
		   case FX_LIST.FX_MOVE_JEWEL:oFXSource.clip = m_oMoveJewel;break;
			case FX_LIST.FX_OPEN_CHEST:oFXSource.clip = m_oOpenChest;break;
			case FX_LIST.FX_PLAYER_GET_DAMAGE:oFXSource.clip = m_oPlayerGetDamage;break;
			case FX_LIST.FX_START_STAGE:oFXSource.clip = m_oStartStage; break;
			case FX_LIST.FX_BEGIN_BATTLE:oFXSource.clip = m_oBeginBattle; break;
			// Winning stops the song and plays the win clip once. The looping follow-up is a
			// separate FX_WIN_BATTLE_LOOP call; it is not stored in m_oActualFXPlaying and can be
			// stopped through StopLastFX while it is the last effect.
			case FX_LIST.FX_WIN_BATTLE:
																	SilenceSong();
																	oFXSource.clip = m_oWinBattle;
																	m_oActualAudioPlaying.Stop();break;
			case FX_LIST.FX_WIN_BATTLE_LOOP:
																	oFXSource.clip = m_oWinBattleLoop;
																	oFXSource.loop = true;break;
			case FX_LIST.FX_RESPAWN:oFXSource.clip = m_oRespawn;break;
			case FX_LIST.FX_ELECTRIC_RESPAWN:oFXSource.clip = m_oElectricRespawn;break;
			case FX_LIST.FX_NEW_STAR:oFXSource.clip = m_oNewStar;break;
			case FX_LIST.FX_EXPLOSION:oFXSource.clip = m_oExplosion;break;

		   case FX_LIST.FX_LINE:
															if(IsNotPlaying(m_oLine))
															{
																oFXSource.clip = m_oLine;
															}
															else
															{
																return;
															}
																											break;
			case FX_LIST.FX_MULTICOLOR:oFXSource.clip = m_oMulticolor;break;
			case FX_LIST.FX_GIFT_CHEST:oFXSource.clip = m_oGiftChest;break;
		}
		// A value outside the switch leaves the source's previous clip in place, and that clip
		// still plays.
		m_oLastFX = oFXSource;
		oFXSource.Play();
	}

	/// <summary>
	/// Compares clips by Unity instance ID against every pooled source that is currently playing.
	/// Returns true when none matches, including when the pool is empty.
	/// </summary>
	public static bool IsNotPlaying(AudioClip _oAudioClip)
	{
		for (int iIndex = 0; iIndex < m_oGameObjectsArray.Count; iIndex++)
		{
		    if (m_oGameObjectsArray[iIndex].GetComponent<AudioSource>().isPlaying == true && m_oGameObjectsArray[iIndex].GetComponent<AudioSource>().clip.GetInstanceID() == _oAudioClip.GetInstanceID())
		        return false;
		}
		return true;
	}

	/// <summary>
	/// Stops only the most recent effect, so earlier overlapping effects keep playing. Does nothing
	/// before the first PlaySound.
	/// </summary>
	public static void StopLastFX()
	{
		if (m_oLastFX != null)
			m_oLastFX.Stop();
	}
	
	/// <summary>
	/// Ends the lose-battle loop and resumes stage music. FX_LOSE_BATTLE must have been played
	/// first, or m_oActualFXPlaying is null.
	/// </summary>
	public static void StopFXEnd()
	{
		m_oActualFXPlaying.Stop();
		ContinueSong();
	}
	
	/// <summary>
	/// Forgets the song source without stopping it. A later SND_MAP will then not stop that source,
	/// and SilenceSong needs a new PlaySong first.
	/// </summary>
	public static void SetNull()
	{
		m_oActualAudioPlaying = null;
	}

	/// <summary>
	/// Songs loop and take their volume from the sound setting, which is separate from the effects
	/// setting. Only SND_MAP stops the tracked song here; for every other entry the previous song
	/// source is left as it is and the reference is replaced.
	/// </summary>
	public static void PlaySong(SND_LIST _eSoundType)
	{
		AudioSource oSongSource = GetFreeAudioSource();
		oSongSource.loop = true;

		if(DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.SOUND_ENABLED) > 0)
		{
			if (Application.platform == RuntimePlatform.OSXEditor)
				oSongSource.volume = 0.05f;
			else
				oSongSource.volume = 1.0f;
		}
		else
		{
			oSongSource.volume = 0.0f;
		}

		switch (_eSoundType)
		{
		    case SND_LIST.SND_ANCIENT1: oSongSource.clip = m_oAncient1;break;
		    case SND_LIST.SND_ANCIENT2: oSongSource.clip = m_oAncient2;break;
		    case SND_LIST.SND_CASTLE1:oSongSource.clip = m_oCastle1;break;
		    case SND_LIST.SND_CASTLE2:oSongSource.clip = m_oCastle2;break;
		    case SND_LIST.SND_DESERT1:oSongSource.clip = m_oDesert1;break;
		    case SND_LIST.SND_DESERT2:oSongSource.clip = m_oDesert2;break;
		    case SND_LIST.SND_CAVE1:oSongSource.clip = m_oCave1;break;
		    case SND_LIST.SND_CAVE2:oSongSource.clip = m_oCave2;break;
		    case SND_LIST.SND_DOOM1:oSongSource.clip = m_oDoom1;break;
		    case SND_LIST.SND_DOOM2:oSongSource.clip = m_oDoom2;break;
		    case SND_LIST.SND_DUNGEON1:oSongSource.clip = m_oDungeon1;break;
		    case SND_LIST.SND_DUNGEON2:oSongSource.clip = m_oDungeon2;break;
		    case SND_LIST.SND_FOREST1:oSongSource.clip = m_oForest1;break;
		    case SND_LIST.SND_FOREST2:oSongSource.clip = m_oForest2;break;
		    case SND_LIST.SND_INTRO: oSongSource.clip = m_oIntro;break;
		    case SND_LIST.SND_MAP: oSongSource.clip = m_oMap;
				if(m_oActualAudioPlaying != null)
					m_oActualAudioPlaying.Stop();break;
		    case SND_LIST.SND_MOUNTAIN1:oSongSource.clip = m_oMountain1;break;
		    case SND_LIST.SND_MOUNTAIN2:oSongSource.clip = m_oMountain2;break;
		    case SND_LIST.SND_SEWERS1:oSongSource.clip = m_oSewers1;break;
		    case SND_LIST.SND_SEWERS2:oSongSource.clip = m_oSewers2;break;
		    case SND_LIST.SND_SWAMP1:oSongSource.clip = m_oSwamp1;break;
		    case SND_LIST.SND_SWAMP2:oSongSource.clip = m_oSwamp2;break;
		}
		oSongSource.Play();
		// Recorded after Play, so later lose and win effects and SND_MAP act on this source.
		m_oActualAudioPlaying = oSongSource;
	} 
    public static void SilenceSong()
	{
		m_oActualAudioPlaying.Stop();
	}
	
	/// <summary>
	/// Chooses the song from the level stored in DataCache and advances that band's rotation.
	/// </summary>
	public static void ContinueSong()
	{
		PlayStageSound(DataCache.getLevelSelected());
	}
	
	/// <summary>
	/// Bands of 20 levels: 1-20 forest, 21-40 cave, 41-60 mountain, 61-80 doom, 81-100 swamp,
	/// 101-120 sewers, 121-140 dungeon, 141-160 castle, 161-180 desert, 181-200 ancient, each using
	/// its own counter 0 to 9. Levels below 21, including 0 or negative values, fall into the first
	/// band. Above 200 nothing plays and the current song reference stays unchanged. Example: level
	/// 45 uses counter 2, so repeated calls play MOUNTAIN1, MOUNTAIN2, MOUNTAIN1.
	/// </summary>
	public static void PlayStageSound(int _iLevelSelected)
	{

		if (_iLevelSelected < 21)
		{
			int iNextSong = getNextIDSong(0, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_FOREST1);
			else
				PlaySong (SND_LIST.SND_FOREST2);
		}
		else if (_iLevelSelected > 20  && _iLevelSelected < 41)
		{
			int iNextSong = getNextIDSong(1, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_CAVE1);
			else
				PlaySong (SND_LIST.SND_CAVE2);
		}
		else if (_iLevelSelected > 40  && _iLevelSelected < 61)
		{
			int iNextSong = getNextIDSong(2, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_MOUNTAIN1);
			else
				PlaySong (SND_LIST.SND_MOUNTAIN2);
		}
		else if (_iLevelSelected > 60  && _iLevelSelected < 81)
		{
			int iNextSong = getNextIDSong(3, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_DOOM1);
			else
				PlaySong (SND_LIST.SND_DOOM2);
		}
		else if (_iLevelSelected > 80  && _iLevelSelected < 101)
		{
			// The else-if on 1 behaves like a plain else, since a limit of 2 only yields 0 or 1.
			int iNextSong = getNextIDSong(4, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_SWAMP1);
			else if(iNextSong == 1)
				PlaySong (SND_LIST.SND_SWAMP2);
		}
		else if (_iLevelSelected > 100  && _iLevelSelected < 121)
		{
			int iNextSong = getNextIDSong(5, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_SEWERS1);
			else if(iNextSong == 1)
				PlaySong (SND_LIST.SND_SEWERS2);
		}
		else if (_iLevelSelected > 120  && _iLevelSelected < 141)
		{
			int iNextSong = getNextIDSong(6, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_DUNGEON1);
			else if(iNextSong == 1)
				PlaySong (SND_LIST.SND_DUNGEON2);
		}
		else if (_iLevelSelected > 140  && _iLevelSelected < 161)
		{
			int iNextSong = getNextIDSong(7, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_CASTLE1);
			else if(iNextSong == 1)
				PlaySong (SND_LIST.SND_CASTLE2);
		}
		else if (_iLevelSelected > 160  && _iLevelSelected < 181)
		{
			int iNextSong = getNextIDSong(8, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_DESERT1);
			else if(iNextSong == 1)
				PlaySong (SND_LIST.SND_DESERT2);
		}
		else if (_iLevelSelected > 180  && _iLevelSelected < 201)
		{
			int iNextSong = getNextIDSong(9, 2);
			if(iNextSong == 0)
				PlaySong (SND_LIST.SND_ANCIENT1);
			else if(iNextSong == 1)
				PlaySong (SND_LIST.SND_ANCIENT2);
		}
	}
}
