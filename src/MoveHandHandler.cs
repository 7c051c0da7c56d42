using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves the object that holds the hands; its tweens pause with the game and it goes back to where it
/// started when a hand is shown.
/// </summary>
public class MoveHandHandler : MonoBehaviour
{
    public static MoveHandHandler Instance;
    Vector3 startPosition;

    void Awake()
    {
        Instance = this;
        startPosition = transform.localPosition;
    }

    public void DOPouse(bool isPouse)
    {
        if (isPouse) transform.DOPause();
        else transform.DOPlay();
    }

    public void resetBludi()
    {
        transform.DOKill();
        transform.localPosition = startPosition;
    }
}
