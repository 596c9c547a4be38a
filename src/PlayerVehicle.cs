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
        
    }
}
