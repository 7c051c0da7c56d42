/// <summary>
/// Declares four enums of game settings: typeB outside the namespace, then lock, game-mode and
/// coastType choices inside GlobalStats.
/// </summary>
public enum typeB {
    hand,knife
}

namespace GlobalStats {
    public enum LockTypeKnife {
        ads, mony,nones
    }

    public enum GametypeEnum {
        Infinity,
        Limited
    }

    public enum coastType {
        none, popup, health, zero, low, medium, hard, veryhard,
        knifeLow, knifeMedium, knifeHard, hand
    }
}
