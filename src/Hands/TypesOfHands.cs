/*
 * Serializable records, filled in the Unity inspector, describe a selectable hand and the
 * accessory options that belong to it. Each hand and each accessory keeps its active flag in
 * PlayerPrefs under a key built from its nameUnlock and hType. Each reads its price on demand from
 * GlobalObserver through its coastType, so the price is never stored in the record. handTypes
 * groups callHand entries into four accessory lists.
 */
using System;
using System.Collections.Generic;
using GlobalStats;
using UnityEngine;

namespace Hands
{
    public class TypesOfHands
    {
    }
   

    [Serializable]
    public class handTypes
    {
        public hType HandHType;
        public GameObject HandGameObject;
        public string nameUnlock;
        public Sprite spHand;
        /// <summary>
        /// The key has the form nameUnlock + "_" + hType name + "_activation". The getter has a
        /// side effect: if the key is missing, it writes "False" and returns false. Values are
        /// stored through bool.ToString, so bool.Parse reads them back, but any other string under
        /// that key makes the getter throw.
        /// </summary>
        public bool isActive
        {
            get
            {
                if (PlayerPrefs.HasKey(nameUnlock + "_" + HandHType.ToString() + "_activation"))
                {
                    var res = bool.Parse(PlayerPrefs.GetString(nameUnlock + "_" + HandHType.ToString() + "_activation"));
                    return res;
                }

                PlayerPrefs.SetString(nameUnlock + "_" + HandHType.ToString() + "_activation", false.ToString());
                return false;
            }
            set
            { PlayerPrefs.SetString(nameUnlock + "_" + HandHType.ToString() + "_activation", value.ToString()); }
        }
        public bool isLock;
        public coastType PriceType;
        /// <summary>
        /// Recomputed on every read, so a price change in GlobalObserver shows up immediately.
        /// GlobalObserver.inst must exist before any price is read.
        /// </summary>
        public double Price
        {
            get
            {
                return GlobalObserver.inst.getCoast(PriceType);
            }
        }
        public List<callHand> ring;
        public List<callHand> braslet;
        public List<callHand> tatoo;
        public List<callHand> nails;
    }

    [Serializable]
    public class callHand
    {
        public hType HandHType;
        public GameObject handObj;
        public Sprite spIcon;
        public bool isLock;
        public string nameUnlock;
        public bool needClear;

        public double price
        {
            get
            {
                return GlobalObserver.inst.getCoast(PriceType);
            }
        }
        public bool isActive
        {
            get
            {
                // Unlike handTypes, this key has no underscores around the hType name: nameUnlock
                // is followed directly by the hType name and then "_activation". The two classes
                // therefore never share a key, even for equal names.
                if (PlayerPrefs.HasKey(nameUnlock +HandHType+"_activation"))
                {
                    var res = bool.Parse(PlayerPrefs.GetString(nameUnlock + HandHType + "_activation"));
                    return res;
                }

                PlayerPrefs.SetString(nameUnlock + HandHType+"_activation", false.ToString());
                return false;
            }
            set
            { PlayerPrefs.SetString(nameUnlock + HandHType + "_activation", value.ToString()); }
        }

        public CallPriceSP typeSpriteCoinPrice;
        public coastType PriceType;

    }
}
