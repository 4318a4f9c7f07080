using UnityEngine;

public class Leaderboards : MonoBehaviour { // class used anywhere in scene

	void Start () {
        PlayerServices.Init();
	}
	
	private const string LEADERBOARD_NAME = "leaderboard_high_score"; // leaderboard id
	
	// Shows the leaderboard screen for this app.
	void OnClick () 
    {
        Debug.Log(">> " + GooglePlayConnection.state.ToString()); // log - for found bug if error
        
        // When connected, the score is sent and the board shown at once. Otherwise the score waits
        // in PlayerServices until OnPlayerConnected.
        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) // if connected - show leaderboard
        {
            Debug.Log("SubmitScore =" + Fish.score); // log - for found bug if error
            Singletone<GooglePlayManager>.instance.submitScore(LEADERBOARD_NAME, Fish.score);
            //submit score to GooglePlayServices
            Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
        }
        else // if not connected - connect
        {
            // Connecting takes time, so the score is parked for SubmitIfWaiting.
            PlayerServices.Init();
            PlayerServices.submitWaiting = true;
            PlayerServices.scoreWaiting = Fish.score;
            Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
        }
	}
}
