/*
 * Runs the main menu. Start keeps "game_loop" playing, stops the screen from sleeping and asks for
 * webcam access. It wires three buttons: one starts the game in scene 1, one opens a store search
 * and one opens URL_PrivatePolice. Escape quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuControll : MonoBehaviour
{
    public Button _Do;
    public Button _More;
    public Button _PrivPolice;

    public string URL_PrivatePolice = "this is URL on Priv police";

    private void Start()
    {
        SoundController.Instance.PlayNotPlaying("game_loop", true);
        // This setting lasts for the rest of the session, since nothing here restores it.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Application.RequestUserAuthorization(UserAuthorization.WebCam);

        _Do.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            SceneManager.LoadScene(1);

            // SceneLoading runs after the load call, the same order as in BackHandler.
            AdmobController.Instance.SceneLoading();
        });

        _More.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            Application.OpenURL("market://search?q=pub:SelteMex");

        });

        _PrivPolice.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            Application.OpenURL(URL_PrivatePolice);
        });
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
