/*
 * Static front end to Google Play Games services, run by one persistent component. The first init
 * call creates a GameObject with this component, whose Awake subscribes to GPGManager events and,
 * on Android, starts authentication; later init calls retry authentication until it succeeds. A
 * successful sign-in stores the player, fetches achievement metadata, seeds the shared achievement
 * cache and announces each stage through the static dispatcher. Leaderboard and achievement calls
 * act only on Android while signed in, and GPGManager callbacks report back as dispatcher events
 * carrying cached data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameCenterManagerGoogle : MonoBehaviour {
	/// <summary>
	/// Event names passed to the static dispatcher; listeners subscribe by these strings.
	/// </summary>
	public const string GAME_CENTER_PLAYER_AUTHENTICATED = 				"gpgs_player_authenticated";
	public const string GAME_CENTER_PLAYER_AUTHENTIFICATION_FAILED = 	"gpgs_player_authentification_failed";
	public const string GAME_CENTER_ACHIEVEMENTS_RESET = 				"gpgs_achievements_reset";
	public const string GAME_CENTER_ACHIEVEMENTS_LOADED = 				"gpgs_achievements_loaded";
	public const string GAME_CENTER_LEADER_BOARD_SCORE_LOADED = 		"gpgs_leader_board_score_loaded";
	public const string GAME_CENTER_ACHIEVEMENT_PROGRESS = 				"gpgs_achievement_progress";
	
	/// <summary>
	/// Static state shared by the component and the static API; _IsInited is set once and never
	/// cleared, even when the component is destroyed.
	/// </summary>
	static private bool _IsInited = false;
	static private bool _IsPlayerAuthed = false;
	/// <summary>
	/// Local progress cache, filled by registerAchievement, by seeding after authentication and by
	/// binary unlocks.
	/// </summary>
	static private List<AchievementTemplate> _achievements = new List<AchievementTemplate>();
	static private EventDispatcherBase _dispatcher = new EventDispatcherBase();
	static private GameCenterPlayerTemplate _player = null;
	/// <summary>
	/// Service metadata, null until the first successful authentication; submitAchievement iterates
	/// it.
	/// </summary>
	private static List<GPGAchievementMetadata> _achievementsGPGS;
	
	
	public static void init () {
		// Repeat calls only re-request authentication while the player isn't signed in; the first
		// call leaves that to Awake.
		if(IsInited == true) {
			if(IsPlayerAuthed == false) {
				Debug.Log("GPG - requesting authentication");
				PlayGameServices.authenticate();
			}
			return;
		}
		
		// Set first so every later call takes the retry branch instead of building a second
		// component.
		_IsInited = true;
		GameObject go = new GameObject("GameCenterManager");
		go.AddComponent<GameCenterManagerGoogle>();
		// Keeps the component, and so its event subscriptions, alive across scene loads.
		DontDestroyOnLoad(go);
	}
	
	///-----------------------------------------------------------------------------------
	/// Properties
	///-----------------------------------------------------------------------------------
	public static List<AchievementTemplate> achievements {
		get { return _achievements; }
	}
	
	public static EventDispatcherBase dispatcher {
		get { return _dispatcher; }
	}
	
	public static GameCenterPlayerTemplate player {
		get { return _player; }
	}

	private static bool IsInited {
		get { return _IsInited; }
	}

	private static bool IsPlayerAuthed {
		get { return _IsPlayerAuthed; }
	}

	///-----------------------------------------------------------------------------------
	/// Statics
	///-----------------------------------------------------------------------------------
	public static void registerAchievement(string achievemenId) {
		bool found = false;
		foreach(AchievementTemplate ach in _achievements) {
			if(ach.id.Equals(achievemenId)) {
				found = true;
			}
		}
		
		if(found == false) {
			AchievementTemplate ach = new AchievementTemplate();
			ach.id = achievemenId;
			ach.progress = 0;
			_achievements.Add(ach);
		}
	}
	
	///-----------------------------------------------------------------------------------
	/// Initialization
	///-----------------------------------------------------------------------------------
	void Awake() {
		// Each handler added here is removed in OnDestroy; the two lists must stay in step or a
		// destroyed component keeps receiving callbacks.
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.userSignedOutEvent += userSignedOutEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
		GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
		GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
		
		// Sign-in is started only on Android; elsewhere the handlers are subscribed but nothing
		// triggers them here.
		if(Application.platform == RuntimePlatform.Android) {
			Debug.Log("GPG - requesting authentication");
			PlayGameServices.authenticate();
		}
	}
	
	///-----------------------------------------------------------------------------------
	/// Leader Boards
	///-----------------------------------------------------------------------------------
	public static void showLeaderBoard(string leaderBoradrId) {
		// Each public service call from here on does nothing off Android or when not signed in,
		// with no event or error.
		if (Application.platform == RuntimePlatform.Android) {
			if(PlayGameServices.isSignedIn()) {
				// Opens the all-time view of the given leaderboard.
				PlayGameServices.showLeaderboard(leaderBoradrId, GPGLeaderboardTimeScope.AllTime);
			}
		}
	}

	public static void showLeaderBoards() {
		if (Application.platform == RuntimePlatform.Android) {
			if(PlayGameServices.isSignedIn()) {
				PlayGameServices.showLeaderboards();
			}
		}
	}
	
	public static void reportScore(int score, string leaderBoradrId) {
		if (Application.platform == RuntimePlatform.Android) {
			if(PlayGameServices.isSignedIn()) {
				PlayGameServices.submitScore(leaderBoradrId, score);
			}
		}
	}

	public static void getScore(string leaderBoradrId) {
		if (Application.platform == RuntimePlatform.Android) {
			if(PlayGameServices.isSignedIn()) {
				GPGLeaderboardTimeScope timeScope = GPGLeaderboardTimeScope.AllTime;
				// Results arrive through loadScoresSucceededEvent, which keeps only the local
				// player's scores.
				PlayGameServices.loadScoresForLeaderboard(leaderBoradrId, timeScope, false, true);
			}
		}
	}
	
	///-----------------------------------------------------------------------------------
	/// Achievements
	///-----------------------------------------------------------------------------------
	public static void showAchievements() {
		if (Application.platform == RuntimePlatform.Android) {
			if(PlayGameServices.isSignedIn()) {
				PlayGameServices.showAchievements();
			}
		}
	}
	
	/// <summary>
	/// Only logs; cache and service state stay unchanged and no reset event is dispatched.
	/// </summary>
	public static void resetAchievements() {
		// not possible with GPGS
		Debug.Log("GPG - ERROR -- resetAchievements not possible with GPGS");
	}
	
	public static void submitAchievement(float percent, string achievementId) {
		// Defaults the notification flag to true.
		submitAchievement(percent, achievementId, true);
	}

	public static void submitAchievement(float percent, string achievementId, bool isCompleteNotification) {
		if (Application.platform == RuntimePlatform.Android) {
			if(PlayGameServices.isSignedIn()) {
				// Out-of-range input such as 150 or -5 is treated as 100 or 0.
				percent = Mathf.Clamp(percent, 0, 100);
				
				int steps = 0;
				bool handledIncremental = false;
				Debug.Log("GPG - Searching for " + achievementId + " in _achievements[" + _achievements.Count + "]");
				// Requires the metadata from authenticationSucceededEvent; an achievement counts
				// as incremental when its metadata has a positive step count, and the last
				// matching entry sets steps.
				foreach (GPGAchievementMetadata meta in _achievementsGPGS) {
					Debug.Log("    GPG - inspecting achievement " + meta.achievementId + " (" + meta.numberOfSteps + ")");
					
					
					if (meta.achievementId == achievementId && meta.numberOfSteps > 0) {
						handledIncremental = true;
						// Converts the percent into steps of the total: 37 percent of 10 steps is
						// 3.7, which rounds to 4.
						steps = Mathf.RoundToInt((percent / 100) * meta.numberOfSteps);
					}
				}
				
				if (handledIncremental) {
					// Incremental progress isn't written to the local cache here; the progress
					// event comes from the increment callback.
					PlayGameServices.incrementAchievement(achievementId, steps);
					Debug.Log("GPG - reporting incremental achievement " + achievementId + " with " + steps + "/" + ((steps*100)/percent));
				}
				else if (percent >= 99.5f) {
					Debug.Log("GPG - reporting binary achievement " + achievementId);
					
					PlayGameServices.unlockAchievement(achievementId, true);
					// Records the unlock in the cache as progress 100 at once, without waiting for
					// the unlock callback.
					submitAchievement(new AchievementTemplate(){id = achievementId, progress = Convert.ToSingle(100)});
				}
			}
		}
	}
	
	/// <summary>
	/// Reads only the local cache, returning the first matching entry's progress or 0 for an
	/// uncached id; seeded entries hold a fraction of steps, while binary unlocks store 100.
	/// </summary>
	public static float getAchievementProgress(string id) {
		float progress = 0;
		
		foreach(AchievementTemplate achievement in _achievements) {
			if(achievement.id == id) {
				return achievement.progress;
			}
		}
		
		return progress;
	}
	
	///-----------------------------------------------------------------------------------
	/// GameCenter Callbacks
	///-----------------------------------------------------------------------------------
	void onAchievementsLoaded() {
		// Runs right after the authenticated event, so that event's listeners see the cache before
		// seeding.
		Debug.Log("GPG - onAchievementsLoaded");
		
		foreach (GPGAchievementMetadata meta in _achievementsGPGS) {
			// Stores completed steps as a fraction, not a percent: 3 of 10 steps stores 0.3.
			submitAchievement(new AchievementTemplate(){id = meta.achievementId, progress = Convert.ToSingle(Convert.ToDouble(meta.completedSteps)/Convert.ToDouble(meta.numberOfSteps))});
		}
		
		dispatcher.dispatch(GAME_CENTER_ACHIEVEMENTS_LOADED);
	}
	
	///-----------------------------------------------------------------------------------
	/// IGPGManagerListener Callbacks
	///-----------------------------------------------------------------------------------
	private void authenticationSucceededEvent(string playerId) {
		// The player and flag are set before any dispatch, and the loaded event always follows the
		// authenticated one.
		Debug.Log("GPG - authenticationSucceededEvent! " + playerId);
		// Replaces any earlier player; loadScoresSucceededEvent filters scores by this id.
		_player = new GameCenterPlayerTemplate(playerId, PlayGameServices.getLocalPlayerInfo().name);
		_IsPlayerAuthed = true;
		// Fetched before the authenticated event, so its listeners can submit achievements on the
		// first sign-in.
		_achievementsGPGS = PlayGameServices.getAllAchievementMetadata();
		dispatcher.dispatch(GAME_CENTER_PLAYER_AUTHENTICATED);
		
		onAchievementsLoaded();
	}
	
	private void authenticationFailedEvent(string error) {
		Debug.Log("GPG - authenticationFailedEvent: " + error);
		// Clearing the flag lets the next init call retry authentication.
		_IsPlayerAuthed = false;
		dispatcher.dispatch(GAME_CENTER_PLAYER_AUTHENTIFICATION_FAILED);
	}
	
	private void userSignedOutEvent() {
		// Only clears the flag; the stored player stays, no event is dispatched, and the next init
		// call requests sign-in again.
		_IsPlayerAuthed = false;
	}
	
	private void unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked) {
		Debug.Log("GPG - unlockAchievementSucceededEvent for achievement: " + achievementId + " (newlyUnlocked? " + newlyUnlocked + ")");
		
		// Dispatches the last cached entry with this id, or null when the id was never cached, so
		// listeners must handle null.
		AchievementTemplate achievemenTemp = null;
		foreach(AchievementTemplate t in _achievements)  {
			if(t.id.Equals(achievementId)) {
				achievemenTemp = t;
			}
		}
		dispatcher.dispatch(GAME_CENTER_ACHIEVEMENT_PROGRESS, achievemenTemp);
	}
	
	private void unlockAchievementFailedEvent(string achievementId, string error) {
		Debug.Log("GPG unlockAchievementFailedEvent for achievement: " + achievementId + " -- " + error);
		// Failure dispatches the same progress event as success, so listeners can't tell them
		// apart; only the log shows the error.
		AchievementTemplate achievemenTemp = null;
		foreach(AchievementTemplate t in _achievements)  {
			if(t.id.Equals(achievementId)) {
				achievemenTemp = t;
			}
		}
		dispatcher.dispatch(GAME_CENTER_ACHIEVEMENT_PROGRESS, achievemenTemp);
	}
	
	private void incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked) {
		Debug.Log("GPG - incrementAchievementSucceededEvent for achievement: " + achievementId + " (newlyUnlocked? " + newlyUnlocked + ")");
		// Same lookup and dispatch as the unlock callbacks, for incremental achievements.
		AchievementTemplate achievemenTemp = null;
		foreach(AchievementTemplate t in _achievements)  {
			if(t.id.Equals(achievementId)) {
				achievemenTemp = t;
			}
		}
		dispatcher.dispatch(GAME_CENTER_ACHIEVEMENT_PROGRESS, achievemenTemp);
	}
	
	private void incrementAchievementFailedEvent(string achievementId, string error) {
		Debug.Log("GPG incrementAchievementFailedEvent for achievement: " + achievementId + " -- " + error);
		// As with unlock failure, the error is only logged.
		AchievementTemplate achievemenTemp = null;
		foreach(AchievementTemplate t in _achievements)  {
			if(t.id.Equals(achievementId)) {
				achievemenTemp = t;
			}
		}
		dispatcher.dispatch(GAME_CENTER_ACHIEVEMENT_PROGRESS, achievemenTemp);
	}
	
	// currently we limit leaderboard access to only the player who is logged on
	private void submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReports) {
		// Only logs; submitted scores are neither cached nor dispatched.
		Debug.Log("GPG - submitScoreSucceededEvent for leaderboard: " + leaderboardId);
	}
	
	private void submitScoreFailedEvent(string leaderboardId, string error) {
		Debug.Log("GPG - submitScoreFailedEvent: (" + leaderboardId + ")" + error);
	}
	
	private void loadScoresFailedEvent(string leaderboardId, string error) {
		// Load failures only log, so score listeners receive nothing.
		Debug.Log("GPG - loadScoresFailedEvent: (" + leaderboardId + ") "+ error);
	}
	
	private void loadScoresSucceededEvent(List<GPGScore> scores) {
		Debug.Log("GPG - loadScoresSucceededEvent");
		
		// Other players' scores are skipped, and each match gets its own dispatch; _player, set on
		// authentication, must exist before results arrive.
		foreach(GPGScore score in scores) {
			if(score.playerId.Equals(_player.playerId)) {
				LeaderBoardScoreData data = new LeaderBoardScoreData();
				data.leaderBoardId = score.leaderboardId;
				// Passes the formatted text, which readers parse through LeaderBoardScoreData.
				data.leaderBoardScore = score.formattedScore;
				dispatcher.dispatch(GAME_CENTER_LEADER_BOARD_SCORE_LOADED, data);
			}
		}
	}
	
	///-----------------------------------------------------------------------------------
	/// Private Methods
	///-----------------------------------------------------------------------------------
	private static void submitAchievement(AchievementTemplate tpl) {
		bool found = false;
		foreach(AchievementTemplate loop in _achievements) {
			if(loop.id.Equals(tpl.id)) {
				found = true;
				loop.progress = tpl.progress;
			}
		}
		
		if(found == false) {
			_achievements.Add(tpl);
		}
	}
	
	///-----------------------------------------------------------------------------------
	/// Disposing
	///-----------------------------------------------------------------------------------
	void OnDestroy() {
		// Mirrors Awake's subscriptions one for one; static state, including the init flag, is
		// left as is, so a later init only retries authentication.
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.userSignedOutEvent -= userSignedOutEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
		GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
		GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
		GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
		GPGManager.loadScoresFailedEvent -= loadScoresFailedEvent;
	}
}
