using UnityEngine;

[System.Serializable]
public class GameController : MonoBehaviour
{

	//true while the match runs; BallMovement and ItemManager read it
	public bool isPlaying = true;
	//health of player 0 (left) and player 1 (right), set in the level
	public int[] health;

	public virtual void  LoseHealth (int playerIndex)
	{
		health [playerIndex]--;
		// Health may go below zero; nothing here sets isPlaying back to true.
		if (health [playerIndex] <= 0)
			isPlaying = false;
	}
}
