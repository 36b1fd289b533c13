/// <summary>
/// FieldManager's stage: `selecting` (the default) shows the tutorial arrow, `playing` is free play.
/// </summary>
public enum ChessState { selecting, playing }
