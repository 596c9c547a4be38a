using UnityEngine;

/// <summary>
/// Receives trigger contact from colliders overlapping this ride.
/// </summary>
public class PlayerVehicle : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
    /// <summary>
    /// Unity calls this every physics step while another collider stays inside this trigger.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // Out of play (objective dialog, pause, after the result) a trigger does nothing.
        if (!GameConstants.isGameStarted)
        {
            return;
        }
        GameOverScript gameOverScript = GameManager._instence._GameOverScript;
        if (other.tag == "Finish")
        {
            GameConstants.isGameStarted = false;
            gameOverScript.StartCoroutine(gameOverScript.CallLevelComplete(1));
        }
        else if (other.tag == "Water")
        {
            GameConstants.isGameStarted = false;
            GameConstants.levelFailed = true;
            gameOverScript.StartCoroutine(gameOverScript.CallLevelFail(1));
        }
    }
}
