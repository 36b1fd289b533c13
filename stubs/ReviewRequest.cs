// Stand-in for the native rate-the-app dialog plugin: AskForReview writes the dialog to the
// console and keeps it in lastRequest.
using UnityEngine;

namespace Http
{
	public class ReviewRequest
	{
		public static string lastRequest;

		public static void AskForReview (string title, string message, string laterButton, string reviewButton, string neverButton, string url)
		{
			lastRequest = title + "\n" + message + "\n[" + laterButton + "] [" + reviewButton + "] [" + neverButton + "]\n" + url;
			Debug.Log ("ReviewRequest: " + lastRequest);
		}
	}
}
