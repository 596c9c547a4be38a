/*
 * Waits for the current state on the first animator layer to finish, then shows the logo and icon
 * and spins the logo every frame. One second later it recolours the icon and starts loading
 * MainMenu asynchronously.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScript : MonoBehaviour
{
    public Animator _Animator;
    public GameObject logo;
    public GameObject pizzaIcon;
    public float speed;
    public bool startRotating;

    IEnumerator Start()
    {
        yield return new WaitForSeconds (_Animator.GetCurrentAnimatorStateInfo(0).length);
        logo.SetActive(true);
        pizzaIcon.SetActive(true);
        startRotating = true;
        yield return new WaitForSeconds(1f);
 
        pizzaIcon.GetComponent<Image>().color = new Color(1, 0.7402892f, 0f, 1);
        SceneManager.LoadSceneAsync("MainMenu");
    }
    private void Update()
    {
        if (startRotating)
        {
            // Turns by speed degrees per frame, so the spin rate follows the frame rate.
            logo.GetComponent<RectTransform>().Rotate(0, 0, -speed);
        }
        
    }
}
