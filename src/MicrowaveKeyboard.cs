/// <summary>
/// Gives the microwave keypad its own static opened, unlocked and typed-code state.
/// </summary>
public class MicrowaveKeyboard : CodeKeyboard<MicrowaveKeyboard> {
}
