public class BuildHandler {

	/// <summary>
	/// "VERSION.PATCH.REVISION" as LevelHandler numbers the game, e.g. "0.1.20".
	/// </summary>
	public static string AppVersion {
		get {
			LevelHandler handler = LevelHandler.getHandler ();
			return handler.VERSION + "." + handler.PATCH + "." + handler.REVISION;
		}
	}
}
