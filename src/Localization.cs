/*
 * Holds English and Russian text for each UI key and picks one by the device language. The
 * constructor fills a dictionary once, when the static inst is created. GetString looks up a key
 * and chooses the English or Russian body on every call. L18n and BtnShare read their strings
 * through inst.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
    /// <summary>
    /// Holds one entry's text in both languages.
    /// </summary>
    public class StrFormat
    {
        public string EngBody;
        public string RuBody;
    } 

    /// <summary>
    /// Keyed by the strings passed to GetString; the constructor replaces it whole.
    /// </summary>
    public Dictionary<string, StrFormat> LocalizationDict;

    public Localization()
    {
        // Dictionary.Add throws on a repeated key, so each key here must be unique or constructing
        // inst fails.
        Dictionary<string, StrFormat> newDictionary = new Dictionary<string, StrFormat>();

        newDictionary.Add("ShowAdDesc", new StrFormat()
        {
            EngBody = "Open new element for viewing ads?",
            RuBody = "Открыть новый элемент после просмотра рекламы?",
        });


        newDictionary.Add("do", new StrFormat()
        {
            EngBody = "YES",
            RuBody = "ДА",
        });

        newDictionary.Add("close", new StrFormat()
        {
            EngBody = "NO",
            RuBody = "НЕТ",
        });

        newDictionary.Add("do_w", new StrFormat()
        {
            EngBody = "Yes",
            RuBody = "Да",
        });

        newDictionary.Add("close_w", new StrFormat()
        {
            EngBody = "No",
            RuBody = "Нет",
        });

        newDictionary.Add("ErrAds", new StrFormat()
        {
            EngBody = "Failed to load the video. Check internet connection",
            RuBody = "Ошибка при загрузке видео. Проверьте интернет соединение",
        });

        newDictionary.Add("PrivPolice", new StrFormat()
        {
            EngBody = "Privacy Policy",
            RuBody = "Политика Конфеденциальности",
        });

        newDictionary.Add("share", new StrFormat()
        {
            EngBody = "Train attention and precision! In app",
            RuBody = "Тренируй внимание и меткость! В приложении",
        });

        newDictionary.Add("share_score", new StrFormat()
        {
            EngBody = "My score: ",
            RuBody = "Мой счет: ",
        });


        newDictionary.Add("appName", new StrFormat()
        {
            EngBody = "Knife and Fingers Game.",
            RuBody = "Нож и пальцы. Игра.",
        });

        newDictionary.Add("shake", new StrFormat()
        {
            EngBody = "Shake!!!",
            RuBody = "Потряси!!!",
        });


        // The coin amount is joined into the text when the dictionary is built. With
        // addScoresInPopup at 200 it reads "Viewing ads for 200 coins?", and later changes to that
        // field do not reach it.
        newDictionary.Add("popup_add", new StrFormat()
        {
            EngBody = "Viewing ads for " + GlobalStats.GlobalObserver.inst.addScoresInPopup+ " coins?",
            RuBody = "Посмотреть рекламу за " + GlobalStats.GlobalObserver.inst.addScoresInPopup + " монет?",
        });

        newDictionary.Add("popup_need", new StrFormat()
        {
            EngBody = "Do not have enough coins. Viewing ads for " + GlobalStats.GlobalObserver.inst.addScoresInPopup + " coins?",
            RuBody = "Не хватает монет. Посмотреть рекламу за " + GlobalStats.GlobalObserver.inst.addScoresInPopup + " монет?",
        });

        // This pair reads as one sentence when a price sits between them, e.g. "The element costs
        // " + 75 + " coins. Buy item?".
        newDictionary.Add("buy_item1", new StrFormat()
        {
            EngBody = "The element costs ",
            RuBody = "Элемент стоит ",
        });

        newDictionary.Add("buy_item2", new StrFormat()
        {
            EngBody = " coins. Buy item?",
            RuBody = " монет. Купить?",
        });

        newDictionary.Add("toast_health", new StrFormat()
        {
            EngBody = "Do not have enough coins.",
            RuBody = "Не хватает монет.",
        });

        // play has the same text as do.
        newDictionary.Add("play",new StrFormat()
        {
            EngBody = "YES",
            RuBody = "ДА", 
        });

        newDictionary.Add("limited", new StrFormat()
        {
            EngBody = "LIMITED",
            RuBody = "НА ВРЕМЯ",
        });

        newDictionary.Add("infinity", new StrFormat()
        {
            EngBody = "INFINITY",
            RuBody = "БЕСКОНЕЧНО",
        });

        newDictionary.Add("score", new StrFormat()
        {
            EngBody = "SCORE:",
            RuBody = "РЕКОРД:",
        });


        newDictionary.Add("s_license", new StrFormat()
        {
            EngBody = "License",
            RuBody = "Лицензия",
        });

        newDictionary.Add("ios_alert_title", new StrFormat()
        {
            EngBody = "Error",
            RuBody = "Ошибка",
        });

        LocalizationDict = newDictionary;
    }

    public stringFormatLang GetLanguage()
    {
        // The language is read on each call, so a change takes effect on the next lookup.
        SystemLanguage systemLanguage = Application.systemLanguage;

        // Russian and Ukrainian get the Russian text; every other language, including unknown,
        // gets English.
        if (systemLanguage == SystemLanguage.Russian || systemLanguage == SystemLanguage.Ukrainian)
        {
            return stringFormatLang.Russian;
        }

        return stringFormatLang.English;
    }


    public string GetString(string key)
    {
        // This text is returned when the key is absent, so a missing key shows up on screen
        // instead of throwing.
        string result = "parse error";

        if (LocalizationDict.ContainsKey(key))
        {
            if (GetLanguage() == stringFormatLang.English)
            {
                result = LocalizationDict[key].EngBody;
            }
            else
            {
                result = LocalizationDict[key].RuBody;
            }
        }
        return result;
    }

    /// <summary>
    /// Built on first use of the class, which also touches GlobalObserver.inst for the popup
    /// strings.
    /// </summary>
    public static Localization inst = new Localization();
}
