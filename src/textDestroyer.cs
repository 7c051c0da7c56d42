using DG.Tweening;
using UnityEngine;

public class textDestroyer : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}

    public void StartDestoy() {
        // Rises to local Y 1280 over 2.5 seconds, then destroys itself.
        GetComponent<RectTransform>().DOLocalMoveY(1280, 2.5F).OnComplete(() => {
            Destroy(gameObject);
        });
    }

    // Update is called once per frame
    void Update () {
		
	}
}
