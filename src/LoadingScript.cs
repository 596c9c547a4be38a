/*
 * Runs a timed loading screen. Each public entry point resets the shared progress fields, shows
 * the first child object and starts a coroutine that steps the fill image, message and percentage
 * up by one tenth. When the fill reaches 1, the finish differs by entry point: load "GamePlay",
 * load a scene by build index, or hide the display and start the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour {

	public Text loading_Text;
	public Text loadingPercentage_Text;
	public Image loadindInner_Image;
	/// <summary>
	/// loadingIndex picks one message per step, starting at 0 and moving up to 9 over nine steps.
	/// </summary>
	private string[] loadingText_Array = {"Pizza Order is coming","Order in progress","Checking Baking Stuff","Order is Ready",
		"Getting Delivery Boy","pumping up the Tires","Fixing Nitro and Brake","Checking Pizza Boxes","Getting Fuel","Going for Delivery"};

	/// <summary>
	/// Kept in step with loadingPercentage, so 0.1 matches 10 and each step adds 0.1 and 10.
	/// </summary>
	public float loadingValue = 0.1f;
	public int loadingIndex = 0;
	public int loadingPercentage = 10;
	public AudioSource mainMenu_Track;

	public void StartLoadingFor_GamePlay(){
		Reset ();
		transform.GetChild (0).gameObject.SetActive (true);
		loadindInner_Image.fillAmount = loadingValue;
		loading_Text.text = loadingText_Array [loadingIndex];
		loadingPercentage_Text.text =loadingPercentage.ToString()+"%";
		StartCoroutine (LoadingDelayToGamePlay ());
	}
	/// <summary>
	/// Each step waits 0.5–1 seconds at random, then starts itself again instead of looping, until
	/// loadingValue is no longer below 1.
	/// </summary>
	IEnumerator LoadingDelayToGamePlay(){
		yield return new WaitForSeconds (Random.Range(0.5f,1f));
		loadingValue += 0.1f;
		loadingIndex++;
		loadindInner_Image.fillAmount = loadingValue;
		loading_Text.text = loadingText_Array [loadingIndex];
		loadingPercentage += 10;
		loadingPercentage_Text.text =loadingPercentage.ToString()+"%";
		if (loadingValue < 1) {
			StartCoroutine (LoadingDelayToGamePlay ());
		} else {
			Debug.Log ("GamePlay is Called");
			SceneManager.LoadSceneAsync ("GamePlay");
		}
	}
	public void StartLoadingFor_MainMenu(){
		Reset ();
		transform.GetChild (0).gameObject.SetActive (true);
		loadindInner_Image.fillAmount = loadingValue;
		loading_Text.text = loadingText_Array [loadingIndex];
		loadingPercentage_Text.text =loadingPercentage.ToString()+"%";
		StartCoroutine (LoadingDelayToMainMenu ());
	}
	IEnumerator LoadingDelayToMainMenu(){
		yield return new WaitForSeconds (Random.Range(0.5f,1f));
		loadingValue += 0.1f;
		loadingIndex++;
		loadindInner_Image.fillAmount = loadingValue;
		loading_Text.text = loadingText_Array [loadingIndex];
		loadingPercentage += 10;
		loadingPercentage_Text.text =loadingPercentage.ToString()+"%";
		if (loadingValue < 1f) {
			StartCoroutine (LoadingDelayToMainMenu ());
		} else {
			Debug.Log ("MainMenu is Open");
			// Holds the full bar for one second, then hides the first child and plays the menu
			// track.
			yield return new WaitForSeconds (1f);
			transform.GetChild (0).gameObject.SetActive (false);
			mainMenu_Track.Play ();
			// GetInt returns 0 for a key never saved, so the profile shows on the first main-menu
			// load only.
			if (PlayerPrefs.GetInt ("showProfilefirsttime") == 0) {
				StartCoroutine (UIControl.instence.ShowProfile_FirstTime ());
				PlayerPrefs.SetInt ("showProfilefirsttime", 1);
			}
		}
	}

	/// <summary>
	/// Needed before every start, since the fields keep the values a previous run ended with.
	/// </summary>
	void Reset(){
		loadingValue = 0.1f;
		loadingIndex = 0;
		loadingPercentage = 10;
	}

	/// <summary>
	/// index is a scene build index, loaded after the bar fills and a one-second pause.
	/// </summary>
	public void SimpleLoading(int index){
		Reset ();
		transform.GetChild (0).gameObject.SetActive (true);
		loadindInner_Image.fillAmount = loadingValue;
		loading_Text.text = loadingText_Array [loadingIndex];
		loadingPercentage_Text.text =loadingPercentage.ToString()+"%";
		StartCoroutine (SimpleDelayLoading (index));
	}
	IEnumerator SimpleDelayLoading(int index){
		yield return new WaitForSeconds (Random.Range(0.5f,1f));
		loadingValue += 0.1f;
		loadingIndex++;
		loadindInner_Image.fillAmount = loadingValue;
		loading_Text.text = loadingText_Array [loadingIndex];
		loadingPercentage += 10;
		loadingPercentage_Text.text =loadingPercentage.ToString()+"%";
		if (loadingValue < 1) {
			StartCoroutine (SimpleDelayLoading (index));
		} else {
			Debug.Log ("MainMenu Scene is Open");
			yield return new WaitForSeconds (1f);
			SceneManager.LoadSceneAsync (index);
		}
	}

}
