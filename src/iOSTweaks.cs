/*
 * Holds two inspector arrays of GameObjects; no behaviour is defined here.
 */
using UnityEngine;

public class iOSTweaks : MonoBehaviour
{
    public GameObject[] disableGameObjects;
    public GameObject[] enableGameObject;

}
