/*
 * Polls a publicly set count of finished levels every fixed step and, when it reaches exactly ten,
 * resets it and shows a localized review prompt.
 */
using Http;
using UnityEngine;

public class AskForReviewController : MonoSingletonPersistent<AskForReviewController>
{
	private LevelHandler levelHandler;

	public int finishedLevels;

	private bool[] _reviews = new bool[3];

	protected override void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
		levelHandler = LevelHandler.getHandler();
	}

	private void send()
	{
		// Each prompt label comes from Localization, and the current language ID is appended to
		// the review link.
		ReviewRequest.AskForReview(MonoSingletonPersistent<Localization>.GetInstance().GetValue("revTitle"), MonoSingletonPersistent<Localization>.GetInstance().GetValue("revMessage"), MonoSingletonPersistent<Localization>.GetInstance().GetValue("revRemindMeLater"), MonoSingletonPersistent<Localization>.GetInstance().GetValue("revReview"), MonoSingletonPersistent<Localization>.GetInstance().GetValue("revDontRemindMe"), "http://reviews.example/app/itunes.php?app=cheeseworld&lang=" + MonoSingletonPersistent<Localization>.GetInstance().LangID);
	}

	private void FixedUpdate()
	{
		// The count must land on exactly 10; any value above it never triggers the prompt.
		if (finishedLevels == 10)
		{
			// Reset before sending so the next fixed step does not prompt again.
			finishedLevels = 0;
			send();
		}
	}
}
