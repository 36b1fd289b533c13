/// <summary>
/// Gives the treasure keypad its own static opened, unlocked and typed-code state.
/// </summary>
public class TreasureKeyboard : CodeKeyboard<TreasureKeyboard> {
}
