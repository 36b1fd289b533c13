using UnityEngine;

public class ReviewLink {

	/// <summary>
	/// The review page's address in the player's language.
	/// </summary>
	public static string GetLink () {
		return "http://reviews.example/app/itunes.php?app=cheeseworld&lang=" + MonoSingletonPersistent<Localization>.GetInstance ().LangID;
	}
}
