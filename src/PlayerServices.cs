using UnityEngine;

/// <summary>
/// Holds the Google Play connection and score events for the scene. Init uses Instance, which is
/// set in Awake, so calling it before any Awake throws.
/// </summary>
public class PlayerServices : MonoBehaviour { // class used anywhere in scene
    
    
    /// <summary>
    /// Queued and best scores go to this name, the board that Leaderboards and Panel send to.
    /// </summary>
    private const string LEADERBOARD_NAME = "leaderboard_high_score";
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID"; // same but for id, for test
    
    public static bool submitWaiting;   // this check, next start app, was score not submitted
    public static int scoreWaiting;     // will be submitted this score
    
    private static PlayerServices Instance = null;
    string playerLabel = "Player disconnected";
    
    void Awake() 
    {

        // The last PlayerServices to wake wins, and the static Init always goes through it.
        Instance = this;

    }
         
       
    public static void Init() {
        Instance.StartService();
    }


    // Shows the leaderboard screen for this app.
    public static void ShowLeaderboardUI() 
    {
                
        Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
    }


    /// <summary>
    /// Hooks the connection and manager events, then either connects or handles an existing
    /// connection at once.
    /// </summary>
    void StartService() {
        // OnDestroy takes off the listeners of an earlier Init first, so each handler is hooked once.
        OnDestroy();
        Singletone<GooglePlayConnection>.instance.addEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
        Singletone<GooglePlayConnection>.instance.addEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
        
        //achivments and leader board events
        Singletone<GooglePlayManager>.instance.addEventListener(GooglePlayManager.ACHIEVEMENT_UPDATED, OnAchivmentUpdated);
        Singletone<GooglePlayManager>.instance.addEventListener(GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);



        // The handler is called directly here, so a queued score is still sent when already
        // connected.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) 
        {
            OnPlayerConnected();
        } 
        else 
        {
            Singletone<GooglePlayConnection>.instance.connect();
        }
    }
    
    void OnAchivmentsLoaded(CEvent e) {
        Singletone<GooglePlayManager>.instance.removeEventListener(GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchivmentsLoaded);

        GooglePlayResult result = e.data as GooglePlayResult;
        if (result.isSuccess) {

            foreach(string id in Singletone<GooglePlayManager>.instance.achievements.Keys) {
                GPAchievement ach = Singletone<GooglePlayManager>.instance.GetAchievementd(id);
                Debug.Log (ach.id);
                Debug.Log (ach.name);
                Debug.Log (ach.description);
                Debug.Log (ach.type);
                Debug.Log (ach.state);
                Debug.Log (ach.currentSteps);
                Debug.Log (ach.totalSteps);
            }
            
            AndroidNative.showMessage("OnAchivmentsLoaded", "Total Achivments: " + Singletone<GooglePlayManager>.instance.achievements.Count);
            
        } else {
            AndroidNative.showMessage("OnAchivmentsLoaded error: ", result.message);
        }
    }
    

    // Achievment is both submited and updated.
    void OnAchivmentUpdated(CEvent e) {
        GooglePlayResult result = e.data as GooglePlayResult;
        AndroidNative.showMessage("OnAchivmentUpdated ", "Id: " + result.achievementId + "\n status: " + result.message);
    }


    // Fires when leaderboards are loaded from google play services.
    void OnLeaderBoardsLoaded(CEvent e) {
        Singletone<GooglePlayManager>.instance.removeEventListener(GooglePlayManager.LEADERBOARDS_LOADED, OnLeaderBoardsLoaded);
        
        GooglePlayResult result = e.data as GooglePlayResult;
        if (result.isSuccess) {

            if(Singletone<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID) == null) {
                AndroidNative.showMessage("Leader boards loaded", LEADERBOARD_ID + " not found in leader boards list");
                return;
            }

            AndroidNative.showMessage(LEADERBOARD_NAME + "  score", Singletone<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score.ToString());
            
        } else {
            AndroidNative.showMessage("OnLeaderBoardsLoaded error: ", result.message);
        }
    }


    // Fires when score is submited.
    void OnScoreSubmited(CEvent e) 
    {
        GooglePlayResult result = e.data as GooglePlayResult;
        Debug.Log("OnScoreSubmited " + result.message);
    }

    // Fires when player looged out from the google play service.
    void OnPlayerDisconnected() {
        playerLabel = "Player disconnected";
    }

    // Fires when player looged in
    void OnPlayerConnected() 
    {
        
        // Stores the player's name in playerLabel and saves ServicesConnected as 1.
        playerLabel = Singletone<GooglePlayManager>.instance.player.name;
                
        PlayerPrefs.SetInt("ServicesConnected", 1);

        SubmitIfWaiting(); //submit score if unsended
    }

    // if !submitted last start game - submit
    void SubmitIfWaiting()
    {
        if (submitWaiting)
        {
            // Cleared before submitting, so a later connection does not send the same queued score
            // again.
            submitWaiting = false;
            Singletone<GooglePlayManager>.instance.submitScore(LEADERBOARD_NAME, scoreWaiting);
        }
    }
    
    /// <summary>
    /// Sends the saved BestScore, or 0 if none is stored. When not connected it does nothing and
    /// queues nothing.
    /// </summary>
    public static void SubmitScoreIfConnected()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            int score = PlayerPrefs.GetInt("BestScore", 0);
            Singletone<GooglePlayManager>.instance.submitScore(LEADERBOARD_NAME, score);
        }
    }


    void OnDestroy()
    {
        // Listeners come off only the singletons not yet destroyed; these four match the ones
        // StartService adds.
        if (!Singletone<GooglePlayConnection>.IsDestroyed) 
        {
            Singletone<GooglePlayConnection>.instance.removeEventListener(GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
            Singletone<GooglePlayConnection>.instance.removeEventListener(GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
        }

        if (!Singletone<GooglePlayManager>.IsDestroyed) 
        {
            Singletone<GooglePlayManager>.instance.removeEventListener(GooglePlayManager.ACHIEVEMENT_UPDATED, OnAchivmentUpdated);
            Singletone<GooglePlayManager>.instance.removeEventListener(GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);
        }
    }
}
