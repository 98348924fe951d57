// The host's part that a Unity project's scenes would hold: the scenes built in code with every
// public field wired as the inspector would, the prefabs in Resources, and the button bindings.
using System;
using System.Collections.Generic;
using NendUnityPlugin.AD;
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code and holds the button bindings. A tap first needs an active
/// object with the tapped name. If that name is a key here, its action runs through Guard instead
/// of a screen press, so every key must exist, active, in the scene that uses it.
/// </summary>
public static class Scenes
{
	// In a real scene these are NGUI button events.
	public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>
	{
		["btn_start"] = () => MxGameMgr.GetInstance().SetGameMode(GameMode.GM_PLAY),
		["Core"] = () => MxGameMgr.GetInstance().DropBox(),
		["btn_screenshot"] = () => MxGameMgr.GetInstance().ZoomOutAndCapture(),
		["btn_line"] = () => MxGameMgr.GetInstance().SkillLine(),
		["btn_slow"] = () => MxGameMgr.GetInstance().SkillSlow(),
		["btn_wood"] = () => MxGameMgr.GetInstance().SetBoxType(BoxType.BT_WOOD, Vector3.zero),
		["btn_paper"] = () => MxGameMgr.GetInstance().SetBoxType(BoxType.BT_PAPER, Vector3.zero),
		["btn_stone"] = () => MxGameMgr.GetInstance().SetBoxType(BoxType.BT_STONE, Vector3.zero),
		["btn_steel"] = () => MxGameMgr.GetInstance().SetBoxType(BoxType.BT_STEEL, Vector3.zero),
		["btn_balloon"] = () => MxGameMgr.GetInstance().SetBoxType(BoxType.BT_BALLOON, Vector3.zero),
		["pause"] = () => UnityEngine.Object.FindObjectOfType<ButtonPause>().PopupOpen(),
		// GameScript hides btn_play at the start, so the pause popup itself also resumes.
		["btn_play"] = () => UnityEngine.Object.FindObjectOfType<ButtonPause>().PopupClose(),
		["Pause"] = () => UnityEngine.Object.FindObjectOfType<ButtonPause>().PopupClose(),
		["btn_settings"] = () => UnityEngine.Object.FindObjectOfType<PopupManager>().PopupOpen(),
		["btn_close"] = () => UnityEngine.Object.FindObjectOfType<PopupManager>().PopupClose(),
		["btn_noads"] = () => UnityEngine.Object.FindObjectOfType<GameScript>().PurchaseNoAds(),
		["btn_home"] = () => Level("LoadTitle"),
		["menu01_play"] = () => Level("LoadPlay"),
		["menu02_stage"] = () => Level("LoadStage"),
		["menu05_end"] = () => Level("LoadEndpopup"),
		["menu06_animation"] = () => Level("LoadAnimation"),
	};

	/// <summary>
	/// Sends the named method to every script on the first active object that holds a LoadLevel.
	/// That object is GameMain in Game and the camera in Title.
	/// </summary>
	static void Level(string method) => UnityEngine.Object.FindObjectOfType<LoadLevel>().gameObject.SendMessage(method);

	/// <summary>
	/// Registers the three scene builders by name for Engine.Load, and thirteen piece templates for
	/// Resources.Load. i from 1 to 3 gives direk1 to direk3, and i from 4 to 13 gives cat1 to
	/// cat10, all of mass 1 and wood type.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["Loading"] = () => Add<LoadingScript>(Add<UISprite>(new GameObject("loading")).gameObject);
		Engine.Scenes["Game"] = Game;
		Engine.Scenes["01_Title"] = Title;
		for (int i = 1; i <= 13; i++)
			Engine.Prefabs[i <= 3 ? "direk" + i : "cat" + (i - 3)] = Piece(i <= 3 ? "direk" + i : "cat" + (i - 3), 1, BoxType.BT_WOOD);
	}

	static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();
	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	static GameObject At(string name, float x, float y)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y);
		return go;
	}

	/// <summary>
	/// The template leaves the object list through Engine.Prefab, so Find, frames and physics never
	/// see it; only its Instantiate copies act. A template made in Register, outside scene
	/// building, has its MxBox woken at once. One made while Game builds is never woken, because it
	/// leaves the list before Load wakes the new objects.
	/// </summary>
	static GameObject Piece(string name, float mass, BoxType type)
	{
		var go = new GameObject(name);
		Add<Rigidbody2D>(go).mass = mass;
		Add<Collider2D>(go);
		Add<MxBox>(go).boxType = type;
		Add<SpriteRenderer>(go);
		return Engine.Prefab(go);
	}

	static void Game()
	{
		// With half-height 7 the view is 14 units tall, so a point at world y -2 maps to screen y
		// -2 / (14 / 1920) + 960, about 686.
		var camera = Add<Camera>(At("Main Camera", 0, 0));
		camera.transform.position = new Vector3(0, 0, -10);
		camera.orthographicSize = 7;
		Add<AudioSource>(camera.gameObject);
		Add<MxCamera>(camera.gameObject);
		Add<AudioSource>("MusicSource");

		// The order of scripts on GameMain is the order their Awake runs, because Load wakes the
		// new objects' components in list order once the build ends.
		var main = new GameObject("GameMain");
		var script = Add<GameScript>(main);
		script.EndSound = new AudioClip { name = "end" };
		script.DropSound = new AudioClip { name = "drop" };
		script.CatSound = new AudioClip { name = "cat" };
		script.CatSound2 = new AudioClip { name = "cat2" };
		script.CatSound3 = new AudioClip { name = "cat3" };
		script.CatSound4 = new AudioClip { name = "cat4" };
		var game = Add<MxGameMgr>(main);
		var ui = Add<MxUIMgr>(main);
		Add<MxScreenshot>(main);
		Add<LoadLevel>(main);

		// These objects are matched by exact name. Endpopup must exist, active, before fx_effect
		// looks it up below, and the btn_ names give a tap an active object to find.
		foreach (var name in new[] { "black", "penguin", "Infopopup", "btn_replay", "Endpopup", "btn_restore", "01_home",
			"FiveAdObject", "btn_screenshot", "btn_line", "btn_slow", "btn_wood", "btn_paper", "btn_stone", "btn_steel",
			"btn_balloon", "btn_close", "btn_home" })
			new GameObject(name);
		foreach (var name in new[] { "title", "btn_start", "btn_more", "btn_noads", "restore_cover", "settings_bg", "03_play",
			"info 1", "pause", "btn_play", "btn_settings" })
			Add<UISprite>(name);
		foreach (var name in new[] { "Label - Score", "Label - End Score", "Label - Best Score", "Label - Highscore",
			"Label - Info Text", "Label - Score Text" })
			Add<UILabel>(name);
		Add<NendAdBanner>("NendAdBanner");
		Add<NendAdBanner>("NendRectAd");

		var fx = Add<FxParticle>("fx_effect");
		fx.fxEffect = fx.gameObject;
		// This lookup works only because Endpopup was created active above.
		fx.endPopup = GameObject.Find("Endpopup");

		var pause = Add<ButtonPause>(main);
		pause.popUp = new GameObject("Pause");
		// The pause popup starts hidden, and the fade sprite starts fully transparent.
		pause.popUp.SetActive(false);
		pause.fadeImage = Add<UISprite>("fade").gameObject;
		pause.fadeImage.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
		var settings = Add<PopupManager>(main);
		settings.containBox = Add<UISprite>("Settings").gameObject;
		settings.containBox.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
		settings.popUp = GameObject.Find("settings_bg");

		// Core is bound in Buttons to DropBox, so tapping it drops a box.
		new GameObject("Core");
		var land = At("Land", 0, -2);
		// Being kinematic, the land takes no gravity or force. Its 4 x 1 collider has its top at y
		// -1.5, so a falling unit box comes to rest with its centre at -1.
		Add<Rigidbody2D>(land).isKinematic = true;
		Add<Collider2D>(land).size = new Vector2(4, 1);
		game.land = land;
		game.line = new GameObject("line").transform;
		// AddForce divides by mass, so a push of 100 adds 4 to a paper box's speed but only 0.4 to
		// a steel box's.
		game.srcBoxWood = Piece("box_wood", 1, BoxType.BT_WOOD);
		game.srcBoxPaper = Piece("box_paper", 0.5f, BoxType.BT_PAPER);
		game.srcBoxStone = Piece("box_stone", 3, BoxType.BT_STONE);
		game.srcBoxSteel = Piece("box_steel", 5, BoxType.BT_STEEL);
		game.srcBoxBalloon = Piece("box_balloon", 0.2f, BoxType.BT_BALLOON);
		game.srcWaterDrop = Engine.Prefab(new GameObject("water_drop"));

		for (int i = 0; i < 2; i++)
		{
			// i = 0 puts cloud1 at (-2, 4); i = 1 puts cloud2 at (6, 6).
			var cloud = At("cloud" + (i + 1), 8 * i - 2, 4 + 2 * i);
			Add<SpriteRenderer>(cloud);
			Add<MxCloud>(cloud);
		}
		ui.screenShot = new GameObject("screenshot");
		ui.screenShot.SetActive(false);
		ui.bestLine = new GameObject("best_line");
	}

	// The title menu with the message and achievement popups; taps reach them through the screen.
	static void Title()
	{
		var camera = Add<Camera>(At("Main Camera", 0, 0));
		camera.transform.position = new Vector3(0, 0, -10);
		// Here LoadLevel sits on the camera, which is where Level finds it in this scene.
		Add<LoadLevel>(camera.gameObject);
		var menu = Add<AnimatedAlpha>("menu").gameObject;
		// Menu entries are plain objects that a tap finds by name before running their Buttons
		// action.
		foreach (var name in new[] { "menu01_play", "menu02_stage", "menu05_end", "menu06_animation" })
			new GameObject(name);

		var messages = Add<Messages>(new GameObject("Messages"));
		messages.onoffPaner = menu;
		messages.Popup = Add<AnimatedAlpha>("message_popup").gameObject;
		messages.scrollBox = new GameObject("message_scroll");
		messages.heartNormal = new GameObject("message_heart");
		messages.heartDim = new GameObject("message_heart_dim");
		messages.coinsNormal = new GameObject("message_coins");
		messages.conisDim = new GameObject("message_coins_dim");
		messages.list01Normal = new GameObject("message_list01");
		messages.list01Dim = new GameObject("message_list01_dim");
		messages.list02Normal = new GameObject("message_list02");
		messages.list02Dim = new GameObject("message_list02_dim");
		messages.alramImageIn = Add<UISprite>("message_alram_in").gameObject;
		messages.alramImageOut = Add<UISprite>("message_alram_out").gameObject;

		var achivement = Add<Achivement>(new GameObject("Achivement"));
		achivement.onoffPaner = menu;
		achivement.Popup = Add<AnimatedAlpha>("achivement_popup").gameObject;
		achivement.scrollBox = new GameObject("achivement_scroll");
		achivement.heartNormal = new GameObject("achivement_heart");
		achivement.heartDim = new GameObject("achivement_heart_dim");
		achivement.coinsNormal = new GameObject("achivement_coins");
		achivement.conisDim = new GameObject("achivement_coins_dim");
		achivement.progress_02 = new GameObject("progress_02");
		achivement.progress_02_dim = new GameObject("progress_02_dim");
		achivement.progress_03 = new GameObject("progress_03");
		achivement.progress_03_dim = new GameObject("progress_03_dim");
		achivement.alramImageOut = Add<UISprite>("achivement_alram_out").gameObject;

		var targets = new[] { "menu03_message", "heart_normal", "conis_normal", "button_back",
			"menu04_achivement", "heart_btn", "coins_btn", "Btn_back" };
		// These names have no Buttons entry, so a tap turns each object's position into a screen
		// point. They sit four to a row, 1.4 apart, so the unit colliders never overlap. i = 0
		// sits at (-2.1, 2) and i = 5 at (-0.7, -2). With the default half-height of 5, the first
		// maps to screen point (about 137, 1344).
		for (int i = 0; i < targets.Length; i++)
			Add<Collider2D>(At(targets[i], 1.4f * (i % 4) - 2.1f, i < 4 ? 2 : -2));
		// Closed popups: hidden and transparent, their dimmed items not shown yet.
		foreach (var popup in new[] { messages.Popup, achivement.Popup })
		{
			popup.GetComponent<AnimatedAlpha>().alpha = 0;
			popup.SetActive(false);
		}
		foreach (var go in new[] { messages.scrollBox, messages.heartDim, messages.conisDim, messages.list01Dim, messages.list02Dim,
			achivement.scrollBox, achivement.heartDim, achivement.conisDim, achivement.progress_02_dim, achivement.progress_03_dim })
			go.SetActive(false);
	}
}
