/// <summary>
/// Enum of popup text choices, from popup_add through hand.
/// </summary>
public enum popUpText
{
    popup_add,
    popup_need,
    buy_item,
    but_item_game,
    openElementAtSelector,
    hand
}
