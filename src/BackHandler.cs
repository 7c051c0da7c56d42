/*
 * A button click, or Escape unless BlockEsc is set, runs Back, which calls AllStopNitThis with
 * "game_loop", plays "click" and loads scene Index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BackHandler : MonoBehaviour
{
    public int Index;

    public bool BlockEsc = false;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { Back(); });
    }

    private void Back()
    {
        SoundController.Instance.AllStopNitThis("game_loop");


        SoundController.Instance.Play("click");
        SceneManager.LoadScene(Index);

        // SceneLoading is skipped only for scene 2.
        if (Index != 2)
        {
            AdmobController.Instance.SceneLoading();
        }
    }

    private void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape) && !BlockEsc)
            Back();
    }
}
