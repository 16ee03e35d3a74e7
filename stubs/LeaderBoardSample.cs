// Stand-in for LeaderBoardSample, the sample of a leaderboard service that is not rebuilt here.
// Enabled at the end of a race, it only says that the leaderboard would be shown.
using UnityEngine;

public class LeaderBoardSample : MonoBehaviour {

	void Start () {
		Debug.Log("Leaderboard shown");
	}
}
