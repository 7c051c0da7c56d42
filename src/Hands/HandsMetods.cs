/*
 * Declares enums for the hand screens: button categories, hand types and price choices.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Hands {
    public enum buttonStatus {
        none, hand, ring, braslets, tatou, nail
    }

    public enum hType {
        famale_white, famale_black, male_white, male_black
    }

    public enum CallPriceSP {
        empty, s25, s50, s75, floatPrice
    }
}
