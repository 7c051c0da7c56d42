/*
 * Holds game-wide prices and settings in one static instance, inst, and keeps the score and the
 * chosen knife and hand in PlayerPrefs. getCoast maps a coastType to one of the price fields.
 * KnifeSelector.priceUnlock asks getCoast on every read, so a knife's price follows the current
 * field values. TypeGame pairs a GametypeEnum with two float settings, and actualType holds one
 * such instance.
 */
using System;
using UnityEngine;

namespace GlobalStats
{
    public class GlobalObserver
    {
        public int HandNumber;

        /// <summary>
        /// This field is never assigned here, so it keeps the double default of 0; both none and
        /// zero return it.
        /// </summary>
        public double noneCoast;
        public double addScoresInPopup = 200;
        public double healthPrice = 25;
        public int healthLimit = 3;

        public double lowCost = 50;
        public double mediumCost = 75;
        public double hardCoast = 100;
        public double veryHardCoast = 150;

        public double knifeLowCoast = 25;
        public double knifeMediumCoast = 50;
        public double knifeHardCoast = 200;

        public double handCost = 100;

        /// <summary>
        /// The initializer replaces TypeGame's own defaults of 60 and 2 with 100 and 1000 and
        /// starts in Infinity mode.
        /// </summary>
        public TypeGame actualType = new TypeGame()
        {
            LimitedTimeBuf = 1000f,
            tymeInSeconds = 100f,
            type = GametypeEnum.Infinity,
        };

        /// <summary>
        /// The values come from the fields of inst. A coastType with no case throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public double getCoast(coastType _coastType)
        {
            switch (_coastType)
            {
                case coastType.none:
                    return inst.noneCoast;
                case coastType.popup:
                    return inst.addScoresInPopup;
                case coastType.health:
                    return inst.healthPrice;
                case coastType.zero:
                    return inst.noneCoast;
                case coastType.low:
                    return inst.lowCost;
                case coastType.medium:
                    return inst.mediumCost;
                case coastType.hard:
                    return inst.hardCoast;
                case coastType.veryhard:
                    return inst.veryHardCoast;
                case coastType.knifeLow:
                    return inst.knifeLowCoast;
                case coastType.knifeMedium:
                    return inst.knifeMediumCoast;
                case coastType.knifeHard:
                    return inst.knifeHardCoast;
                case coastType.hand:
                    return inst.handCost;
                default:
                    throw new ArgumentOutOfRangeException("_coastType", _coastType, null);
            }
        }

        public double Scores
        {
            get
            {
                // The score is stored as a string. With no saved key it is 0, and a saved value
                // goes back through double.Parse.
                return PlayerPrefs.HasKey("scores") ? double.Parse(PlayerPrefs.GetString("scores")) : 0;
            }
            set
            {
                PlayerPrefs.SetString("scores", value.ToString());
            }
        }

        public int knifeNumber
        {
            get
            {
                if (PlayerPrefs.HasKey("knifeNumber"))
                {
                    return PlayerPrefs.GetInt("knifeNumber");
                }

                // The first read writes the default 2, so later reads find the key.
                PlayerPrefs.SetInt("knifeNumber", 2);
                return 2;
            }
            set
            {
                PlayerPrefs.SetInt("knifeNumber", value);
            }
        }

        public int handNumber
        {
            get
            {
                if (PlayerPrefs.HasKey("handNumber"))
                {
                    return PlayerPrefs.GetInt("handNumber");
                }

                // This follows the same pattern as knifeNumber, with a default of 0.
                PlayerPrefs.SetInt("handNumber", 0);
                return 0;
            }
            set
            {
                PlayerPrefs.SetInt("handNumber", value);
            }
        }

        /// <summary>
        /// Created when the class is first used; Localization reads addScoresInPopup from it.
        /// </summary>
        public static GlobalObserver inst = new GlobalObserver();
    }

    [Serializable]
    public class TypeGame
    {
        public GametypeEnum type;
        public float tymeInSeconds = 60f;
        public float LimitedTimeBuf = 2f;
    }

    [Serializable]
    public class KnifeSelector
    {
        public int indexToPrefSettings;
        public string unlockName;
        public int knifeNumber;
        public bool isLock;
        public Sprite spThis;
        public Sprite lockIcon;
        public coastType costTypeToReturnPricevalue;
        public LockTypeKnife LockTypeKnife;

        public double priceUnlock
        {
            get
            {
                // Example: knifeHard returns knifeHardCoast, which is 200 unless changed.
                return GlobalObserver.inst.getCoast(costTypeToReturnPricevalue);
            }
        }
    }
}
