/*
 * Starts a coroutine from Start that waits one second and then loads MainMenuScene, which holds
 * the splash screen on view for that time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;


public class SplashScreen : MonoBehaviour
{
    void Awake()
    {
    }
    void Start()
    {
        StartCoroutine(LoadMainScene());
    }

    IEnumerator LoadMainScene()
    {
        yield return new WaitForSeconds(1.0f);
        SceneManager.LoadScene("MainMenuScene");
    }

}
