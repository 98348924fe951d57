/*
 * These tests start the game through Program from a freshly reset Engine, drive it with the
 * example's tap, push and wait commands or direct calls, and then check scene objects, labels,
 * Time.timeScale, PlayerPrefs and lines in Engine.Log. Each test gets an empty prefs file and a
 * reset engine from the constructor, and Dispose fails any test whose log mentions an exception.
 * The helpers Start, Stack, Lose and Speed step single frames through Until and treat one frame as
 * a sixtieth of a second. Parallel runs are disabled because every test shares the static Engine,
 * the singletons and one prefs file.
 */
using System;
using System.IO;
using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as the example does, from a reset engine, and plays it with the
// example's commands.
public class GameTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. The path is set
	/// and the file deleted before Engine.Reset, so the reset engine starts with nothing saved.
	/// File.Delete does not throw when the file is absent.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "tower-tests-prefs.txt");
		File.Delete(PlayerPrefs.file);
		Engine.Reset();
	}

	/// <summary>
	/// Runs after each test. A test whose asserts all passed still fails if any logged line
	/// contains "Exception", which catches errors the game only logged.
	/// </summary>
	public void Dispose() => Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));

	/// <summary>
	/// These are evaluated on every use and never cached, so after an Engine.Reset they ask the
	/// singleton again.
	/// </summary>
	static MainManager Main => MainManager.Instance;
	static MxGameMgr Game => MxGameMgr.GetInstance();
	/// <summary>
	/// Pieces keeps Engine.Objects order, and Swinging takes the last piece, which relies on the
	/// newest piece coming last. Stack treats the second-to-last piece as the top of the tower.
	/// </summary>
	static GameObject[] Pieces => Engine.Objects.Where(g => g.GetComponent<MxBox>() != null).ToArray();
	static GameObject Swinging => Pieces.Last();
	static GameObject Find(string name) => GameObject.Find(name);
	static string Text(string name) => Find(name).GetComponent<UILabel>().text;
	/// <summary>
	/// Counts log lines containing the text anywhere, so "AdMob" matches every AdMob line. Counts
	/// build up since the reset unless a test clears Engine.Log.
	/// </summary>
	static int Count(string log) => Engine.Log.Count(line => line.Contains(log));

	static void Start(SystemLanguage language = SystemLanguage.English)
	{
		Program.Start(language);
		// Two tenths of a second lets the Loading scene hand over to Game, which the first test
		// shows happens within 0.1 s.
		Engine.Run(0.2f);
	}

	static void Do(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
	}

	static void Until(Func<bool> done, float seconds = 10)
	{
		// Checks done before each frame, so no frame runs if it already holds. The default of 10
		// seconds allows at most 600 frames, and the final assert fails the test on timeout.
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Engine.Frame();
		Assert.True(done());
	}

	// Drops the swinging piece over the top of the tower (or the land) and waits until it counts.
	static void Stack()
	{
		var pieces = Pieces;
		// With only the swinging piece present there is no tower yet, so the target is x = 0 over
		// the land. For example, with the top piece at x = 0.5, the drop waits until the swinging
		// piece is between 0.2 and 0.8.
		float x = pieces.Length > 1 ? pieces[^2].transform.position.x : 0;
		int score = Game.GetScore();
		Until(() => Math.Abs(Swinging.transform.position.x - x) < 0.3f);
		Do("tap Core");
		// A rising score is the signal that the dropped piece counted.
		Until(() => Game.GetScore() > score);
	}

	// Drops the swinging piece beside the land and waits for the round to end.
	static void Lose()
	{
		// Waits until the swinging piece is more than 2.7 from the centre and every other piece is
		// more than 1.1 away from it sideways. A drop there meets neither land nor tower, and the
		// round ends in GM_READY.
		Until(() => Pieces.All(p => p == Swinging ? Math.Abs(p.transform.position.x) > 2.7f
			: Math.Abs(p.transform.position.x - Swinging.transform.position.x) > 1.1f));
		Do("tap Core");
		Until(() => Game.GetGameMode() == GameMode.GM_READY);
	}

	static float Speed()
	{
		// The sample is taken inside |x| < 2. One frame's movement times 60 gives units per
		// second, so 0.1 moved in one frame reads as 6.
		Until(() => Math.Abs(Swinging.transform.position.x) < 2);
		float x = Swinging.transform.position.x;
		Engine.Frame();
		return Math.Abs(Swinging.transform.position.x - x) * 60;
	}

	//==== What the player sees and does

	[Fact]
	public void LoadingShowsItsSpriteThenLoadsTheGame()
	{
		// Calls Program.Start directly, without the helper's run, so the Loading scene can be
		// inspected before any frame passes.
		Program.Start(SystemLanguage.Turkish);
		Assert.Equal("loading_Turkish", Find("loading").GetComponent<UISprite>().spriteName);
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(SystemLanguage.English, "SCORE", "frame1", "AdMob banner 1 shown")]
	[InlineData(SystemLanguage.Japanese, "SCORE", "frame1_japanese", "Nend NendAdBanner shown")]
	[InlineData(SystemLanguage.Turkish, "SKOR", "frame1", "AdMob banner 1 shown")]
	public void GameStartsOnTheLocalizedReadyScreen(SystemLanguage language, string score, string frame, string banner)
	{
		Start(language);
		// The ready screen holds time at zero until a round starts.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("title"));
		Assert.NotNull(Find("btn_start"));
		Assert.NotNull(Find("Infopopup"));
		Assert.Null(Find("pause"));
		Assert.Null(Find("Label - Score"));
		Assert.Equal(score, Text("Label - Score Text"));
		Assert.Equal(frame, Find("info 1").GetComponent<UISprite>().spriteName);
		Assert.Equal(language == SystemLanguage.Japanese, Main.bForJapan);
		Assert.Equal(1, Count(banner));
		Assert.True(Main.m_MusicSource.isPlaying);
	}

	[Fact]
	public void SavedSoundSettingsAndPremiumAreRead()
	{
		// Set before Start so the game reads them while starting. The constructor emptied the
		// file, so only these keys exist.
		PlayerPrefs.SetInt("MUSIC", 0);
		PlayerPrefs.SetInt("SOUND", 0);
		PlayerPrefs.SetInt("PREMIUM", 1);
		Start();
		Assert.False(Main.bMusic);
		Assert.False(Main.m_MusicSource.isPlaying);
		Assert.Equal(0, Main.m_SoundSource.volume);
		Assert.Equal(1, Count("PREMIUM OK"));
		Assert.Equal(0, Count("banner"));
		Assert.Null(Find("btn_noads"));
	}

	[Fact]
	public void StartingARoundShowsThePlayScreenAndSwingsAPiece()
	{
		Start();
		Do("tap btn_start");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("title"));
		Assert.Null(Find("Infopopup"));
		Assert.NotNull(Find("pause"));
		Assert.Equal("SCORE: 0", Text("Label - Score"));
		Assert.Equal("direk1(Clone)", Swinging.name);
		float x = Swinging.transform.position.x;
		Do("wait 0.2");
		Assert.NotEqual(x, Swinging.transform.position.x);
	}

	[Fact]
	public void DroppedPiecesStackCountAndTheCameraFollows()
	{
		Start();
		Do("tap btn_start");
		// The first speed is taken before any stack, and the later assert expects the swing to be
		// faster after one piece counts.
		float first = Speed();
		Stack();
		Assert.Equal("SCORE: 1", Text("Label - Score"));
		// Precision 3 compares values rounded to three decimals. The first piece rests at y = -1
		// and the next piece swings at y = 4.
		Assert.Equal(-1, Pieces[0].transform.position.y, 3);
		Assert.Equal("cat1(Clone)", Swinging.name);
		Assert.Equal(4, Swinging.transform.position.y, 3);
		Assert.True(Speed() > first);
		Stack();
		Stack();
		Do("wait 0.3");
		// After three stacks and 0.3 s, the camera has widened and risen to these values, and the
		// swinging piece sits at y = 6.
		Assert.Equal(7.2f, Camera.main.orthographicSize, 2);
		Assert.Equal(1.65f, Camera.main.transform.position.y, 2);
		Assert.Equal(6, Swinging.transform.position.y, 3);
		// A fractional frame count, and a second zoom while one runs, end on the target.
		MxCamera.instance.ZoomCamera(8, true, 2.5f);
		// Six frames at sixty per second is more than the 2.5 frames this zoom asked for.
		Do("wait 0.1");
		Assert.Equal(8, Camera.main.orthographicSize, 3);
		MxCamera.instance.ZoomCamera(10, true, 10);
		Do("wait 0.05");
		// Three frames into a ten-frame zoom toward 10, this call takes over, and thirty frames
		// later the size is 7, not 10.
		MxCamera.instance.ZoomCamera(7, true, 10);
		Do("wait 0.5");
		Assert.Equal(7, Camera.main.orthographicSize, 3);
	}

	[Fact]
	public void ATapOnEitherHalfPushesTheFallingPieceTheOtherWay()
	{
		Start();
		// The first "tap Core" drops the swinging piece, and the pushes then act on that falling
		// piece.
		Do("tap btn_start", "tap Core", "push left");
		Assert.Equal(1, Swinging.GetComponent<Rigidbody2D>().velocity.x, 3);
		Do("push right", "push right");
		Assert.Equal(-1, Swinging.GetComponent<Rigidbody2D>().velocity.x, 3);
	}

	[Fact]
	public void ARoundEndsWhenAPieceReachesTheWater()
	{
		Start();
		Do("tap btn_start");
		Stack();
		Stack();
		// The two stacked pieces are kept before Lose so their velocity can be checked after the
		// round ends.
		var tower = Pieces.Take(2).ToArray();
		Lose();
		Assert.NotNull(Find("Endpopup"));
		Assert.Equal("2", Text("Label - End Score"));
		Assert.Equal("HIGHSCORE !", Text("Label - Highscore"));
		Assert.NotNull(Find("fx_effect"));
		Assert.Null(Find("Label - Best Score"));
		Assert.Equal(1, Count("Main Camera plays end"));
		Assert.Equal(1, Count("MusicSource stops"));
		Assert.Equal(1, Count("AdMob rectangle"));
		Assert.Equal(1, Count("AdMob interstitial shown"));
		// The tower pieces are flung upward faster than 5 when the round ends.
		Assert.All(tower, p => Assert.True(p.GetComponent<Rigidbody2D>().velocity.y > 5));
		Assert.Equal(2, PlayerPrefs.GetInt("HIGHSCORE"));
		// The reset shows that the best score and play count survive through the saved prefs.
		Engine.Reset();
		Assert.Equal(2, MxOptionMgr.GetInstance().GetBestScore());
		Assert.Equal(1, MxOptionMgr.GetInstance().GetPlayCount());
	}

	[Fact]
	public void TheNextRoundClearsTheEndPopupAndComparesWithTheNewBest()
	{
		Start();
		Do("tap btn_start");
		Stack();
		Lose();
		// Starting again removes the end popup and the old tower, so only the new swinging piece
		// remains.
		Do("tap btn_start");
		Assert.Null(Find("Endpopup"));
		Assert.Null(Find("Label - Highscore"));
		Assert.Null(Find("fx_effect"));
		Assert.Single(Pieces);
		Assert.Equal(1, Count("AdMob banner 2 removed"));
		Assert.Equal(1, Count("AdMob banner 3 shown"));
		// Scoring 0 against a best of 1 shows the best score label instead of the high score. This
		// second round's interstitial comes from AppLovin, where the first round's came from
		// AdMob.
		Lose();
		Assert.Equal("BEST SCORE: 1", Text("Label - Best Score"));
		Assert.Null(Find("Label - Highscore"));
		Assert.Equal(1, Count("AppLovin interstitial shown"));
	}

	[Fact]
	public void ACaptureFramesTheTowerAndShowsAPreviewUntilTheNextDrop()
	{
		Start();
		Do("tap btn_start");
		for (int i = 0; i < 6; i++)
			Stack();
		// Lets the camera settle after six stacks, so the size and height saved below are the
		// framing the capture must restore.
		Do("wait 0.5");
		float size = Camera.main.orthographicSize;
		float y = Camera.main.transform.position.y;
		Do("tap btn_screenshot", "wait 0.5");
		// During the capture the camera frames the whole tower at 7.4 and 3.1, with the best line
		// hidden. A second later both are back and the preview is shown.
		Assert.Equal(7.4f, Camera.main.orthographicSize, 2);
		Assert.Equal(3.1f, Camera.main.transform.position.y, 2);
		Assert.Null(Find("best_line"));
		Do("wait 1");
		Assert.Equal(size, Camera.main.orthographicSize, 2);
		Assert.Equal(y, Camera.main.transform.position.y, 2);
		Assert.NotNull(Find("screenshot"));
		Assert.NotNull(Find("best_line"));
		// 18 is the length of "Screenshot saved: ", so the rest of the line is the file path. The
		// file is deleted so the test leaves nothing behind.
		var file = Engine.Log.Single(l => l.StartsWith("Screenshot saved: ")).Substring(18);
		Assert.True(File.Exists(file));
		File.Delete(file);
		Do("tap Core");
		Assert.Null(Find("screenshot"));
	}

	[Fact]
	public void TheGuideLineFollowsThePieceAndSlowResetsTheSwing()
	{
		Start();
		Do("tap btn_start", "tap btn_line");
		Do("wait 0.3");
		// The guide line's x equals the piece's exactly, with no tolerance.
		Assert.Equal(Swinging.transform.position.x, Find("line").transform.position.x);
		Stack();
		Stack();
		Assert.True(Speed() > 6);
		Do("tap btn_slow");
		// After two stacks the swing runs above 6 units per second, and slow sets it to 5.
		Assert.Equal(5, Speed(), 2);
		Do("tap btn_line");
		Assert.Null(Find("line"));
	}

	[Fact]
	public void ThePieceTypeSetsTheLandMass()
	{
		Start();
		Do("tap btn_steel");
		Assert.Equal(BoxType.BT_STEEL, Game.GetBoxType());
		// Steel gives the land a mass of 1 and balloon gives 0.04.
		Assert.Equal(1, Game.land.GetComponent<Rigidbody2D>().mass, 3);
		Do("tap btn_balloon");
		Assert.Equal(0.04f, Game.land.GetComponent<Rigidbody2D>().mass, 3);
	}

	[Fact]
	public void PauseFreezesTimeAfterTheFadeAndResumes()
	{
		Start();
		Do("tap btn_start", "tap pause", "wait 0.1");
		Assert.NotNull(Find("Pause"));
		// At 0.1 s the popup is open but time still runs. By 0.3 s the fade is fully opaque and
		// time is frozen, so the piece does not move during the next second.
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.2");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Find("fade").GetComponent<UISprite>().color.a);
		float x = Swinging.transform.position.x;
		Do("wait 1");
		Assert.Equal(x, Swinging.transform.position.x);
		// Closing resumes time within 0.2 s and clears the fade.
		Do("tap Pause", "wait 0.2");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("Pause"));
		Assert.Equal(0, Find("fade").GetComponent<UISprite>().color.a);
		// Closed before the fade ends, the popup freezes nothing afterwards.
		Do("tap pause", "tap Pause", "wait 0.3");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheSettingsPopupFadesInAndOut()
	{
		Start();
		Do("tap btn_start", "tap btn_settings", "wait 0.2");
		var settings = Find("Settings").GetComponent<UISprite>();
		// After 0.2 s the popup is fully opaque and its background at full scale. Closing returns
		// both to zero and removes the popup.
		Assert.Equal(1, settings.color.a);
		Assert.Equal(1, Find("settings_bg").transform.localScale.x);
		Do("tap btn_close", "wait 0.2");
		Assert.Null(Find("Settings"));
		Assert.Equal(0, settings.color.a);
		Assert.Equal(0, Find("settings_bg").transform.localScale.x);
	}

	[Fact]
	public void TheAchievementPopupOpensCountsItsAlarmDownAndCloses()
	{
		Start();
		// Opening takes up to 0.8 s, during which the popup fades in and the menu fades out.
		Do("tap btn_home", "tap menu04_achivement", "wait 0.8");
		Assert.Equal(1, Find("achivement_popup").GetComponent<AnimatedAlpha>().alpha);
		Assert.Equal(0, Find("menu").GetComponent<AnimatedAlpha>().alpha);
		// A tap on an empty spot reaches no item further along the line from the centre.
		Engine.Tap(Camera.main.WorldToScreenPoint(new Vector3(0.35f, -1)));
		// progress_03 still being present after the frame shows the tap hit nothing.
		Engine.Frame();
		Assert.NotNull(Find("progress_03"));
		// Heart dims its item and progress_02 and sets the alarm sprite. Coins then removes the
		// alarm entirely.
		Do("tap heart_btn");
		Assert.NotNull(Find("achivement_heart_dim"));
		Assert.NotNull(Find("progress_02_dim"));
		Assert.Null(Find("progress_02"));
		Assert.Equal("achivement_alram_01@sprite", Find("achivement_alram_out").GetComponent<UISprite>().spriteName);
		Do("tap coins_btn");
		Assert.Null(Find("achivement_alram_out"));
		Assert.NotNull(Find("progress_03_dim"));
		// Closing takes between 0.9 and 1 s, after which the popup and its scroll are gone and the
		// menu is fully visible again.
		Do("tap Btn_back", "wait 0.9");
		Assert.NotNull(Find("achivement_popup"));
		Do("wait 0.1");
		Assert.Null(Find("achivement_popup"));
		Assert.Null(Find("achivement_scroll"));
		Assert.Equal(1, Find("menu").GetComponent<AnimatedAlpha>().alpha);
	}

	[Fact]
	public void TheMessagesPopupOpensCountsItsAlarmDownAndCloses()
	{
		Start();
		Do("tap btn_home", "tap menu03_message", "wait 0.8");
		Assert.Equal(1, Find("message_popup").GetComponent<AnimatedAlpha>().alpha);
		Do("tap conis_normal");
		Assert.NotNull(Find("message_list02_dim"));
		// One distinct message read sets both alarm sprites. Reading the second message removes
		// both.
		Assert.Equal("count_01@sprite", Find("message_alram_in").GetComponent<UISprite>().spriteName);
		Assert.Equal("message_alram_01@sprite", Find("message_alram_out").GetComponent<UISprite>().spriteName);
		// A repeat tap on the same message does not count.
		Do("tap conis_normal");
		Assert.NotNull(Find("message_alram_in"));
		Do("tap heart_normal");
		Assert.Null(Find("message_alram_in"));
		Assert.Null(Find("message_alram_out"));
		Do("tap button_back", "wait 1");
		Assert.Null(Find("message_popup"));
	}

	[Fact]
	public void TheMenuLoadsItsScenesAndTheWayHomeRestartsTime()
	{
		Start();
		// Time is frozen on the ready screen, and going home sets it back to 1.
		Assert.Equal(0, Time.timeScale);
		Do("tap btn_home");
		Assert.Equal("01_Title", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		foreach (var (button, scene) in new[] { ("menu01_play", "02_Play"), ("menu02_stage", "03_Stage"),
			("menu05_end", "04_Endpopup"), ("menu06_animation", "05_Animation") })
		{
			// Reloads the title before each button, so every tap starts from the menu rather than
			// from the last loaded scene.
			Engine.Load("01_Title");
			Do("tap " + button);
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void AnUnpaidPurchaseChangesNothing()
	{
		Start();
		Do("tap btn_noads");
		// An unpaid purchase logs one failure line from each handler and saves no PREMIUM key.
		Assert.Equal(1, Count("Product YOUR_NOADS_PRODUCT_ID purchase Failed"));
		Assert.Equal(1, Count("Product2 YOUR_NOADS_PRODUCT_ID purchase Failed"));
		Assert.False(Main.bPremium);
		Assert.False(PlayerPrefs.HasKey("PREMIUM"));
		Assert.NotNull(Find("btn_noads"));
		// The handler unsubscribed itself, so a second try answers once more each.
		Do("tap btn_noads");
		Assert.Equal(2, Count("Product2 YOUR_NOADS_PRODUCT_ID purchase Failed"));
	}

	[Fact]
	public void APaidPurchaseRemovesTheAdsForGood()
	{
		Start();
		// Sends the store's success event straight to the purchase manager, carrying the game's
		// own product id.
		SA_Singleton<UM_InAppPurchaseManager>.instance.dispatch("on_purchase_flow_finished",
			new UM_PurchaseResult { isSuccess = true, product = new UM_InAppProduct { id = GameScript.NOADS_PRODUCT_ID } });
		Assert.Equal(1, Count("AdMob banner 1 removed"));
		// The banner is removed at once. After clearing the log, the premium check follows within
		// 0.1 s and no AdMob line appears.
		Engine.Log.Clear();
		Do("wait 0.1");
		Assert.Equal(1, Count("PREMIUM OK"));
		Assert.Equal(0, Count("AdMob"));
		Assert.Null(Find("btn_noads"));
		Engine.Reset();
		// The reset shows the premium flag was saved.
		Assert.Equal(1, PlayerPrefs.GetInt("PREMIUM"));
	}

	[Fact]
	public void TheStoreConnectionIsLogged()
	{
		Start();
		Assert.Equal(1, Count("Billing init Success"));
		Assert.Equal(1, Count("Connected"));
	}

	[Fact]
	public void TheJapaneseEditionRotatesItsAdsRoundByRound()
	{
		Start(SystemLanguage.Japanese);
		Do("tap btn_start");
		Lose();
		// The first loss swaps the Nend banner for an AdMob rectangle and shows no interstitial.
		// The next start swaps the AdMob banner for i-mobile.
		Assert.Equal(1, Count("Nend NendAdBanner removed"));
		Assert.Equal(1, Count("AdMob rectangle 1 shown"));
		Assert.Equal(0, Count("interstitial"));
		Do("tap btn_start");
		Assert.Equal(1, Count("AdMob banner 1 removed"));
		Assert.Equal(1, Count("i-mobile Banner320"));
		Lose();
		Do("wait 0.1");
		// On the second loss, within 0.1 s, Five loads and places its rectangle and starts its
		// full ad. The full ad state then reads ADMOB.
		Assert.Equal(1, Count("OnFiveAdLoad: YOUR_FIVE_ANDROID_RECT_AD_ID"));
		Assert.Equal(1, Count("Five YOUR_FIVE_ANDROID_RECT_AD_ID placed at 380, 1740"));
		Assert.Equal(1, Count("OnFiveAdStart: YOUR_FIVE_ANDROID_FULL_AD_ID"));
		Assert.Equal(MainManager.FullBannerState.ADMOB, Main.full_banner_state);
	}

	[Fact]
	public void CloudsDriftLeftAndWrapToTheRight()
	{
		Start();
		var cloud = Find("cloud1");
		float start = cloud.transform.position.x;
		Do("wait 1");
		// The cloud stays still while time is frozen, then moves 2 to 2.1 units left in one second
		// of play.
		Assert.Equal(start, cloud.transform.position.x);
		Do("tap btn_start", "wait 1");
		Assert.InRange(start - cloud.transform.position.x, 2, 2.1f);
		Until(() => cloud.transform.position.x > 0);
		// After wrapping, the cloud reappears between 9.9 and 19.
		Assert.InRange(cloud.transform.position.x, 9.9f, 19);
		float scale = cloud.transform.localScale.x;
		var renderer = cloud.GetComponent<SpriteRenderer>();
		// The scale, read as the whole number 1 to 3, picks the sorting order, red tint and speed.
		// For example, scale 2 gives order -7, red 0.95 and 2 units per second.
		Assert.Equal(new[] { -8, -7, -6 }[(int)scale - 1], renderer.sortingOrder);
		Assert.Equal(new[] { 0.9f, 0.95f, 1f }[(int)scale - 1], renderer.color.r);
		float x = cloud.transform.position.x;
		Do("wait 1");
		Assert.Equal(new[] { 1.5f, 2f, 3f }[(int)scale - 1], x - cloud.transform.position.x, 1);
	}

	[Fact]
	public void OptionsPersistAcrossARestartAndClearAllResetsThem()
	{
		// Runs without Start. The same options object read after Engine.Reset shows the values
		// were saved, and ClearAll followed by another reset brings them back to defaults.
		var options = MxOptionMgr.GetInstance();
		options.SetPaperBox(true);
		options.SetBestScore(12);
		options.AddPlayCount();
		options.AddPlayCount();
		options.OffBGM(true);
		Engine.Reset();
		Assert.True(options.IsPaperBox());
		Assert.False(options.IsSteelBox());
		Assert.Equal(12, options.GetBestScore());
		Assert.Equal(2, options.GetPlayCount());
		Assert.True(options.GetOffBGM());
		options.ClearAll();
		Engine.Reset();
		Assert.False(options.IsPaperBox());
		Assert.Equal(0, options.GetBestScore());
		Assert.Equal(0, options.GetPlayCount());
	}

	[Fact]
	public void PiecesSoundOnceAndOnlyTheFirstSplashIsHeard()
	{
		Start();
		Do("tap btn_start");
		Stack();
		Stack();
		Do("wait 1");
		// Each of the two stacked pieces plays the drop sound once. The cat sound counts 1 after
		// the first loss and still 1 after the second.
		Assert.Equal(2, Count("Main Camera plays drop"));
		Lose();
		Assert.Equal(1, Count("Main Camera plays cat"));
		Do("tap btn_start");
		Lose();
		Assert.Equal(1, Count("Main Camera plays cat"));
	}

	[Fact]
	public void ABalloonBouncesOnItsFirstContactOnly()
	{
		Start();
		Do("tap btn_start");
		// Spawned at (0, 1) over the land, the balloon rises at about 5.5 after its first contact.
		// After falling back it rests at y = -1 within 2 s with no second bounce.
		var balloon = (GameObject)UnityEngine.Object.Instantiate(Game.srcBoxBalloon, new Vector3(0, 1), Quaternion.identity);
		Until(() => balloon.GetComponent<Rigidbody2D>().velocity.y > 0);
		Assert.Equal(5.5f, balloon.GetComponent<Rigidbody2D>().velocity.y, 1);
		Until(() => balloon.GetComponent<Rigidbody2D>().velocity.y < 0);
		Do("wait 2");
		Assert.Equal(-1, balloon.transform.position.y, 3);
		Assert.Equal(0, balloon.GetComponent<Rigidbody2D>().velocity.y, 1);
	}

	//==== The rules underneath: bounds, rotations, saved values

	[Theory]
	[InlineData(1, 1, true)]
	[InlineData(0, 0, false)]
	public void AScoreThatTiesTheBestIsAHighScoreButZeroNeverIs(int best, int score, bool high)
	{
		// Stored before Start as the best score to beat. Row one scores 1 against a best of 1 and
		// counts as high. Row two scores 0 against 0 and does not.
		PlayerPrefs.SetInt("HIGHSCORE", best);
		Start();
		Do("tap btn_start");
		for (int i = 0; i < score; i++)
			Stack();
		Lose();
		Assert.Equal(high, Find("Label - Highscore") != null);
		Assert.Equal(high, Find("fx_effect") != null);
		Assert.Equal(!high, Find("Label - Best Score") != null);
	}

	[Fact]
	public void TheInfoPopupShowsOnlyUntilARoundHasEnded()
	{
		// After one ended round and a reset, Start skips the info popup but still shows the start
		// button.
		Start();
		Do("tap btn_start");
		Lose();
		Engine.Reset();
		Start();
		Assert.Null(Find("Infopopup"));
		Assert.NotNull(Find("btn_start"));
	}

	[Fact]
	public void ATallTowerFreezesItsBaseCyclesItsPiecesAndUnlocksTypes()
	{
		Start();
		Do("tap btn_start");
		for (int i = 0; i < 14; i++)
			Stack();
		// After 14 stacks the first piece is kinematic and the second is not.
		Assert.True(Pieces[0].GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(Pieces[1].GetComponent<Rigidbody2D>().isKinematic);
		for (int i = 14; i < 20; i++)
			Stack();
		for (int i = 0; i < Pieces.Length; i++)
			Assert.Equal(i % 2 == 0 ? "direk" + (i / 2 % 3 + 1) + "(Clone)" : "cat" + (i / 2 % 10 + 1) + "(Clone)", Pieces[i].name);
		Do("wait 0.5");
		Assert.Equal(10, Camera.main.orthographicSize, 3);
		Lose();
		// Losing at 20 unlocks paper but not steel. A later round of 30 unlocks steel and saves 30
		// as the best score.
		Assert.True(MxOptionMgr.GetInstance().IsPaperBox());
		Assert.False(MxOptionMgr.GetInstance().IsSteelBox());
		Do("tap btn_start");
		for (int i = 0; i < 30; i++)
			Stack();
		Lose();
		Assert.True(MxOptionMgr.GetInstance().IsSteelBox());
		Assert.Equal(30, MxOptionMgr.GetInstance().GetBestScore());
	}

	[Fact]
	public void ACaptureRunsOnlyOnceAtATimeWhileAPieceSwings()
	{
		Start();
		// No file is saved from captures tapped before the round or right after a drop. Two quick
		// taps during the swing save exactly one file, which Single checks.
		Do("tap btn_screenshot", "tap btn_start", "tap Core", "tap btn_screenshot", "wait 2");
		Assert.Equal(0, Count("Screenshot saved"));
		Do("tap btn_screenshot", "tap btn_screenshot", "wait 2");
		File.Delete(Engine.Log.Single(l => l.StartsWith("Screenshot saved: ")).Substring(18));
	}

	[Fact]
	public void TheJapaneseRotationsRunInTheirOrder()
	{
		Start(SystemLanguage.Japanese);
		// In Japan the full ad state advances ADMOB, NEND, FIVE. From IMOBILE a call lands on
		// FIVE, and from AMOAD it lands on ADMOB after showing AMoAd.
		foreach (var state in new[] { MainManager.FullBannerState.ADMOB, MainManager.FullBannerState.NEND, MainManager.FullBannerState.FIVE })
		{
			Main.ShowFullAd();
			Assert.Equal(state, Main.full_banner_state);
		}
		Do("wait 0.1");
		Assert.Equal(1, Count(">> OnFinishLoadInterstitialAd: SUCCESS"));
		Assert.Equal(1, Count("Nend interstitial shown"));
		Main.full_banner_state = MainManager.FullBannerState.IMOBILE;
		Main.ShowFullAd();
		Assert.Equal(MainManager.FullBannerState.FIVE, Main.full_banner_state);
		Main.full_banner_state = MainManager.FullBannerState.AMOAD;
		Main.ShowFullAd();
		Assert.Equal(MainManager.FullBannerState.ADMOB, Main.full_banner_state);
		Assert.Equal(1, Count("AMoAd interstitial shown"));
		// Hiding steps the banner through IMOBILE, AMOAD, ADMOB, NEND, and the rectangle through
		// FIVE, NEND, IMOBILE, ADMOB.
		foreach (var state in new[] { MainManager.BannerState.IMOBILE, MainManager.BannerState.AMOAD, MainManager.BannerState.ADMOB, MainManager.BannerState.NEND })
		{
			Main.HideBanner();
			Assert.Equal(state, Main.banner_state);
		}
		foreach (var state in new[] { MainManager.RectAdState.FIVE, MainManager.RectAdState.NEND, MainManager.RectAdState.IMOBILE, MainManager.RectAdState.ADMOB })
		{
			Main.HideRectAd();
			Assert.Equal(state, Main.rect_ad_state);
		}
	}

	[Fact]
	public void ElsewhereTheInterstitialsRotateAndTheBannerIsAlwaysAdMob()
	{
		Start();
		Engine.Log.Clear();
		// Elsewhere interstitials rotate APPLOVIN, CHARTBOOST, ADMOB, while banner and rectangle
		// states stay ADMOB. Two GameOver calls then show two AdMob interstitials.
		foreach (var state in new[] { MainManager.FullBannerState.APPLOVIN, MainManager.FullBannerState.CHARTBOOST, MainManager.FullBannerState.ADMOB })
		{
			Main.ShowFullAd();
			Assert.Equal(state, Main.full_banner_state);
		}
		Assert.Equal(1, Count("AppLovin interstitial shown"));
		Assert.Equal(1, Count("Chartboost interstitial shown"));
		Main.HideBanner();
		Main.ShowBanner();
		Main.HideRectAd();
		Main.ShowRectangleAd();
		Assert.Equal(MainManager.BannerState.ADMOB, Main.banner_state);
		Assert.Equal(MainManager.RectAdState.ADMOB, Main.rect_ad_state);
		Assert.Equal(1, Count("AdMob banner 2 shown"));
		Assert.Equal(1, Count("AdMob rectangle 3 shown"));
		Main.GameOver();
		Main.GameOver();
		Assert.Equal(2, Count("AdMob interstitial shown"));
	}

	[Fact]
	public void APremiumPlayerSeesNoAdAndNoRotationMoves()
	{
		Start(SystemLanguage.Japanese);
		Main.bPremium = true;
		Engine.Log.Clear();
		Main.HideBanner();
		Main.HideRectAd();
		Main.ShowFullAd();
		Main.ShowBanner();
		Main.ShowRectangleAd();
		// A premium player's calls log only "ShowFullAd", and every rotation stays at its Japanese
		// starting state.
		Assert.Equal(new[] { "ShowFullAd" }, Engine.Log);
		Assert.Equal(MainManager.BannerState.NEND, Main.banner_state);
		Assert.Equal(MainManager.RectAdState.ADMOB, Main.rect_ad_state);
		Assert.Equal(MainManager.FullBannerState.FIVE, Main.full_banner_state);
	}
}
