/*
 * Extension helpers for picking a random element and for finding an AudioSource by clip name, by
 * missing clip or by idle state. Others blend an Image's color, and SaveBool and LoadBool store
 * bools in PlayerPrefs as 1 or 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MyUtils
{
    public static T RandomElement<T>(this ICollection<T> list)
    {
        // An empty collection yields default(T), which is null for reference types.
        if (list.Count < 1)
            return default(T);

        // The int overload of Range excludes the maximum, so the index stays within 0 to Count-1.
        return list.ElementAt(UnityEngine.Random.Range(0, list.Count));
    }

    /// <summary>
    /// Sources without a clip are skipped; returns null when no name matches.
    /// </summary>
    public static AudioSource GetElementAtName(this ICollection<AudioSource> list, string name)
    {
        if (list.Count < 1)
            return null;

        return list.FirstOrDefault(s => s.clip != null && s.clip.name == name);
    }

    public static AudioSource GetEmptySrc(this ICollection<AudioSource> list)
    {
        if (list.Count < 1)
            return null;

        return list.FirstOrDefault(s => s.clip == null);
    }

    public static AudioSource GetNotPlaying(this ICollection<AudioSource> list)
    {
        if (list.Count < 1)
            return null;

        return list.FirstOrDefault(s => !s.isPlaying);
    }



    public static void ToGray(this Image img, float time)
    {
        Color start = img.color;
        // A time of 0 gives pure gray and 1 keeps the current color; at 0.25 the result is 75%
        // gray and 25% current. ToWhite and ToColor blend the same way.
        img.color = Color.Lerp(Color.gray, start, time );
    }

    public static void ToWhite(this Image img, float time)
    {
        Color start = img.color;
        img.color = Color.Lerp(Color.white, start, time);
    }

    public static void ToColor(this Image img, Color color, float time)
    {
        Color start = img.color;
        img.color = Color.Lerp(color, start, time);
    }


    public static void SaveBool(string name, bool value)
    {
        int result = value ? 1 : 0;


        PlayerPrefs.SetInt(name, result);
    }


    public static bool LoadBool(string name)
    {
        // A missing key is saved as false on first read.
        if (!PlayerPrefs.HasKey(name))
        {
            SaveBool(name,false);
            return false;
        }

        int val =  PlayerPrefs.GetInt(name);

        // Any stored value other than 1 reads as false.
        return val == 1;
    }
}
