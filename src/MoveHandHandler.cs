using DG.Tweening;
using UnityEngine;

/// <summary>
/// Handles the movement of the object that holds the hands: its tweens pause and resume with the game,
/// and showing a hand puts it back where it started.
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
