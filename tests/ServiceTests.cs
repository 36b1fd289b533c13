/*
 * Exercises the game's network-facing services against a local GameWebServer whose Config entries
 * tests set through Serve: stats upload, remote config, the rating prompt, localization, ads,
 * score ranges and the web teaser. Tests drive the game by loading levels through Start, pressing
 * buttons through Press and completing a level through TakeCheese. Each test that changes server
 * state undoes it in a finally block, so later tests see the same server. Most tests end by
 * checking that Host recorded no exceptions.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using AdMob;
using Http;
using UnityEngine;
using upoutavka;
using Xunit;

public class ServiceTests : GameTest
{
	/// <summary>
	/// Every use goes through GameWebServer.Start (), so callers never need to start the server
	/// themselves.
	/// </summary>
	static GameWebServer Web { get { return GameWebServer.Start (); } }

	/// <summary>
	/// A null value removes the key; any other value sets it. Config is locked while it changes.
	/// </summary>
	static void Serve (string key, string value)
	{
		lock (Web.Config) if (value == null) Web.Config.Remove (key); else Web.Config [key] = value;
	}

	// Loads a level and runs it past the reload at start.
	static void Start (int level, Action objects = null)
	{
		CheeseLevel (level, objects);
		Host.LoadLevel (level);
		Host.Run (100);
	}

	/// <summary>
	/// Drags from x 500 to x 1500 at y 500, then runs 10 steps so the completion is handled.
	/// </summary>
	static void TakeCheese ()
	{
		Drag (new Vector3 (500, 500, 0), new Vector3 (1500, 500, 0));
		Host.Run (10);
	}

	/// <summary>
	/// Sends the message to the "Buttons" object, then runs 100 steps so the resulting reload or
	/// level change settles.
	/// </summary>
	static void Press (string message)
	{
		GameObject.Find ("Buttons").SendMessage (message);
		Host.Run (100);
	}

	[Fact]
	public void S1_Analytics ()
	{
		// The count before the test makes sent the index of this test's first upload, whatever
		// earlier tests posted.
		int sent = Web.ReceivedData.Count;
		// The stats server is down at start; a failed upload keeps the queue for the next one.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter ();
		Web.Down = true;
		// The finally block restores the console writer and brings the server back up even if an
		// assertion fails.
		try {
			Start (13);
			Press ("Restart");
			Console.SetOut (log);
			Tracker.GetInstance ().SendData ();
			Assert.True (Host.RunUntil (() => log.ToString ().Contains ("Connection not available")));
		} finally {
			Console.SetOut (console);
			Web.Down = false;
		}
		Press ("Restart");
		Assert.True (Host.RunUntil (() => Web.ReceivedData.Count > sent, 60));
		JsonElement upload = JsonDocument.Parse (Web.ReceivedData [sent]).RootElement;
		// The expected datahash is the lowercase hex MD5 of the UTF-8 bytes of the device
		// identifier followed by the suffix string.
		Assert.Equal (Convert.ToHexStringLower (MD5.HashData (Encoding.UTF8.GetBytes (SystemInfo.deviceUniqueIdentifier + "SALT_PLACEHOLDER"))), upload.GetProperty ("datahash").GetString ());
		Assert.Equal (SystemInfo.deviceUniqueIdentifier, upload.GetProperty ("userhash").GetString ());
		Assert.Equal (BuildHandler.AppVersion, upload.GetProperty ("version").GetString ());
		JsonElement levels = upload.GetProperty ("levels");
		// Entry 0 is the level start with levelID 13. Entry 1 has levelRestarts 2 because the
		// Restart pressed while the server was down and the one just above are both counted.
		Assert.Equal (new[] { "0", "1" }, levels.EnumerateObject ().Select (p => p.Name));
		Assert.Equal (13, levels.GetProperty ("0").GetProperty ("levelID").GetInt32 ());
		Assert.Equal (2, levels.GetProperty ("1").GetProperty ("levelRestarts").GetInt32 ());
		Assert.Equal (0, levels.GetProperty ("1").GetProperty ("levelCompleted").GetInt32 ());
		// The next upload carries only what was queued since.
		Press ("Restart");
		Assert.True (Host.RunUntil (() => Web.ReceivedData.Count > sent + 1, 60));
		levels = JsonDocument.Parse (Web.ReceivedData [sent + 1]).RootElement.GetProperty ("levels");
		// A third Restart gives a levelRestarts of 3, sent as entry 0 of the second upload.
		Assert.Equal (3, levels.EnumerateObject ().Single (p => p.Name == "0").Value.GetProperty ("levelRestarts").GetInt32 ());
		// Two uploads started in one frame send the queue once.
		Tracker.GetInstance ().TrackEventWithNetwork (new TrackDataCheese (13, 0, 0, 0, false));
		Tracker.GetInstance ().SendData ();
		Assert.True (Host.RunUntil (() => Web.ReceivedData.Count > sent + 2));
		// The first wait sees one new upload. The second wait gets one step to find another and
		// must not.
		Assert.False (Host.RunUntil (() => Web.ReceivedData.Count > sent + 3, 1));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void S2_RemoteConfig ()
	{
		// Setting ads_preupload_url lets the test wait until the remote config has been fetched.
		Serve ("ads_preupload_url", "https://teaser.example/upload");
		try {
			Start (13);
			Assert.True (Host.RunUntil (() => NetworkConfig.GetInstance ().GetValue ("ads_preupload_url") != null));
			GameObject.Find ("GameController").SendMessage ("OpenMoreGames");
			// With no url_more served, OpenMoreGames opens the built-in address.
			Assert.Equal ("http://www.galdalin.cz", Host.openedUrls.Last ());
			// The lines are fetched again each hour.
			Serve ("url_more", "http://more.example/games");
			// After 179000 steps the value served above has still not been fetched. Within 30 more
			// steps it must appear.
			Host.Run (179000);
			Assert.Null (NetworkConfig.GetInstance ().GetValue ("url_more"));
			Assert.True (Host.RunUntil (() => NetworkConfig.GetInstance ().GetValue ("url_more") != null, 30));
			GameObject.Find ("GameController").SendMessage ("OpenMoreGames");
			Assert.Equal ("http://more.example/games", Host.openedUrls.Last ());
		} finally {
			Serve ("url_more", null);
			Serve ("ads_preupload_url", null);
		}
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void S3_ReviewPrompt ()
	{
		// The levels NextLevel is expected to load after 13, in order. Each gets a cheese layout
		// before Start.
		int[] order = { 12, 11, 14, 15, 26, 30, 29, 28, 27 };
		foreach (int l in order) CheeseLevel (l);
		Start (13);
		// Ten completed levels pass with no prompt before each completion. The prompt appears only
		// after the tenth.
		for (int i = 0; i < 10; i++) {
			Assert.Null (ReviewRequest.lastRequest);
			TakeCheese ();
			if (i < 9) {
				Press ("NextLevel");
				Assert.Equal (order [i], Application.loadedLevel);
			}
		}
		Assert.Equal ("Enjoying the game?\nIf you like it, please take a moment to review it. Thank you!\n[Remind me later] [Review] [No, thanks]\nhttp://reviews.example/app/itunes.php?app=cheeseworld&lang=en", ReviewRequest.lastRequest);
		// The completed-level counter is back to 0 once the prompt has been shown.
		Assert.Equal (0, AskForReviewController.GetInstance ().finishedLevels);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void S4_Localization ()
	{
		Start (13, () => {
			new GameObject ("ForEn").AddComponent<OnlyOnLocalization> ();
			// The object requiring "cs" must not be found under English. GameObject.Find returns
			// only active objects, so this holds whether it was disabled or destroyed.
			new GameObject ("ForCs").AddComponent<OnlyOnLocalization> ()._langReq = "cs";
		});
		Assert.Equal ("en", Localization.GetInstance ().LangID);
		Assert.Equal ("Review", Localization.GetInstance ().GetValue ("revReview"));
		Assert.True (GameObject.Find ("ForEn").activeSelf);
		Assert.Null (GameObject.Find ("ForCs"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void S4_LanguageWithoutTable ()
	{
		// A system language with no table falls back to "en" and the English strings. The finally
		// block restores English for later tests.
		Application.systemLanguage = SystemLanguage.French;
		try {
			Assert.Equal ("en", Localization.GetInstance ().LangID);
			Assert.Equal ("Review", Localization.GetInstance ().GetValue ("revReview"));
		} finally {
			Application.systemLanguage = SystemLanguage.English;
		}
	}

	[Fact]
	public void S5_Ads ()
	{
		Start (13, () => {
			GameObject p = new GameObject ("Panel");
			p.SetActive (false);
			new GameObject ("AdGuard").AddComponent<HideAdsWhenActive> ()._object = p;
		});
		GameObject panel = GameObject.Find ("AdGuard").GetComponent<HideAdsWhenActive> ()._object;
		AdController ads = AdController.GetInstance ();
		// Constructing an Ad registers it with the controller, so the second one is the last ad.
		Ad first = new Ad (0), last = new Ad (1, 0.5f, 1f);
		Assert.Same (last, ads.GetLastAd ());
		// Activating the guarded panel hides every ad, and deactivating it shows them again.
		panel.SetActive (true);
		Host.Run (1);
		Assert.False (first.Visible || last.Visible);
		panel.SetActive (false);
		Host.Run (1);
		Assert.True (first.Visible && last.Visible);
		Press ("Restart");
		// Restart empties the ad list. The ad created next is also gone once the level is
		// completed.
		Assert.Empty (ads.AdList);
		Assert.Null (ads.GetLastAd ());
		new Ad (0);
		TakeCheese ();
		Assert.Empty (ads.AdList);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void S6_ScoreRanges ()
	{
		ScoreRanges ranges = ScoreRanges.GetInstance ();
		// Level 7 has silver from 14 and bronze from 24. The "O3" key gives 40 and 76.
		Assert.Equal (new[] { 14, 24 }, new[] { ranges.GetSilverStart (7), ranges.GetBronzeStart (7) });
		Assert.Equal (new[] { 40, 76 }, new[] { ranges.GetSilverStart ("O3"), ranges.GetBronzeStart ("O3") });
	}

	[Fact]
	public void S7_WebTeaser ()
	{
		Serve ("ads_preupload_url", "https://teaser.example/upload");
		try {
			Start (13);
			Assert.True (Host.RunUntil (() => NetworkConfig.GetInstance ().GetValue ("ads_preupload_url") != null));
			GameObject game = null;
			Host.Build (() => {
				game = new GameObject ("Game");
				GameObject teaser = new GameObject ("Teaser");
				UpoutavkaController c = teaser.AddComponent<UpoutavkaController> ();
				c.sprite = Sprite (new GameObject ("TeaserSprite"), 100, 100).gameObject.AddComponent<UpoutavkaSprite> ();
				c._timerLabel = new GameObject ("TeaserLabel").AddComponent<tk2dTextMesh> ();
				c.holdOnObject = game;
			});
			// The teaser keeps holdOnObject inactive from the moment it is built.
			Assert.False (game.activeSelf);
			GameObject.Find ("Teaser").SendMessage ("OnClickOnAd");
			// Clicking the teaser opens the served ads_preupload_url.
			Assert.Equal ("https://teaser.example/upload", Host.openedUrls.Last ());
			Host.Run (2);
			Assert.False (game.activeSelf);
			// Two steps after the click the label shows "7", and the held object is still
			// inactive.
			Assert.Equal ("7", GameObject.Find ("TeaserLabel").GetComponent<tk2dTextMesh> ().text);
			Host.Run (160);
			// 160 steps later the held object is active again and the teaser is gone.
			Assert.True (game.activeSelf);
			Assert.Null (GameObject.Find ("Teaser"));
		} finally {
			Serve ("ads_preupload_url", null);
		}
		Assert.Empty (Host.exceptions);
	}
}
