using UnityEngine;
using UnityEngine.UI;

public class UpdaterScoresText : MonoBehaviour
{
    public Text ScoresteText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the in-game score from gameController, not the coin total in
        // GlobalObserver.Scores.
        ScoresteText.text = gameController.inst.Score.ToString();

    }
}
