using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent singleton that holds the hand prefabs; gameController instantiates every one of them.
/// </summary>
public class objectSever : MonoBehaviour
{
    public static objectSever Instance;
    public List<handhandler> HandlList;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
