/*
 * Static helpers and GameObject extension methods for the game: number, time and name formatting,
 * a stage rating from saved progress, value clamping, random sprite names, and position, scale and
 * fade effects built on the Go tween library and tk2d components. The fades act on the first
 * component an object has, checked as tk2dSprite, then tk2dTextMesh, then tk2dSlicedSprite. The
 * recursive variants walk the transform tree depth first and handle the root last. Tweens keep
 * running after a call returns, and their completion callbacks can deactivate or destroy the
 * object, so a returned reference may later be inactive or destroyed. Two generators write C# case
 * text for shield definitions to the Unity log.
 */
using System;

using UnityEngine;

/// <summary>
/// This class store all additional functions.
/// </summary>
public static class Helpers
{
	#region Convert 
	/// <summary>
	/// This function process a int and convert it into string with the format ##,###,###
	/// </summary>
	/// <param name="_iValue">the int variable</param>
	/// <returns>The final string</returns>
	public static string ProcessIntValue(int _iValue)
	{
		// Builds the digit string once, then copies its characters one by one and puts a comma
		// before each group of three counted from the right. Each branch handles one digit count,
		// tested from ten digits down to four. A value of three digits or fewer, or any negative
		// value, fails every test and falls through to the plain ToString result.
		string temp = _iValue.ToString ();
		string val = string.Empty;
		
		// Ten digits is the most an int can hold: 1234567890 becomes 1,234,567,890.
		if (_iValue > 999999999) 
		{
			val += temp[0];
			val += ",";
			val += temp[1];
			val += temp[2];
			val += temp[3];
			val += ",";
			val += temp[4];
			val += temp[5];
			val += temp[6];
			val += ",";
			val += temp[7];
			val += temp[8];
			val += temp[9];
		}
		else if (_iValue > 99999999) 
		{
			// Nine digits: 123456789 becomes 123,456,789.
			val += temp[0];
			val += temp[1];
			val += temp[2];
			val += ",";
			val += temp[3];
			val += temp[4];
			val += temp[5];
			val += ",";
			val += temp[6];
			val += temp[7];
			val += temp[8];
		}
		else if (_iValue > 9999999)
		{
			// Eight digits: 12345678 becomes 12,345,678.
			val += temp[0];
			val += temp[1];
			val += ",";
			val += temp[2];
			val += temp[3];
			val += temp[4];
			val += ",";
			val += temp[5];
			val += temp[6];
			val += temp[7];
		}
		else if (_iValue > 999999) 
		{
			// Seven digits: 1234567 becomes 1,234,567.
			val += temp[0];
			val += ",";
			val += temp[1];
			val += temp[2];
			val += temp[3];
			val += ",";
			val += temp[4];
			val += temp[5];
			val += temp[6];
		}
		else if (_iValue > 99999) 
		{
			// Six digits: 123456 becomes 123,456.
			val += temp[0];
			val += temp[1];
			val += temp[2];
			val += ",";
			val += temp[3];
			val += temp[4];
			val += temp[5];
		}
		else if (_iValue > 9999)
		{
			// Five digits: 12345 becomes 12,345.
			val += temp[0];
			val += temp[1];
			val += ",";
			val += temp[2];
			val += temp[3];
			val += temp[4];
		}
		else if (_iValue > 999)
		{
			// Four digits: 1234 becomes 1,234.
			val += temp[0];
			val += ",";
			val += temp[1];
			val += temp[2];
			val += temp[3];
		}
		else
		{
			val += temp;
		}

        return val;
	}
	#endregion

	/// <summary>
	/// Turns a level's saved progress into a display status. A negative stored value is a status
	/// code for a level not yet completed. A value of zero or more means the level is done, and the
	/// star count comes from comparing the player's stored movement count with the level's record.
	/// </summary>
	public static DEFS.STAGE_STATUS GetStageStatus(int _iLevel)
	{
		// Starts as INVISIBLE, so a negative code other than -3, -2 or -1 also yields INVISIBLE.
		DEFS.STAGE_STATUS iStatus = DEFS.STAGE_STATUS.INVISIBLE;

		// Reads the shared player data from DataCache on every call; nothing is cached here.
		PlayerData oPlayer = DataCache.getPlayerData ();
		if (oPlayer.GetLevelValue(_iLevel) < 0) 
		{
			if(oPlayer.GetLevelValue(_iLevel) == -3) iStatus = DEFS.STAGE_STATUS.INVISIBLE;
			else if(oPlayer.GetLevelValue(_iLevel) == -2) iStatus = DEFS.STAGE_STATUS.VISIBLE_UNCOMPLETED;
			else if(oPlayer.GetLevelValue(_iLevel) == -1) iStatus = DEFS.STAGE_STATUS.INVISIBLE_TO_DISCOVER;
		}
		else
		{
			// Fewer moves is better. With a record of 10, a stored count of 10 or less gives three
			// stars, 11 to 20 gives two, and 21 or more gives one.
			int iRecord = LevelsDefinitions.GetLevelRecordMovements (_iLevel);
			int iStats = oPlayer.GetLevelStatsValue (_iLevel);
			if(iStats <= iRecord) iStatus = DEFS.STAGE_STATUS.VISIBLE_COMPLETED_3_STAR;
			else if(iStats <= iRecord*2) iStatus = DEFS.STAGE_STATUS.VISIBLE_COMPLETED_2_STAR;
			else iStatus = DEFS.STAGE_STATUS.VISIBLE_COMPLETED_1_STAR;	
		}

		return iStatus;
	}

	#region Time
	/// <summary>
	/// This function process a int and convert it into string minutes and seconds, ##:##
	/// </summary>
	/// <param name="_iSeconds">the seconds</param>
	/// <returns>The final string</returns>
	public static string ProcessSeconds(int _iSeconds)
    {
        // Splits a duration into whole minutes and leftover seconds by taking away 60 until fewer
        // than 60 seconds remain, then pads each part to two digits. For 125 the loop runs twice
        // and gives 02:05, and 725 gives 12:05. Minutes past 99 print in full, so 6000 gives
        // 100:00.
        int current_seconds = _iSeconds;
        int current_minutes = 0;

        while (current_seconds > 59)
        {
            current_minutes++;
            current_seconds -= 60;
        }

        // Padding is chosen for each part separately, so four branches cover every mix of minutes
        // and seconds below ten.
        if (current_seconds < 10)
        {
            if (current_minutes < 10)
            {
                return "0" + current_minutes + ":0" + current_seconds;
            }
            return current_minutes + ":0" + current_seconds;
        }
        else
        {
            if (current_minutes < 10)
            {
                return "0" + current_minutes + ":" + current_seconds;
            }
            return current_minutes + ":" + current_seconds;
        }
    }
	#endregion
    
    /// <summary>
    /// Picks one of eight fixed display names with equal odds.
    /// </summary>
    public static string GetRandomName()
    {
        // The int overload of Random.Range leaves out the upper bound, so this draws 0 to 7.
        switch (UnityEngine.Random.Range(0, 8))
        {
            // The default label shares the first return. Without it the switch would not cover
            // every path and the method would not compile.
            case 0:
            default:
                return "Tomo";
            case 1:
                return "Lena";
            case 2:
                return "Marco";
            case 3:
                return "Ivo";
            case 4:
                return "Rita";
            case 5:
                return "Nuno";
            case 6:
                return "Elsa";
            case 7:
                return "Dario";	
        }
    }
    
    /// <summary>
    /// Shortens a name for display. A name longer than seven characters is cut to its first six. A
    /// shorter name is cut just before a space found at index 5, 4, 3 or 2, checked in that order,
    /// and comes back whole if none of those holds a space.
    /// </summary>
    public static string ProcessName(this string _sName)
    {
       
        string newName = string.Empty;
        
        // For example, a nine-letter name keeps its first six letters.
        if (_sName.Length > 7)
        {
            newName += _sName[0].ToString() + _sName[1].ToString() + _sName[2].ToString() + _sName[3].ToString() + _sName[4].ToString() + _sName[5].ToString();
            return newName;
        }
        else
        {
            // Each length check guards the index read after it, so a name of two characters or
            // fewer skips every test and is returned unchanged.
            if (_sName.Length > 5)
            {
                if (_sName[5] == ' ')
                {
                    newName += _sName[0].ToString() + _sName[1].ToString() + _sName[2].ToString() + _sName[3].ToString() + _sName[4].ToString();
                    return newName;
                }
            }
            if (_sName.Length > 4)
            {
                if (_sName[4] == ' ')
                {
                    newName += _sName[0].ToString() + _sName[1].ToString() + _sName[2].ToString() + _sName[3].ToString();
                    return newName;
                }
            }
            
            if (_sName.Length > 3)
            {
                // Trace for a seven-character name with its space at index 3: indexes 5 and 4 are
                // not spaces, this one is, so the first three characters are returned.
                if (_sName[3] == ' ')
                {
                    newName += _sName[0].ToString() + _sName[1].ToString() + _sName[2].ToString();
                    return newName;
                }
            }
            
            if (_sName.Length > 2)
            {
                if (_sName[2] == ' ')
                {
                    newName += _sName[0].ToString() + _sName[1].ToString();
                    return newName;
                }
            }
        }
        return _sName;
    }
    
    #region Values clampage
	/// <summary>
	/// Clampage for float values.
	/// </summary>
	/// <param name="_fMinValue">the minimum value</param>
	/// <param name="_fMaxValue">the maximum value</param>
	/// <param name="_fValue">the float variable to clampage</param>
	/// <returns>The final clampaged float</returns>
	public static float Clampf(float _fMinValue, float _fMaxValue, float _fValue)
	{
		// Arguments come as minimum, maximum, value, unlike Mathf.Clamp, which takes the value
		// first. The lower bound is checked first, so Clampf(0, 1, 1.5f) returns 1 and Clampf(0,
		// 1, -2f) returns 0.
		if (_fValue < _fMinValue) 
		{
			return _fMinValue;
		}

		if (_fValue > _fMaxValue) 
		{
			return _fMaxValue;
		}

		return _fValue;
	}

	/// <summary>
	/// Clampage for int values.
	/// </summary>
	/// <param name="_iMinValue">the minimum value</param>
	/// <param name="_iMaxValue">the maximum value</param>
	/// <param name="_iValue">the int variable to clampage</param>
	/// <returns>The final clampaged int</returns>
	public static int Clampi(int _iMinValue, int _iMaxValue, int _iValue)
	{
        // Same rules as Clampf for ints: Clampi(0, 10, -3) returns 0 and Clampi(0, 10, 15) returns
        // 10.
        if (_iValue < _iMinValue)
        {
            return _iMinValue;
        }

		if (_iValue > _iMaxValue) 
		{
			return _iMaxValue;
		}
		
		return _iValue;
	}
	#endregion

	#region Vector plus
	/// <summary>
	/// Function to sum two Vector3.
	/// </summary>
	/// <param name="_oVec1">the 1st Vector3</param>
	/// <param name="_oVec2">the 2nd Vector3</param>
	/// <returns>the final Vector3</returns>
	public static Vector3 PlusVector(Vector3 _oVec1, Vector3 _oVec2)
	{
		// Adds component by component: (1, 2, 3) plus (4, 5, 6) gives (5, 7, 9).
		return new Vector3 (_oVec1.x + _oVec2.x, _oVec1.y + _oVec2.y, _oVec1.z + _oVec2.z);
	}

    /// <summary>
    /// Range with int bounds leaves out the upper bound, so headSelected is 0 to 53 and the sprite
    /// number is 1 to 54. The number is padded to three digits: 7 gives HeroHead007Idle01 and 54
    /// gives HeroHead054Idle01.
    /// </summary>
    public static string GetRandomAvailableHead()
    {
        int headSelected = UnityEngine.Random.Range(0, 54);
        if (headSelected + 1 > 99) return "HeroHead" + (headSelected + 1) + "Idle01";
        if (headSelected + 1 > 9) return "HeroHead0" + (headSelected + 1) + "Idle01";
        return "HeroHead00" + (headSelected + 1) + "Idle01";
    }

    /// <summary>
    /// Here the draw is 0 to 99, so numbers run from 1 to 100. 100 needs no padding and gives
    /// HeroHelmet100Idle01, while 9 gives HeroHelmet009Idle01.
    /// </summary>
    public static string GetRandomAvailableHelmet()
    {
        int helmetSelected = UnityEngine.Random.Range(0, 100);
        if (helmetSelected + 1 > 99) return "HeroHelmet" + (helmetSelected + 1) + "Idle01";
        if (helmetSelected + 1 > 9) return "HeroHelmet0" + (helmetSelected + 1) + "Idle01";
        return "HeroHelmet00" + (helmetSelected + 1) + "Idle01";
    }
	#endregion

	#region Position
	/// <summary>
	/// The position setters return the same object so calls can be chained.
	/// </summary>
	public static GameObject SetLocalPosition(this GameObject _oObject, float _x, float _y, float _z)
	{
		_oObject.transform.localPosition = new Vector3 (_x, _y, _z);
		return _oObject;
	}

	public static GameObject SetLocalPositionX(this GameObject _oObject, float _x)
	{
		// localPosition returns a Vector3 struct by value, so one axis cannot be assigned in
		// place. A new vector is built from the other two current axes and written back whole.
		_oObject.transform.localPosition = new Vector3 (_x, _oObject.transform.localPosition.y, _oObject.transform.localPosition.z);
		return _oObject;
	}
	
	public static GameObject SetLocalPositionY(this GameObject _oObject, float _y)
	{
		_oObject.transform.localPosition = new Vector3 (_oObject.transform.localPosition.x, _y, _oObject.transform.localPosition.z);
		return _oObject;
	}
	
	public static GameObject SetLocalPositionZ(this GameObject _oObject, float _z)
	{
		_oObject.transform.localPosition = new Vector3 (_oObject.transform.localPosition.x, _oObject.transform.localPosition.y, _z);
		return _oObject;
	}
	
	#endregion

	#region Text 
	/// <summary>
	/// Sets text only when the object has a tk2dTextMesh; an object without one is returned
	/// untouched.
	/// </summary>
	public static GameObject SetText(this GameObject _oObject, string _sText)
	{
		if(_oObject.GetComponent<tk2dTextMesh>())
		{
			tk2dTextMesh oText = _oObject.GetComponent<tk2dTextMesh>();
		
			SystemLanguage eLanguage = DataCache.m_eLanguageSelected;
		
			oText.text = _sText;
		}
		return _oObject;
	}
	#endregion

	#region Scale
	/// <summary>
	/// Scale in.
	/// </summary>
	/// <returns>The GameObject itself</returns>
	public static GameObject ScaleInActive(this GameObject _oObject)
	{
		// Pops the object into view. It is activated and set to 0.8 scale, grows to 1.2 over 0.2
		// seconds, then settles to 1.0 over 0.1 seconds, 0.3 seconds in all. The method returns at
		// once while the chain plays.
		_oObject.SetActive (true);
		_oObject.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		
		// This assigns the library's static default ease, which stays set for any tween built
		// later elsewhere, not just for this chain.
		Go.defaultEaseType = GoEaseType.SineOut;
		
		GoTween oTween1 = new GoTween (_oObject.transform, 0.2f, new GoTweenConfig ().scale (new Vector3 (1.2f,1.2f,1.2f)), null);
		
		GoTween oTween2 = new GoTween (_oObject.transform, 0.1f, new GoTweenConfig ().scale (new Vector3 (1.0f, 1.0f, 1.0f)), null);
		
		// The chain runs the two tweens one after the other, not together.
		GoTweenChain oSequence = new GoTweenChain ();
		oSequence.append (oTween1).append (oTween2).play();
		
		// The chain is removed from the tween system once it finishes.
		oSequence.autoRemoveOnComplete = true;

		return _oObject;
	}

	/// <summary>
	/// Scale out.
	/// </summary>
	/// <returns>The GameObject itself</returns>
	public static GameObject ScaleOutDeactive(this GameObject _oObject)
	{
		// Reverse of ScaleInActive: the object grows to 1.2, then shrinks to 0.8, and is
		// deactivated only when the second tween completes, about 0.3 seconds after the call. The
		// scale is left at 0.8, which ScaleInActive sets again when the object is next shown.
		Go.defaultEaseType = GoEaseType.SineIn;

		GoTween oTween1 = new GoTween (_oObject.transform, 0.2f, new GoTweenConfig ().scale (new Vector3 (1.2f,1.2f,1.2f)), null);

		// Deactivation sits in the completion callback of the last tween, so the object stays
		// visible for the whole shrink.
		GoTween oTween2 = new GoTween (_oObject.transform, 0.1f, new GoTweenConfig ().scale (new Vector3 (0.8f,0.8f,0.8f)), (AbstractGoTween oAbstractTween) => 
			{
				_oObject.SetActive(false);
			});

		GoTweenChain oSequence = new GoTweenChain ();
		oSequence.append (oTween1).append (oTween2).play();
		
		oSequence.autoRemoveOnComplete = true;

		return _oObject;
	}
	
	/// <summary>
	/// Scale out.
	/// </summary>
	/// <returns>The GameObject to destroy</returns>
	public static GameObject ScaleOutDestroy(this GameObject _oObject)
	{
		// Same motion as ScaleOutDeactive, but the completion callback destroys the object. After
		// about 0.3 seconds the returned reference points to a destroyed object.
		Go.defaultEaseType = GoEaseType.SineIn;
		
		GoTween oTween1 = new GoTween (_oObject.transform, 0.2f, new GoTweenConfig ().scale (new Vector3 (1.2f,1.2f,1.2f)), null);
		
		GoTween oTween2 = new GoTween (_oObject.transform, 0.1f, new GoTweenConfig ().scale (new Vector3 (0.8f,0.8f,0.8f)), (AbstractGoTween oAbstractTween) => 
		                               {                                                    
			UnityEngine.Object.Destroy (_oObject);
		});
		
		GoTweenChain oSequence = new GoTweenChain ();
		oSequence.append (oTween1).append (oTween2).play();
		
		oSequence.autoRemoveOnComplete = true;
		
		return _oObject;
	}
	

	#endregion

	#region Move
	/// <summary>
	/// Tweens local x and y to the given values over _fTime seconds. Local z keeps the value it has
	/// at call time.
	/// </summary>
	public static GameObject MoveTo(this GameObject _oObject, float _x, float _y, float _fTime)
	{
		Go.addTween(new GoTween(_oObject.transform, _fTime, new GoTweenConfig().localPosition (new Vector3(_x, _y, _oObject.transform.localPosition.z))));
		return _oObject;
	}
	#endregion

	#region Destroy
	/// <summary>
	/// Fades alpha to 0 over 0.3 seconds while keeping red, green and blue, then destroys the
	/// object from the completion callback. An inactive object is neither faded nor destroyed. Only
	/// the first component found is faded.
	/// </summary>
	public static GameObject FadeOutDestroy(this GameObject _oObject, float _fTime = 0.3f)
	{
		// activeSelf reads only this object's own flag, so an object marked active under an
		// inactive parent still gets the tween.
		if(_oObject.activeSelf)
		{
			if(_oObject.GetComponent<tk2dSprite>())
			{
				Color color_temp = _oObject.GetComponent<tk2dSprite>().color;
				_oObject.GetComponent<tk2dSprite>().color = new Color (color_temp.r, color_temp.g, color_temp.b, color_temp.a);

				// The target color is built from the color read before the tween, so only alpha
				// changes: a red sprite at alpha 1 ends red at alpha 0.
				GoTween oFadeOut = new GoTween (_oObject.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (color_temp.r, color_temp.g, color_temp.b, 0), false), ((AbstractGoTween c) => 
				                                                                                                                                                                                             {
					UnityEngine.Object.Destroy(_oObject);
				}));
				
				Go.addTween (oFadeOut);
			}
			else if(_oObject.GetComponent<tk2dTextMesh>())
			{
				Color color_temp = _oObject.GetComponent<tk2dTextMesh>().color;
				_oObject.GetComponent<tk2dTextMesh>().color = new Color (color_temp.r, color_temp.g, color_temp.b, color_temp.a);

				GoTween oFadeOut = new GoTween (_oObject.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (color_temp.r, color_temp.g, color_temp.b, 0), false), ((AbstractGoTween c) => 
				                                                                                              {
					UnityEngine.Object.Destroy(_oObject);
				}));
				
				Go.addTween (oFadeOut);
			}
			else if(_oObject.GetComponent<tk2dSlicedSprite>())
			{
				Color color_temp = _oObject.GetComponent<tk2dSlicedSprite>().color;
				_oObject.GetComponent<tk2dSlicedSprite>().color = new Color (color_temp.r, color_temp.g, color_temp.b, color_temp.a);

				GoTween oFadeOut = new GoTween (_oObject.GetComponent<tk2dSlicedSprite>(), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (color_temp.r, color_temp.g, color_temp.b, 0), false), ((AbstractGoTween c) => 
				                                                                                                                  {
					UnityEngine.Object.Destroy(_oObject);
				}));
				
				Go.addTween (oFadeOut);
			}
			else
			{
				GoTween oFadeOut = new GoTween (_oObject, 0.3f, new GoTweenConfig ().colorProp ("color", new Color (1, 1, 1, 0), false), ((AbstractGoTween c) => 
				                                                                    {
					UnityEngine.Object.Destroy(_oObject);
				}));
				
				Go.addTween (oFadeOut);
			}
        }
		
		return _oObject;
    }

	/// <summary>
	/// Fades and destroys a whole hierarchy. Each child is handled, then its own subtree, depth
	/// first, and the root comes last. Each object fades on its own tween and destroys itself when
	/// that tween completes, and destroying the root also removes any children still under it.
	/// </summary>
	public static GameObject FadeOutDestroyRecursive(this GameObject _oObject)
	{
        // The destroys run from tween callbacks after this loop ends, so the children being walked
        // are not removed during the walk.
        foreach (Transform child in _oObject.transform)
        {
            FadeOutDestroy(child.gameObject);
            RecursiveFadeOutDestroy(child.gameObject);
        }

        // An inactive root is skipped, while its active children still fade and are destroyed.
        if (_oObject.activeSelf)
            FadeOutDestroy(_oObject);

        return _oObject;
	}
	
	/// <summary>
	/// Visits every descendant depth first without touching the object passed in, which its caller
	/// handles.
	/// </summary>
	private static void RecursiveFadeOutDestroy(GameObject _oObject)
	{
        foreach (Transform child in _oObject.transform)
        {
            FadeOutDestroy(child.gameObject);
            RecursiveFadeOutDestroy(child.gameObject);
        }
	}

    /// <summary>
    /// Fades alpha to 0 over 0.3 seconds and leaves the object active and in place. Only the three
    /// tk2d component types are handled. An object with none of them, or an inactive one, is
    /// returned unchanged.
    /// </summary>
    public static GameObject FadeOut(this GameObject _oObject, float _fTime = 0.3f)
    {
        if (_oObject.activeSelf)
        {
            if (_oObject.GetComponent<tk2dSprite>())
            {
                Color color_temp = _oObject.GetComponent<tk2dSprite>().color;
                _oObject.GetComponent<tk2dSprite>().color = new Color(color_temp.r, color_temp.g, color_temp.b, color_temp.a);

                GoTween oFadeOut = new GoTween(_oObject.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 0)), null);

                Go.addTween(oFadeOut);
            }
            else if (_oObject.GetComponent<tk2dTextMesh>())
            {
                Color color_temp = _oObject.GetComponent<tk2dTextMesh>().color;
                _oObject.GetComponent<tk2dTextMesh>().color = new Color(color_temp.r, color_temp.g, color_temp.b, color_temp.a);

                GoTween oFadeOut = new GoTween(_oObject.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 0)), null);

                Go.addTween(oFadeOut);
            }
            else if (_oObject.GetComponent<tk2dSlicedSprite>())
            {
                Color color_temp = _oObject.GetComponent<tk2dSlicedSprite>().color;
                _oObject.GetComponent<tk2dSlicedSprite>().color = new Color(color_temp.r, color_temp.g, color_temp.b, color_temp.a);

                GoTween oFadeOut = new GoTween(_oObject.GetComponent<tk2dSlicedSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 0)), null);

                Go.addTween(oFadeOut);
            }
        }

        return _oObject;
    }

    /// <summary>
    /// Like FadeOutDestroy, but the completion callback deactivates the object instead. Alpha stays
    /// at 0 afterwards. FadeIn and FadeInActive set alpha to 0 and tween it back to 1, so they pair
    /// with this method.
    /// </summary>
    public static GameObject FadeOutDeactive(this GameObject _oObject, float _fTime = 0.3f)
    {
        if (_oObject.activeSelf)
        {
            if (_oObject.GetComponent<tk2dSprite>())
            {
                Color color_temp = _oObject.GetComponent<tk2dSprite>().color;
                _oObject.GetComponent<tk2dSprite>().color = new Color(color_temp.r, color_temp.g, color_temp.b, color_temp.a);

                GoTween oFadeOut = new GoTween(_oObject.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 0), false), ((AbstractGoTween c) =>
                {
                    _oObject.SetActive(false);
                }));

                Go.addTween(oFadeOut);
            }
            else if (_oObject.GetComponent<tk2dTextMesh>())
            {
                Color color_temp = _oObject.GetComponent<tk2dTextMesh>().color;
                _oObject.GetComponent<tk2dTextMesh>().color = new Color(color_temp.r, color_temp.g, color_temp.b, color_temp.a);

                GoTween oFadeOut = new GoTween(_oObject.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 0), false), ((AbstractGoTween c) =>
                {
                    _oObject.SetActive(false);
                }));

                Go.addTween(oFadeOut);
            }
            else if (_oObject.GetComponent<tk2dSlicedSprite>())
            {
                Color color_temp = _oObject.GetComponent<tk2dSlicedSprite>().color;
                _oObject.GetComponent<tk2dSlicedSprite>().color = new Color(color_temp.r, color_temp.g, color_temp.b, color_temp.a);

                GoTween oFadeOut = new GoTween(_oObject.GetComponent<tk2dSlicedSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 0), false), ((AbstractGoTween c) =>
                {
                    _oObject.SetActive(false);
                }));

                Go.addTween(oFadeOut);
            }
            else
            {
                GoTween oFadeOut = new GoTween(_oObject, 0.3f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0), false), ((AbstractGoTween c) =>
                {
                    _oObject.SetActive(false);
                }));

                Go.addTween(oFadeOut);
            }
        }

        return _oObject;
    }

    /// <summary>
    /// Recursive form of FadeOut: children and their subtrees first, depth first, then the root if
    /// it is active. Nothing is deactivated or destroyed.
    /// </summary>
    public static GameObject FadeOutRecursive(this GameObject _oObject)
    {
        foreach (Transform child in _oObject.transform)
        {
            FadeOut(child.gameObject);
            RecursiveFadeOut(child.gameObject);
        }

        if(_oObject.activeSelf)
		    FadeOut(_oObject);

        return _oObject;
    }

    /// <summary>
    /// Walks every descendant of the given object, but not the object itself.
    /// </summary>
    private static void RecursiveFadeOut(GameObject _oObject)
	{
        foreach (Transform child in _oObject.transform)
        {
            FadeOut(child.gameObject);
            RecursiveFadeOut(child.gameObject);
        }
	}

    /// <summary>
    /// Recursive form of FadeOutDeactive. Each active descendant fades and then deactivates in its
    /// own callback, and the root goes last. Once the root is deactivated, its whole subtree is
    /// hidden whatever the children's own flags are.
    /// </summary>
    public static GameObject FadeOutRecursiveDeactive(this GameObject _oObject)
    {
        foreach (Transform child in _oObject.transform)
        {
            FadeOutDeactive(child.gameObject);
            RecursiveFadeOutDeactive(child.gameObject);
        }

        if (_oObject.activeSelf)
            FadeOutDeactive(_oObject);

        return _oObject;
    }

    /// <summary>
    /// Descendants only; the caller handles the top object.
    /// </summary>
    private static void RecursiveFadeOutDeactive(GameObject _oObject)
    {
        foreach (Transform child in _oObject.transform)
        {
            FadeOutDeactive(child.gameObject);
            RecursiveFadeOutDeactive(child.gameObject);
        }
    }
	#endregion

	#region FadeIn
    /// <summary>
    /// Sets alpha to 0 at once, then tweens it to 1 over 0.3 seconds, keeping red, green and blue.
    /// The end alpha is 1 whatever it was before, so a sprite that started at 0.5 finishes fully
    /// opaque. An inactive object, or one without any of the three tk2d components, is left alone.
    /// </summary>
    public static GameObject FadeIn(this GameObject _oObject)
    {
        if (_oObject.activeSelf)
        {
            if (_oObject.GetComponent<tk2dSprite>())
            {
                Color color_temp = _oObject.GetComponent<tk2dSprite>().color;
                _oObject.GetComponent<tk2dSprite>().color = new Color(color_temp.r, color_temp.g, color_temp.b, 0);

                Go.addTween(new GoTween(_oObject.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 1))));
            }
            else if (_oObject.GetComponent<tk2dTextMesh>())
            {
                Color color_temp = _oObject.GetComponent<tk2dTextMesh>().color;
                _oObject.GetComponent<tk2dTextMesh>().color = new Color(color_temp.r, color_temp.g, color_temp.b, 0);

                Go.addTween(new GoTween(_oObject.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 1))));
            }
            else if (_oObject.GetComponent<tk2dSlicedSprite>())
            {
                Color color_temp = _oObject.GetComponent<tk2dSlicedSprite>().color;
                _oObject.GetComponent<tk2dSlicedSprite>().color = new Color(color_temp.r, color_temp.g, color_temp.b, 0);

                Go.addTween(new GoTween(_oObject.GetComponent<tk2dSlicedSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(color_temp.r, color_temp.g, color_temp.b, 1))));
            }
        }
        return _oObject;
    }

	/// <summary>
	/// Activates the object first so the fade below can run. With FadeOutDeactive it forms a hide
	/// and show pair.
	/// </summary>
	public static GameObject FadeInActive(this GameObject _oObject)
	{
		_oObject.SetActive (true);

		if(_oObject.activeSelf)
		{	
			if(_oObject.GetComponent<tk2dSprite>())
			{
				Color color_temp = _oObject.GetComponent<tk2dSprite>().color;
				_oObject.GetComponent<tk2dSprite>().color = new Color (color_temp.r, color_temp.g, color_temp.b, 0);

				Go.addTween(new GoTween (_oObject.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (color_temp.r, color_temp.g, color_temp.b, 1))));
			}
			else if(_oObject.GetComponent<tk2dTextMesh>())
			{
				Color color_temp = _oObject.GetComponent<tk2dTextMesh>().color;
				_oObject.GetComponent<tk2dTextMesh>().color = new Color (color_temp.r, color_temp.g, color_temp.b, 0);
				
				Go.addTween(new GoTween (_oObject.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (color_temp.r, color_temp.g, color_temp.b, 1))));
			}
			else if(_oObject.GetComponent<tk2dSlicedSprite>())
			{
				Color color_temp = _oObject.GetComponent<tk2dSlicedSprite>().color;
				_oObject.GetComponent<tk2dSlicedSprite>().color = new Color (color_temp.r, color_temp.g, color_temp.b, 0);
				
				Go.addTween(new GoTween (_oObject.GetComponent<tk2dSlicedSprite>(), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (color_temp.r, color_temp.g, color_temp.b, 1))));
			}
		}

		return _oObject;
    }

	/// <summary>
	/// When DataCache.SLOW_DEVICE is set, no fade starts and every object keeps its current alpha;
	/// the tree is still walked.
	/// </summary>
	public static GameObject FadeInRecursive(this GameObject _oObject)
	{
		foreach(Transform child in _oObject.transform)
		{
			if(!DataCache.SLOW_DEVICE) 
			{
				FadeIn(child.gameObject);
			}
			RecursiveFadeIn(child.gameObject);
		}

		if(_oObject.activeSelf && !DataCache.SLOW_DEVICE)
			FadeIn (_oObject);

		return _oObject;
	}

	/// <summary>
	/// Activation happens inside FadeInActive, so on a slow device, where that call is skipped,
	/// this method activates neither the children nor the root.
	/// </summary>
	public static GameObject FadeInRecursiveActive(this GameObject _oObject)
	{
		foreach(Transform child in _oObject.transform)
		{
			if(!DataCache.SLOW_DEVICE) FadeInActive(child.gameObject);
			RecursiveFadeInActive(child.gameObject);
		}
		
		if(_oObject.activeSelf && !DataCache.SLOW_DEVICE)
			FadeInActive(_oObject);
		
		return _oObject;
	}

	/// <summary>
	/// Depth first over descendants, checking the slow-device flag for each object.
	/// </summary>
	private static void RecursiveFadeIn(GameObject _oObject)
	{
		foreach(Transform child in _oObject.transform) 
		{
			if(!DataCache.SLOW_DEVICE) FadeIn(child.gameObject);
			RecursiveFadeIn(child.gameObject);
		}
	}

	/// <summary>
	/// Descendants only, with the same slow-device rule as FadeInRecursiveActive.
	/// </summary>
	private static void RecursiveFadeInActive(GameObject _oObject)
	{
		foreach(Transform child in _oObject.transform)
		{
			if(!DataCache.SLOW_DEVICE) FadeInActive(child.gameObject);
			RecursiveFadeInActive(child.gameObject);
		}
	}
	#endregion

	#region Log generators for weapons 
	/// <summary>
	/// Writes 104 lines of C# case text to the Unity log, giving each shield index from 0 to 103 a
	/// random pair of modifier types. No game data changes; the logged text is the only result.
	/// </summary>
	public static void GenerateWeaponsLog()
	{
		// The type is fixed, so each line uses the SHIELDS_DEF.SHIELD prefix.
		WeaponsDefinitions.WEAPONS_TYPES eType = WeaponsDefinitions.WEAPONS_TYPES.SHIELDS;
		string text_final_log = string.Empty;
		
		for (int x = 0; x < 104; ++x) 
		{
			string text_final_log_segment = string.Empty;
			
			string text_class = string.Empty;

            if (eType == WeaponsDefinitions.WEAPONS_TYPES.ARMORS) text_class = "BODIES_DEF.ARMOR";
			else if(eType == WeaponsDefinitions.WEAPONS_TYPES.HELMETS) text_class = "HELMETS_DEF.HELMET";
            else if (eType == WeaponsDefinitions.WEAPONS_TYPES.SHIELDS) text_class = "SHIELDS_DEF.SHIELD";
            else text_class = "WEAPONS_DEF.WEAPON";
            // The index is padded to three digits: 5 gives _005, 42 gives _042 and 103 gives _103.
            if (x > 100) text_final_log_segment = "case " + text_class + "_" + x + ": ";
			else if(x > 10) text_final_log_segment = "case " + text_class + "_0" + x + ": ";
			else text_final_log_segment = "case " + text_class + "_00" + x + ": ";
			
			string text_skill = "return new DEFS.MODIFICABLE_TYPES[2]{DEFS.MODIFICABLE_TYPES.";
			
			// Range(0, 25) yields 0 to 24. Each block of five cases maps to one base stat, so each
			// of the five has a one-in-five chance.
			int type = UnityEngine.Random.Range(0, 25);
			switch(type)
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			default:
				text_skill += "MOD_ATTACK,";
				break;
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
				text_skill += "MOD_MAGIC,";
				break;
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
				text_skill += "MOD_MANA,";
				break;
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
				text_skill += "MOD_DEFENSE,";
				break;
			case 20:
			case 21:
			case 22:
			case 23:
			case 24:
				text_skill += "MOD_HEALTH,";
				break;
			}

			text_skill += "DEFS.MODIFICABLE_TYPES.";
			
			// Range(1, 75) yields 1 to 74. Values 1 to 32 each name one modifier, 33 to 40 pick
			// one of four elements, and 41 to 74, which is 34 of the 74 values, give NONE.
			int type2 = UnityEngine.Random.Range(1, 75);
			switch(type2)
			{
			case 1:
				text_skill += "MOD_ATTACK_PER};";
				break;
			case 2:
				text_skill += "MOD_MAGIC_PER};";
				break;
			case 3:
				text_skill += "MOD_MANA_PER};";
				break;
			case 4:
				text_skill += "MOD_DEFENSE_PER};";
				break;
			case 5:
				text_skill += "MOD_HEALTH_PER};";
				break;
			case 6:
				text_skill += "MOD_FIRE_PER};";
				break;
			case 7:
				text_skill += "MOD_EARTH_PER};";
				break;
			case 8:
				text_skill += "MOD_WATER_PER};";
				break;
			case 9:
				text_skill += "MOD_AIR_PER};";
				break;
			case 10:
				text_skill += "MOD_EXPERIENCE};";
				break;
			case 11:
				text_skill += "MOD_COINS_PERCENT};";
				break;
			case 12:
				text_skill += "MOD_CHEST_LUCKY};";
				break;
			case 13:
				text_skill += "MOD_ENEMY_LIFE};";
				break;
			case 14:
				text_skill += "MOD_ENEMY_POWER};";
				break;
			case 15:
				text_skill += "MOD_ENEMY_VELOCITY};";
				break;
			case 16:
				text_skill += "MOD_ENEMY_DEFENSE};";
				break;
			case 17:
				text_skill += "MOD_MORE_JEWELS_ATTACK};";
				break;
			case 18:
				text_skill += "MOD_MORE_JEWELS_MAGIC};";
				break;
			case 19:
				text_skill += "MOD_MORE_JEWELS_MANA};";
				break;
			case 20:
				text_skill += "MOD_MORE_JEWELS_DEFENSE};";
				break;
			case 21:
				text_skill += "MOD_MORE_JEWELS_HEALTH};";
				break;
			case 22:
				text_skill += "MOD_MORE_JEWELS_FIRE};";
				break;
			case 23:
				text_skill += "MOD_MORE_JEWELS_EARTH};";
				break;
			case 24:
				text_skill += "MOD_MORE_JEWELS_WATER};";
				break;
			case 25:
				text_skill += "MOD_MORE_JEWELS_AIR};";
				break;
			case 26:
				text_skill += "MOD_MORE_JEWELS_COINS};";
				break;
			case 27:
				text_skill += "MOD_MORE_FETCH};";
				break;
			case 28:
				text_skill += "MOD_MORE_MULTIPLES};";
				break;
			case 29:
				text_skill += "MOD_MORE_BOMBS};";
				break;
			case 30:
				text_skill += "MOD_LESS_CURSES};";
				break;
			case 31:
				text_skill += "MOD_WEAKER_TOTEM};";
				break;
			case 32:
				text_skill += "MOD_VAMPIRIC_WEAPON};";
				break;
			case 33:
			case 34:
			case 35:
			case 36:
			case 37:
			case 38:
			case 39:
			case 40:
				
				// A second draw from 0 to 3 picks the element with equal odds, so each element has
				// an overall chance of 2 in 74.
				int type3 = UnityEngine.Random.Range(0, 4);
				switch(type3)
				{
				case 0:
					text_skill += "MOD_FIRE};";
					break;
				case 1:
					text_skill += "MOD_EARTH};";
					break;
				case 2:
					text_skill += "MOD_WATER};";
					break;
				case 3:
					text_skill += "MOD_AIR};";
					break;
				}
				break;
			default:
				text_skill += "NONE};";
				break;
			}
			
			// A finished line looks like: case SHIELDS_DEF.SHIELD_042: return new
			// DEFS.MODIFICABLE_TYPES[2]{DEFS.MODIFICABLE_TYPES.MOD_MAGIC,DEFS.MODIFICABLE_TYPES.NONE};
			text_final_log_segment += text_skill;
			
			text_final_log += (text_final_log_segment + "\n");
		}
		
		UnityEngine.Debug.Log (text_final_log);
	}

    /// <summary>
    /// Writes 104 lines of case text to the log, giving two stat amounts for each shield based on
    /// the modifier pair that WeaponsDefinitions.GetWeaponSkill returns. Two running values carry
    /// over between loop passes: one for flat stat and element amounts, one for percentage-style
    /// amounts. Each time a value is printed it is replaced by a new random one scaled by the
    /// current index, so the number printed on a line was drawn on an earlier matching pass.
    /// </summary>
    public static void GenerateWeaponStats()
    {
        string text_skill = string.Empty;

        WeaponsDefinitions.WEAPONS_TYPES eType = WeaponsDefinitions.WEAPONS_TYPES.SHIELDS;
        // Starting values, used the first time each kind of amount is printed.
        int currentModIncreaseStatic = 2;
        float currentModIncreasePer = 1;
        for (int x = 0; x < 104; ++x)
        {
            string text_final_log_segment = string.Empty;

            string text_class = string.Empty;

            if (eType == WeaponsDefinitions.WEAPONS_TYPES.ARMORS) text_class = "BODIES_DEF.ARMOR";
            else if (eType == WeaponsDefinitions.WEAPONS_TYPES.HELMETS) text_class = "HELMETS_DEF.HELMET";
            else if (eType == WeaponsDefinitions.WEAPONS_TYPES.SHIELDS) text_class = "SHIELDS_DEF.SHIELD";
            else text_class = "WEAPONS_DEF.WEAPON";

            // The printed index is x + 1, so lines run from _001 to _104; x = 50 gives _051.
            if (x < 10) text_final_log_segment = "case " + text_class + "_00" + (x + 1) + ": ";
            else if(x < 100) text_final_log_segment = "case " + text_class + "_0" + (x + 1) + ": ";
            else text_final_log_segment = "case " + text_class + "_" + (x + 1) + ": ";

            string text_skill_stat_mod = "return new int[2]{";

            // Skills are read for eType and index x, matching the class name the line prints.
            switch (WeaponsDefinitions.GetWeaponSkill(x, eType, 0))
            {
                case DEFS.MODIFICABLE_TYPES.MOD_ATTACK:
                case DEFS.MODIFICABLE_TYPES.MOD_MAGIC:
                case DEFS.MODIFICABLE_TYPES.MOD_MANA:
                case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE:
                case DEFS.MODIFICABLE_TYPES.MOD_HEALTH:
                    text_skill_stat_mod += currentModIncreaseStatic;
                    // For index x, the next flat amount is x plus a draw from 0 up to half of x,
                    // rounded down and with the top left out: at x = 10 that gives 10 to 14. At x
                    // = 0 or 1 the bounds are equal, Unity returns the lower bound, and the amount
                    // is just x.
                    currentModIncreaseStatic = x + UnityEngine.Random.Range(0, (int)(x * 0.5f));
                    break;
            }

            text_skill_stat_mod += ",";

            switch (WeaponsDefinitions.GetWeaponSkill(x, eType, 1))
            {
                case DEFS.MODIFICABLE_TYPES.MOD_FIRE:
                case DEFS.MODIFICABLE_TYPES.MOD_EARTH:
                case DEFS.MODIFICABLE_TYPES.MOD_WATER:
                case DEFS.MODIFICABLE_TYPES.MOD_AIR:
                    // Elements share the running flat amount with the base stats. When both slots
                    // print, this slot shows the value just drawn for this same index.
                    text_skill_stat_mod += currentModIncreaseStatic;
                    currentModIncreaseStatic = x + UnityEngine.Random.Range(0, (int)(x * 0.5f));
                    break;
                case DEFS.MODIFICABLE_TYPES.MOD_ATTACK_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_MAGIC_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_MANA_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_HEALTH_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_WATER_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_AIR_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_EXPERIENCE:
                case DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT:
                case DEFS.MODIFICABLE_TYPES.MOD_CHEST_LUCKY:
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE:
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_POWER:
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY:
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_DEFENSE:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_ATTACK:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MAGIC:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MANA:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_DEFENSE:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_HEALTH:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_COINS:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_FETCH:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_MULTIPLES:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_BOMBS:
                case DEFS.MODIFICABLE_TYPES.MOD_LESS_CURSES:
                case DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM:
                case DEFS.MODIFICABLE_TYPES.MOD_VAMPIRIC_WEAPON:
                    // The percentage amount is cut to an int when printed, so 3.9 prints as 3.
                    text_skill_stat_mod += (int)currentModIncreasePer;
                    // At x = 20 the new amount is 1 + 2 plus a float draw between 3 and 8, so
                    // about 6 to 11.
                    currentModIncreasePer = 1 + x * 0.1f + UnityEngine.Random.Range(1 + x * 0.1f, x * 0.4f);
                    break;
                default:
                    // Any other modifier, NONE included, prints 0 in the second slot.
                    text_skill_stat_mod += 0;
                    break;
            }

            text_skill_stat_mod += "}";

            text_final_log_segment += text_skill_stat_mod;

            // Each line ends with a semicolon after the closing brace, for example case
            // SHIELDS_DEF.SHIELD_011: return new int[2]{12,0};
            text_skill += (text_final_log_segment + ";\n");

            
        }

        Debug.Log(text_skill);
    }
	#endregion

	/// <summary>
	/// Treats each char as one byte, keeping only its low eight bits, and decodes the bytes as
	/// UTF-8. Text whose UTF-8 bytes were stored one byte per character turns back into the
	/// intended characters: the two chars 0xC3 and 0xA9 become é. A char above 0xFF loses its high
	/// bits, and byte runs that are not valid UTF-8 come out as the replacement character.
	/// </summary>
	public static string DecodeFromUtf8(this string utf8String)
	{
		// copy the string as UTF-8 bytes.
		byte[] utf8Bytes = new byte[utf8String.Length];
		for (int i=0;i<utf8String.Length;++i) 
		{
			utf8Bytes[i] = (byte)utf8String[i];
		}
		return System.Text.Encoding.UTF8.GetString(utf8Bytes, 0, utf8Bytes.Length);
	}
}
