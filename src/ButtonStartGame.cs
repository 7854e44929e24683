/*
 * Forwards a UI button press to the shared GameManager to start play.
 */
using UnityEngine;

public class ButtonStartGame : MonoBehaviour {

	public void StartGame()
    {
        GameManager.Instance.StartGame();
    }
}
