/*
 * Builds a panel of player statistics and scrolls it upward in a loop. Reload destroys any rows
 * left from an earlier call. It reads counters from the PlayerData that DataCache.getPlayerData
 * returns, plus a few totals it works out itself. For each statistic it creates a StatsText prefab
 * under this object, writes a label in the language held by DataCache.m_eLanguageSelected, and
 * appends the row to oTextList. Update then moves every listed row up each frame and sends a row
 * that passes the top back below the bottom. RemovePanel fades the panel out and hides it after a
 * short delay, and Reload must run before Update first does.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This component sits on the panel object, and the rows it creates become that object's children.
/// Unity calls Update each frame only while the object and component are active. Hiding the panel
/// through Deactive therefore also stops the scrolling.
/// </summary>
public class Statistics : MonoBehaviour {

	/// <summary>
	/// Holds the rows made by the latest Reload, in display order. A row's index sets its starting
	/// height as 30 - 6 * index. The list length sets where Update puts rows back after they scroll
	/// off the top. The field stays null until the first Reload.
	/// </summary>
	List<GameObject> oTextList;
	
	/// <summary>
	/// Nothing is set up here. oTextList stays null until Reload builds the rows.
	/// </summary>
	public Statistics()
	{

	}

	/// <summary>
	/// Rebuilds the whole panel from current data and can be called again to refresh it. Each row
	/// goes through the same four steps: create the prefab, parent it to this object, set its text
	/// for the selected language, and append it to oTextList. Positions are given only at the end,
	/// once all rows exist. Inserting, removing or moving a block therefore shifts the height of
	/// every row after it.
	/// </summary>
	public void Reload()
	{
		// On a second or later call, the rows from the previous call are destroyed first. Without
		// this, each refresh would stack a new set of rows on top of the old ones, which would
		// still be children of the panel.
		if(oTextList != null)
		{
			for(int i=0; i<oTextList.Count; i++)
			{
				// Unity defers Destroy until the end of the current frame. The old rows stay
				// visible until then, even though the list that held them is dropped right away.
				GameObject.Destroy(oTextList[i]);
			}

			// Dropping the old list means Update only walks the rows built below and never touches
			// the destroyed ones.
			oTextList = null;
		}


		// Every row below reads through this same PlayerData reference. Each text holds the value
		// as it was when read, so later changes appear only after another Reload.
		PlayerData oData = DataCache.getPlayerData();

		// The capacity of 32 is only a starting size. The method appends more rows than that, so
		// the list grows once along the way.
		oTextList = new List<GameObject>(32);
		// This variable is reused for every row. Each block points it at a new instance, and after
		// that the previous row is reachable only through oTextList.
		GameObject oText = null;

		// Row 0, levels played. Every row loads the same prefab by its path through
		// Resources.Load. The cast to GameObject requires the asset at Prefabs/StatsText to be a
		// GameObject prefab, or the cast throws.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		// Parenting makes the row move and deactivate with the panel. It also places the row
		// inside the hierarchy passed to FadeInRecursive and FadeOutRecursive. The local position
		// set at the end of Reload is measured in this object's space.
		oText.transform.parent = gameObject.transform;

		// Spanish, French, German and Russian each have their own label. Every other
		// SystemLanguage value, English included, falls to the default branch. Each later row
		// repeats this switch, so adding a language means adding a case to every one of them.
		switch( DataCache.m_eLanguageSelected )
		{
		
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Niveles jugados: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_PLAYED)));
			break;
			
		case SystemLanguage.French:
			// The French labels keep a space before the colon, as the other French rows below also
			// do.
			Helpers.SetText(oText, "Niveaux joués : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_PLAYED)));
			break;
			
		case SystemLanguage.German:	
			Helpers.SetText(oText, "Ebenen gespielt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_PLAYED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Сыграно уровней: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_PLAYED)));
			break;
			
		default:
			// The number part is the same in every branch; only the prefix text changes with the
			// language.
			Helpers.SetText(oText, "Levels played: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_PLAYED)));
			break;
		}

		// The order of appends is the display order. This row gets index 0 and starts at y = 30.
		oTextList.Add(oText);

		// Row 1 starts at y = 24, one 6-unit step below row 0. A block's place in this method is
		// its place on screen.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Niveles ganados: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_WIN)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Niveaux gagnés : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_WIN)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Ebenen gewonnen: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_WIN)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Выиграно уровней: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_WIN)));
			break;
			
		default:
			Helpers.SetText(oText, "Levels win: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_WIN)));
			break;
		}

		oTextList.Add(oText);

		// Row 2, y = 18. Rows 2 to 14 all read a counter through GetAchievementsDataValue, each
		// with its own DEFS.ACHIEVEMENTS_LIST_DATA key. Only the key and the label prefixes change
		// between these blocks.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
	
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Niveles perdidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE)));
			break;

		case SystemLanguage.French:
			Helpers.SetText(oText, "Niveaux perdus : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Ebenen verloren: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Проиграно уровней: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE)));
			break;

		default:
			Helpers.SetText(oText, "Levels lose: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE)));
			break;
		}

		oTextList.Add(oText);

		// Row 3, y = 12. Rows up to index 4 start above the panel origin, and row 5 sits exactly
		// at y = 0.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Enemigos derrotados: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENEMIES_DEFEATED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Ennemis vaincus : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENEMIES_DEFEATED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Feinde besiegt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENEMIES_DEFEATED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Побеждено врагов: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENEMIES_DEFEATED)));
			break;

		default:
			Helpers.SetText(oText, "Enemies defeated: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENEMIES_DEFEATED)));
			break;
		}

		oTextList.Add(oText);

		// Row 4, y = 6. The wording differs between languages, but every branch shows the same
		// A_FETCH_FOUND counter.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Objetos busqueda: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_FETCH_FOUND)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Objets trouvés : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_FETCH_FOUND)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Sachen gefunden: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_FETCH_FOUND)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Найдено предметов: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_FETCH_FOUND)));
			break;

		default:
			Helpers.SetText(oText, "Fetch found: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_FETCH_FOUND)));
			break;
		}

		oTextList.Add(oText);

		// Row 5 starts at y = 0, the panel's local origin. At 0.1 per frame it needs about 420
		// frames to pass the 42 limit in Update.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Tótems destruidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTEMS_REMOVED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Totems détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTEMS_REMOVED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Totems zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTEMS_REMOVED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено тотемов: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTEMS_REMOVED)));
			break;

		default:
			Helpers.SetText(oText, "Totems destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTEMS_REMOVED)));
			break;
		}

		oTextList.Add(oText);

		// Row 6, y = -6, is the first row that starts below the origin. The number comes from the
		// A_JEWELS_DESTROYED key, even though every label speaks of blocks; the key decides what
		// is shown.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Bloques destruidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_JEWELS_DESTROYED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Blocs détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_JEWELS_DESTROYED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Blöcke zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_JEWELS_DESTROYED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено блоков: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_JEWELS_DESTROYED)));
			break;
			
		default:
			Helpers.SetText(oText, "Blocks destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_JEWELS_DESTROYED)));
			break;
		}

		oTextList.Add(oText);

		// Rows 7 to 11, from y = -12 down to -36, show one block counter each: attack, magic,
		// defense, health and mana. Each has its own achievements key.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Bloques ataque destruidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Blocs d'attaque détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Angriffsblöcke zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено блоков атаки: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS)));
			break;
			
		default:
			Helpers.SetText(oText, "Attack blocks destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS)));
			break;
		}

		oTextList.Add(oText);

		// Row 8, y = -18, is the magic block counter from A_MAGIC_JEWELS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Bloques mágicos destruidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAGIC_JEWELS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Blocs de magie détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAGIC_JEWELS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Zauberblöcke zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAGIC_JEWELS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено магических блоков: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAGIC_JEWELS)));
			break;
			
		default:
			Helpers.SetText(oText, "Magic blocks destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAGIC_JEWELS)));
			break;
		}

		oTextList.Add(oText);

		// Row 9, y = -24, is the defense block counter from A_DEFENSE_JEWELS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Bloques defensa destruidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DEFENSE_JEWELS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Blocs de défense détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DEFENSE_JEWELS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Verteidigungsblöcke zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DEFENSE_JEWELS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено защитных блоков: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DEFENSE_JEWELS)));
			break;
			
		default:
			Helpers.SetText(oText, "Defense blocks destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DEFENSE_JEWELS)));
			break;
		}

		oTextList.Add(oText);

		// Row 10, y = -30, is the health block counter from A_HEALTH_JEWELS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Bloques curación destruidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_HEALTH_JEWELS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Blocs de santé détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_HEALTH_JEWELS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Gesundheitsblöcke zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_HEALTH_JEWELS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено блоков здоровья: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_HEALTH_JEWELS)));
			break;
			
		default:
			Helpers.SetText(oText, "Health blocks destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_HEALTH_JEWELS)));
			break;
		}

		oTextList.Add(oText);

		// Row 11, y = -36, is the mana block counter from A_MANA_JEWELS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Bloques maná destruidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MANA_JEWELS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Blocs de mana détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MANA_JEWELS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Manablöcke zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MANA_JEWELS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено блоков маны: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MANA_JEWELS)));
			break;
			
		default:
			Helpers.SetText(oText, "Mana blocks destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MANA_JEWELS)));
			break;
		}

		oTextList.Add(oText);

		// Row 12, y = -42, lies as far below the origin as the scroll limit of 42 lies above it.
		// It must rise 84 units, about 840 frames, before it first wraps.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Bombas destruidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BOMBS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Bombes détruites : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BOMBS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Bomben zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BOMBS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено бомб: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BOMBS)));
			break;
			
		default:
			Helpers.SetText(oText, "Bombs destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BOMBS)));
			break;
		}

		oTextList.Add(oText);

		// Row 13, y = -48, shows the A_CURSES counter.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Maldiciones destruidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CURSES)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Malédictions détruites : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CURSES)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Teufel zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CURSES)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено проклятий: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CURSES)));
			break;
			
		default:
			Helpers.SetText(oText, "Curses destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CURSES)));
			break;
		}

		oTextList.Add(oText);

		// Row 14, y = -54, is the last of the achievement counters that began at row 2.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Multicolor destruidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MULTICOLOR)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Multicolores détruits : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MULTICOLOR)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Bunte zerstört: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MULTICOLOR)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Разрушено многоцветных: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MULTICOLOR)));
			break;
			
		default:
			Helpers.SetText(oText, "Multicolor destroyed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MULTICOLOR)));
			break;
		}

		oTextList.Add(oText);

		// Row 15, y = -60. The player level comes from GetAttribValue with
		// DEFS.ATTRIBS.PLAYER_LEVEL, not from the achievements counters used by the rows around
		// it.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Nivel héroe: " + Helpers.ProcessIntValue(oData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Niveau du joueur : " + Helpers.ProcessIntValue(oData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Spieler-Ebenen: " + Helpers.ProcessIntValue(oData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Уровень игрока: " + Helpers.ProcessIntValue(oData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL)));
			break;
			
		default:
			Helpers.SetText(oText, "Player level: " + Helpers.ProcessIntValue(oData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL)));
			break;
		}

		oTextList.Add(oText);

		// Row 16, y = -66. Rows 16 to 19 go back to achievement counters: total experience, total
		// level points, best combo and max damage.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Experiencia total: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Expérience totale : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Gesamterfahrung: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Общий опыт: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP)));
			break;
			
		default:
			Helpers.SetText(oText, "Total experience: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP)));
			break;
		}
		// Row 16 is appended here.
		oTextList.Add(oText);

		// Row 17, y = -72, shows A_TOTAL_LEVEL_POINTS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Puntos totales: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Total des points de niveau : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Gesamtpunkte der Ebene: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Общие очки уровня: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS)));
			break;
			
		default:
			Helpers.SetText(oText, "Total level points: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS)));
			break;
		}

		oTextList.Add(oText);

		// Row 18, y = -78, shows A_BEST_COMBO, read the same way as the running totals.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Mejor combo: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BEST_COMBO)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Meilleur combo : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BEST_COMBO)));
			break;
			
		case SystemLanguage.German:	
			Helpers.SetText(oText, "Beste Verbindung: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BEST_COMBO)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Лучшие комбинации: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BEST_COMBO)));
			break;
			
		default:
			Helpers.SetText(oText, "Best combo: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BEST_COMBO)));
			break;
		}

		oTextList.Add(oText);

		// Row 19, y = -84, shows A_MAX_DAMAGE.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Máximo daño: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAX_DAMAGE)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Dégât maximal : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAX_DAMAGE)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Max. Schaden: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAX_DAMAGE)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Максимальный урон: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAX_DAMAGE)));
			break;

		default:
			Helpers.SetText(oText, "Max damage: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAX_DAMAGE)));
			break;
		}

		oTextList.Add(oText);

		// Row 20, y = -90. The star total comes from StarsAccess.CountStars rather than oData.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			// The same CountStars call feeds the completion percentage further down. The two
			// figures agree as long as nothing changes the stars between the calls.
			Helpers.SetText(oText, "Estrellas obtenidas: " + Helpers.ProcessIntValue(StarsAccess.CountStars()));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Étoiles obtenues : " + Helpers.ProcessIntValue(StarsAccess.CountStars()));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Sterne erhalten: " + Helpers.ProcessIntValue(StarsAccess.CountStars()));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено звезд: " + Helpers.ProcessIntValue(StarsAccess.CountStars()));
			break;
			
		default:
			Helpers.SetText(oText, "Stars obtained: " + Helpers.ProcessIntValue(StarsAccess.CountStars()));
			break;
		}

		oTextList.Add(oText);

		// Row 21, y = -96. Rows 21 to 24 show what was used or opened: keys, diamonds, coins and
		// chests, each from its own achievements key.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Llaves usadas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_USED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Clefs utilisées : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_USED)));
			break;
			
		case SystemLanguage.German:	
			Helpers.SetText(oText, "Schlüssel benützt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_USED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Использовано ключей: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_USED)));
			break;
			
		default:
			Helpers.SetText(oText, "Keys used: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_USED)));
			break;
		}

		oTextList.Add(oText);
		
		// Row 22, y = -102, shows A_DIAMONDS_USED.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Diamantes usados: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Diamants utilisés : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED)));
			break;
			
		case SystemLanguage.German:	
			Helpers.SetText(oText, "Diamanten benützt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Использовано бриллиантов: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED)));
			break;
			
		default:
			Helpers.SetText(oText, "Diamonds used: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED)));
			break;
		}

		oTextList.Add(oText);

		// Row 23, y = -108, shows A_COINS_USED.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Monedas usadas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Pièces utilisées : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Münzen benützt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Использовано монет: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED)));
			break;

		default:
			Helpers.SetText(oText, "Coins used: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED)));
			break;
		}

		oTextList.Add(oText);

		// Row 24, y = -114, shows A_CHESTS_OPEN.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Cofres abiertos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Coffres ouverts : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Truhen geöffnet: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Открыто сундуков: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN)));
			break;

		default:
			Helpers.SetText(oText, "Chests opened: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN)));
			break;
		}

		oTextList.Add(oText);

		// Row 25, y = -120. The number is worked out here rather than read from a single counter.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		int iTotalWeaponsObtained = 0;
		
		// Counts owned kinds, not copies. Each index from 0 up to TOTAL - 1 adds one when its
		// stored value is above zero. For stored values 0, 3, 1 the row shows 2. The integer value
		// of TOTAL is taken as the number of kinds.
		for(int i=0; i<(int)WeaponsDefinitions.WEAPONS_DEF.TOTAL; i++)
		{
			if(oData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)i) > 0)
			{
				iTotalWeaponsObtained++;
			}
		}
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Armas obtenidas: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Armes obtenues : " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.German:	
			Helpers.SetText(oText, "Waffen erhalten: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено оружия: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		default:
			Helpers.SetText(oText, "Weapons obtained: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
		}

		oTextList.Add(oText);
		
		// Row 26, y = -126. The counting variable from the weapons row is reused for shields.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		// This reset is required. Without it, the shield count would be added on top of the weapon
		// count already in the variable.
		iTotalWeaponsObtained = 0;
		
		// This uses the same owned-kind test as the weapons loop, applied to SHIELDS_DEF and
		// GetShieldValue.
		for(int i=0; i<(int)WeaponsDefinitions.SHIELDS_DEF.TOTAL; i++)
		{
			if(oData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)i) > 0)
			{
				iTotalWeaponsObtained++;
			}
		}

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Escudos obtenidos: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Boucliers obtenus : " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.German:	
			Helpers.SetText(oText, "Schilder erhalten: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено щитов: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		default:
			Helpers.SetText(oText, "Shields obtained: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
		}

		oTextList.Add(oText);

		// Row 27, y = -132, counts owned helmet kinds.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		// The reset again keeps the shield total out of the helmet count.
		iTotalWeaponsObtained = 0;
		
		for(int i=0; i<(int)WeaponsDefinitions.HELMETS_DEF.TOTAL; i++)
		{
			if(oData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)i) > 0)
			{
				iTotalWeaponsObtained++;
			}
		}
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Yelmos obtenidos: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Casques obtenus : " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Helme erhalten: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено шлемов: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;

		default:
			Helpers.SetText(oText, "Helmets obtained: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
		}

		oTextList.Add(oText);
		
		// Row 28, y = -138, counts owned armor kinds.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		// The reset keeps the helmet total out of the armor count.
		iTotalWeaponsObtained = 0;
		
		for(int i=0; i<(int)WeaponsDefinitions.ARMORS_DEF.TOTAL; i++)
		{
			if(oData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)i) > 0)
			{
				iTotalWeaponsObtained++;
			}
		}
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Armaduras obtenidas: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Armures obtenues : " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Rüstung erhalten: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено доспехов: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
			
		default:
			Helpers.SetText(oText, "Armors obtained: " + Helpers.ProcessIntValue(iTotalWeaponsObtained));
			break;
		}

		oTextList.Add(oText);

		// Row 29, y = -144. Rows 29 to 32 name the most-used item in each category instead of
		// showing a number.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		// The search starts at index 0 with value 0. Only a strictly greater value replaces the
		// choice, so ties keep the lowest index. If every value is zero or less, index 0 is shown
		// even if it was never used. For values 2, 5, 5 the result is index 1.
		int iFavourite = 0;
		int iFavouriteValue = 0;
		
		for(int i=0; i<(int)WeaponsDefinitions.WEAPONS_DEF.TOTAL; i++)
		{
			if(oData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)i) > iFavouriteValue)
			{
				// Reads the value a second time instead of keeping the first read. Both reads use
				// the same getter and the same index.
				iFavouriteValue = oData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)i);
				iFavourite = i;
			}
		}
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			// The chosen index, not its value, goes to GetItemDefinition together with the
			// category. The value is only used for the comparison above.
			Helpers.SetText(oText, "Arma favorita: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, true));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Arme préférée : " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, true));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Lieblingswaffe: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, true));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Любимое оружие: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, true));
			break;
			
		default:
			Helpers.SetText(oText, "Favourite weapon: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, true));
			break;
		}

		oTextList.Add(oText);

		// Row 30, y = -150, picks the favourite shield the same way.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		// Both search variables are reset before each category. Without this, a high weapon value
		// would stop any shield from being chosen, and the weapon index would be looked up as a
		// shield.
		iFavourite = 0;
		iFavouriteValue = 0;
		
		for(int i=0; i<(int)WeaponsDefinitions.SHIELDS_DEF.TOTAL; i++)
		{
			if(oData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)i) > iFavouriteValue)
			{
				iFavouriteValue = oData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)i);
				iFavourite = i;
			}
		}

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Escudo favorito: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, true));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Bouclier préféré : " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, true));
			break;
			
		case SystemLanguage.German:	
			Helpers.SetText(oText, "Lieblingsschild: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, true));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Любимый щит:  " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, true));
			break;
			
		default:
			Helpers.SetText(oText, "Favourite shield: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, true));
			break;
		}

		oTextList.Add(oText);

		// Row 31, y = -156, picks the favourite helmet.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		// The reset works as for shields, so the helmet search starts from index 0 with value 0.
		iFavourite = 0;
		iFavouriteValue = 0;
		
		for(int i=0; i<(int)WeaponsDefinitions.HELMETS_DEF.TOTAL; i++)
		{
			if(oData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)i) > iFavouriteValue)
			{
				iFavouriteValue = oData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)i);
				iFavourite = i;
			}
		}
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Yelmo favorito: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.HELMETS, true));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Casque préféré : " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.HELMETS, true));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Lieblingshelm: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.HELMETS, true));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Любимый шлем: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.HELMETS, true));
			break;

		default:
			Helpers.SetText(oText, "Favourite helmet: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.HELMETS, true));
			break;
		}

		oTextList.Add(oText);

		// Row 32, y = -162, picks the favourite armor.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		iFavourite = 0;
		iFavouriteValue = 0;
		
		for(int i=0; i<(int)WeaponsDefinitions.ARMORS_DEF.TOTAL; i++)
		{
			if(oData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)i) > iFavouriteValue)
			{
				iFavouriteValue = oData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)i);
				iFavourite = i;
			}
		}
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Armadura favorita: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.ARMORS, true));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Armure préférée : " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.ARMORS, true));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Lieblingsrüstung: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.ARMORS, true));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Любимые доспехи: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.ARMORS, true));
			break;
			
		default:
			Helpers.SetText(oText, "Favourite armor: " + WeaponsDefinitions.GetItemDefinition(iFavourite, WeaponsDefinitions.WEAPONS_TYPES.ARMORS, true));
			break;
		}

		// This is the 33rd Add, one more than the starting capacity of 32, so the list grows here.
		oTextList.Add(oText);

		// Row 33, y = -168, shows how many powerups were used, from A_POWERUP_USE.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Poderes usados: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_POWERUP_USE)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Boosters utilisés : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_POWERUP_USE)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Power-Ups benützt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_POWERUP_USE)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Использовано активаций сил: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_POWERUP_USE)));
			break;
			
		default:
			Helpers.SetText(oText, "Powerups used: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_POWERUP_USE)));
			break;
		}

		oTextList.Add(oText);

		// Row 34, y = -174, names the most-used powerup.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		iFavourite = 0;
		iFavouriteValue = 0;
		
		// Unlike the item loops, this one starts at index 1, so entry 0 of POWERUPS_DATA is never
		// compared. If no entry from 1 upward is above zero, iFavourite keeps its reset value of
		// 0, and the description for entry 0 is shown.
		for(int i=1; i<(int)PowerUpsDefinitions.POWERUPS_DATA.TOTAL; i++)
		{
			if(oData.GetPowerUpValue((PowerUpsDefinitions.POWERUPS_DATA)i) > iFavouriteValue)
			{
				iFavouriteValue = oData.GetPowerUpValue((PowerUpsDefinitions.POWERUPS_DATA)i);
				iFavourite = i;
			}
		}

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			// The index is cast back to the enum for the description lookup. The second argument
			// is true in every branch.
			Helpers.SetText(oText, "Poder favorito: " + PowerUpsDefinitions.GetPowerUpDescriptionSingle((PowerUpsDefinitions.POWERUPS_DATA)iFavourite, true));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Booster préféré : " + PowerUpsDefinitions.GetPowerUpDescriptionSingle((PowerUpsDefinitions.POWERUPS_DATA)iFavourite, true));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Favorit der Power-Ups: " + PowerUpsDefinitions.GetPowerUpDescriptionSingle((PowerUpsDefinitions.POWERUPS_DATA)iFavourite, true));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Любимая активация сил: " + PowerUpsDefinitions.GetPowerUpDescriptionSingle((PowerUpsDefinitions.POWERUPS_DATA)iFavourite, true));
			break;
			
		default:
			Helpers.SetText(oText, "Favourite powerup: " + PowerUpsDefinitions.GetPowerUpDescriptionSingle((PowerUpsDefinitions.POWERUPS_DATA)iFavourite, true));
			break;
		}

		oTextList.Add(oText);

		// Row 35, y = -180. Rows 35 to 38 show request counters, rows 39 to 44 show received
		// counters, and rows 45 to 50 show sent counters.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Vidas pedidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_REQUESTS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Demandes de vie : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_REQUESTS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Anfragen um Leben: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_REQUESTS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Запросов жизни: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_REQUESTS)));
			break;
			
		default:
			Helpers.SetText(oText, "Lives requests: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_REQUESTS)));
			break;
		}

		oTextList.Add(oText);
		
		// Row 36, y = -186, shows A_DIAMONDS_REQUESTS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Diamantes pedidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_REQUESTS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Demandes de diamants : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_REQUESTS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Anfragen um Diamanten: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_REQUESTS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Запросов бриллиантов: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_REQUESTS)));
			break;
			
		default:
			Helpers.SetText(oText, "Diamonds requests: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_REQUESTS)));
			break;
		}

		oTextList.Add(oText);

		// Row 37, y = -192, shows A_COINS_REQUESTS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Monedas pedidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Demandes de pièces : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Anfragen um Münzen: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Запросов монет: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS)));
			break;
			
		default:
			Helpers.SetText(oText, "Coins requests: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS)));
			break;
		}

		oTextList.Add(oText);

		// Row 38, y = -198, is the last of the request rows.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Llaves pedidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_REQUESTS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Demandes de clefs : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_REQUESTS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Anfragen um Schlüssel: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_REQUESTS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Запросов ключей: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_REQUESTS)));
			break;

		default:
			Helpers.SetText(oText, "Keys requests: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_REQUESTS)));
			break;
		}

		oTextList.Add(oText);

		// Row 39, y = -204, is the first received row. The received group ends with exp and then
		// chests, while the sent group below ends with chests and then exp.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Vidas recibidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_RECEIVED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Vies reçues : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_RECEIVED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Leben erhalten: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_RECEIVED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено жизней: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_RECEIVED)));
			break;
			
		default:
			Helpers.SetText(oText, "Lives received: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_RECEIVED)));
			break;
		}

		oTextList.Add(oText);

		// Row 40, y = -210, shows A_DIAMONDS_RECEIVED.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Diamantes recibidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_RECEIVED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Diamants reçus : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_RECEIVED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Diamanten erhalten: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_RECEIVED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено бриллиантов: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_RECEIVED)));
			break;
			
		default:
			Helpers.SetText(oText, "Diamonds received: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_RECEIVED)));
			break;
		}

		oTextList.Add(oText);

		// Row 41, y = -216, shows A_COINS_RECEIVED.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Monedas recibidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_RECEIVED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Pièces reçues : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_RECEIVED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Münzen erhalten: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_RECEIVED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено монет: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_RECEIVED)));
			break;
			
		default:
			Helpers.SetText(oText, "Coins received: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_RECEIVED)));
			break;
		}

		oTextList.Add(oText);

		// Row 42, y = -222, shows A_KEYS_RECEIVED.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Llaves recibidas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_RECEIVED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Clefs reçues : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_RECEIVED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Schlüssel erhalten: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_RECEIVED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено ключей: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_RECEIVED)));
			break;

		default:
			Helpers.SetText(oText, "Keys received: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_RECEIVED)));
			break;
		}

		oTextList.Add(oText);

		// Row 43, y = -228, shows A_EXP_RECEIVED.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Exp recibida: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_RECEIVED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Exp reçue : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_RECEIVED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Erfahrung erhalten: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_RECEIVED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено опыта: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_RECEIVED)));
			break;
			
		default:
			Helpers.SetText(oText, "Exp received: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_RECEIVED)));
			break;
		}

		oTextList.Add(oText);

		// Row 44, y = -234, is the last received row.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Cofres recibidos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_RECEIVED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Coffres reçus : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_RECEIVED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Truhen erhalten: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_RECEIVED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Получено сундуков: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_RECEIVED)));
			break;
			
		default:
			Helpers.SetText(oText, "Chests received: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_RECEIVED)));
			break;
		}

		oTextList.Add(oText);

		// Row 45, y = -240, is the first sent row, from A_ENERGY_SENT.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Vidas enviadas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_SENT)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Énergie envoyée : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_SENT)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Energie verschickt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_SENT)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Отправлено энергии: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_SENT)));
			break;
			
		default:
			Helpers.SetText(oText, "Lives sent: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_SENT)));
			break;
		}

		oTextList.Add(oText);

		// Row 46, y = -246, shows A_DIAMONDS_SENT.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Diamantes enviados: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_SENT)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Diamants envoyés : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_SENT)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Diamanten verschickt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_SENT)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Отправлено бриллиантов: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_SENT)));
			break;
			
		default:
			Helpers.SetText(oText, "Diamonds sent: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_SENT)));
			break;
		}

		oTextList.Add(oText);

		// Row 47, y = -252, shows A_COINS_SENT.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Monedas enviadas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_SENT)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Pièces envoyées : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_SENT)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Münzen verschickt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_SENT)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Отправлено монет: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_SENT)));
			break;
			
		default:
			Helpers.SetText(oText, "Coins sent: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_SENT)));
			break;
		}

		oTextList.Add(oText);

		// Row 48, y = -258, shows A_KEYS_SENT.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Llaves enviadas: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Clefs envoyées : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Schlüssel verschickt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Отправлено ключей: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT)));
			break;
			
		default:
			Helpers.SetText(oText, "Keys sent: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT)));
			break;
		}

		oTextList.Add(oText);

		// Row 49, y = -264, shows A_CHESTS_SENT.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Cofres enviados: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_SENT)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Coffres envoyés : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_SENT)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Truhen verschickt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_SENT)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Отправлено сундуков: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_SENT)));
			break;
			
		default:
			Helpers.SetText(oText, "Chests sent: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_SENT)));
			break;
		}

		oTextList.Add(oText);

		// Row 50, y = -270, is the last sent row.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Exp enviada: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_SENT)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Exp envoyée : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_SENT)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Erfahrung verschickt: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_SENT)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Отправлено опыта: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_SENT)));
			break;
			
		default:
			Helpers.SetText(oText, "Exp sent: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_SENT)));
			break;
		}
		
		oTextList.Add(oText);

		// Row 51, y = -276, shows A_GAMES_WITH_FRIENDS.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;

		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Partidas con amigos: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_GAMES_WITH_FRIENDS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Jeux avec des amis : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_GAMES_WITH_FRIENDS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Spiele mit Freunden: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_GAMES_WITH_FRIENDS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Игр с друзьями: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_GAMES_WITH_FRIENDS)));
			break;
			
		default:
			Helpers.SetText(oText, "Games with friends: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_GAMES_WITH_FRIENDS)));
			break;
		}
		
		oTextList.Add(oText);
		
		// gifts
		
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		// Row 52, y = -282, shows the A_DAILY_CHESTS counter under a daily gifts label.
		oText.transform.parent = gameObject.transform;
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Regalos diarios: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_CHESTS)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Cadeaux quotitidens : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_CHESTS)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Tägliche Geschenke: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_CHESTS)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Подарки за день: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_CHESTS)));
			break;
			
		default:
			Helpers.SetText(oText, "Daily gifts: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_CHESTS)));
			break;
		}

		oTextList.Add(oText);
		
		// Row 53, y = -288, shows A_DAILY_QUEST_COMPLETED. Its start height matches the height
		// Update uses when it recycles a row.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		switch( DataCache.m_eLanguageSelected )
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(oText, "Misión diaria completada: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_QUEST_COMPLETED)));
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Quête quotidienne terminée : " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_QUEST_COMPLETED)));
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Tägliche Abenteuer bestanden: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_QUEST_COMPLETED)));
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Пройдено квестов за день: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_QUEST_COMPLETED)));
			break;

		default:
			Helpers.SetText(oText, "Daily quest completed: " + Helpers.ProcessIntValue(oData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_QUEST_COMPLETED)));
			break;
		}

		oTextList.Add(oText);
			
		// The completion percentage divides one sum by another. The maximum adds the fixed
		// constants 200, 600 and 339 to the sizes of the four item categories. With, say, 10
		// weapons, 8 armors, 6 shields and 6 helmets, it is 200 + 600 + 30 + 339 = 1169. The
		// constants alone reach 1139, so the divisor is never zero.
		int iMaxProgress = 0;
		iMaxProgress += 200;
		iMaxProgress += 600;
		iMaxProgress += ((int)WeaponsDefinitions.WEAPONS_DEF.TOTAL);
		iMaxProgress += ((int)WeaponsDefinitions.ARMORS_DEF.TOTAL);
		iMaxProgress += ((int)WeaponsDefinitions.SHIELDS_DEF.TOTAL);
		iMaxProgress += ((int)WeaponsDefinitions.HELMETS_DEF.TOTAL);
		iMaxProgress += 339;
		
		// The score is built from levels with a score, stars, owned item kinds and capped monster
		// values.
		int iProgress = 0;
		
		// Counts the levels from 1 to 200 inclusive that have a positive stored score. Index 0 is
		// not checked. The loop covers as many indices as the first constant added to the maximum.
		for(int i=1; i<201; i++)
		{
			if(oData.GetLevelScoreValue(i) > 0)
			{
				iProgress++;
			}
		}
		
		// The star total is added in full, unlike the other terms, which add at most one per entry
		// or three per monster.
		iProgress += StarsAccess.CountStars();
		
		// These four loops repeat the owned-kind test from the obtained rows, so each owned kind
		// adds one point.
		for(int i=0; i<(int)WeaponsDefinitions.WEAPONS_DEF.TOTAL; i++)
		{
			if(oData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)i) > 0)
			{
				iProgress++;
			}
		}
		
		for(int i=0; i<(int)WeaponsDefinitions.ARMORS_DEF.TOTAL; i++)
		{
			if(oData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)i) > 0)
			{
				iProgress++;
			}
		}
		
		for(int i=0; i<(int)WeaponsDefinitions.SHIELDS_DEF.TOTAL; i++)
		{
			if(oData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)i) > 0)
			{
				iProgress++;
			}
		}
		
		for(int i=0; i<(int)WeaponsDefinitions.HELMETS_DEF.TOTAL; i++)
		{
			if(oData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)i) > 0)
			{
				iProgress++;
			}
		}
		
		// Each monster adds its stored value, capped at 3. Values 5, 2 and 0 add 3 + 2 + 0 = 5.
		// The cap stops one monster from giving more than 3 points however high its value goes.
		for(int i=0; i<(int)DEFS.MONSTER_DEF.TOTAL; i++)
		{
			if(oData.GetMonsterValue((DEFS.MONSTER_DEF)i) > 3)
			{
				iProgress += 3;
			}
			else
			{
				iProgress += oData.GetMonsterValue((DEFS.MONSTER_DEF)i);
			}
		}
		
		// The 100f makes the arithmetic floating point, so the division does not truncate. 300
		// points out of 1169 gives about 25.66, where integer division would give 0. The result is
		// neither clamped nor rounded.
		float fProgress = iProgress * 100f / iMaxProgress;
		
		// Row 54, y = -294, is the last row. Unlike the counter rows, its number does not go
		// through Helpers.ProcessIntValue.
		oText = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/StatsText"));
		oText.transform.parent = gameObject.transform;
		
		switch( DataCache.m_eLanguageSelected )
		{
			
		case SystemLanguage.Spanish:
			// The float is joined using its default string form. It can therefore show several
			// decimal digits and uses the current culture's decimal separator.
			Helpers.SetText(oText, "Porcentaje completado: " + fProgress + "%");
			break;
			
		case SystemLanguage.French:
			Helpers.SetText(oText, "Pourcentage de complétion : " + fProgress + "%");
			break;
			
		case SystemLanguage.German:
			Helpers.SetText(oText, "Prozentsatz abgeschlossen: " + fProgress + "%");
			break;
			
		case SystemLanguage.Russian:
			Helpers.SetText(oText, "Процент выполнения: " + fProgress + "%");
			break;

		default:
			Helpers.SetText(oText, "Percent Completed: " + fProgress + "%");
			break;
		}

		oTextList.Add(oText);

		// Every row is placed at x = -66 and stacked downward 6 units apart from y = 30, giving
		// 30, 24, 18 and so on. These positions are local to this object because of the earlier
		// parenting.
		for(int i=0; i<oTextList.Count; i++)
		{
			Helpers.SetLocalPositionX(oTextList[i], -66f);
			// For i = 3 this gives 30 - 18 = 12. For the last index, 54, it gives -294.
			Helpers.SetLocalPositionY(oTextList[i], 30 - 6*i);
		}
		
		// On devices flagged slow the fade is skipped and the rows simply appear. The scrolling in
		// Update runs either way.
		if( DataCache.SLOW_DEVICE == false )
		{
			Helpers.FadeInRecursive(gameObject);
		}
	}

	/// <summary>
	/// Moves every row up by 0.1 local units per frame, so the speed depends on frame rate. Reload
	/// must have filled oTextList before this first runs, because the field is used without a null
	/// check.
	/// </summary>
	private void Update()
	{
		// Rows are walked in list order. A row wrapped during this pass is not raised again until
		// the next frame.
		for(int i=0; i<oTextList.Count; i++)
		{	
			// Reads the current position, so each step builds on wherever the row is now,
			// including just after a wrap.
			Vector3 position = oTextList[i].transform.localPosition;
			Helpers.SetLocalPositionY(oTextList[i], position.y+0.1f);
			
			// The limit of 42 is 12 units above row 0's start at 30. Row 0 rises 12 units and
			// passes it after roughly 120 frames, and a row is recycled only once it is strictly
			// above that line.
			if(oTextList[i].transform.localPosition.y > 42f)
			{
				// A wrapped row goes to y = 30 - 6 * (Count - 2), which is -288 with the 55 rows
				// Reload makes. By then the bottom row has also risen about 12 units from -294.
				// The moved row therefore lands roughly one 6-unit step below it, and the spacing
				// holds as rows cycle.
				Helpers.SetLocalPositionY(oTextList[i], 30 - 6*(oTextList.Count - 2));
			}
		}
	}

	/// <summary>
	/// Starts hiding the panel. It fades the panel unless the device is flagged slow, then
	/// deactivates it 0.3 seconds later so the fade has time to play. The rows are not destroyed; a
	/// later Reload destroys and replaces them.
	/// </summary>
	public void RemovePanel()
	{
		if( DataCache.SLOW_DEVICE == false )
		{
			Helpers.FadeOutRecursive(gameObject);
		}
		
		// Invoke finds the method by its name as a string. Renaming Deactive without changing this
		// string means the panel is never deactivated.
		Invoke("Deactive", 0.3f);
	}

	/// <summary>
	/// This is the target of the delayed Invoke in RemovePanel.
	/// </summary>
	void Deactive()
	{
		// Deactivating stops Update on this component and hides every row parented under it. The
		// rows keep their local positions, so scrolling picks up where it stopped if the panel is
		// shown again.
		gameObject.SetActive(false);
	}
}
