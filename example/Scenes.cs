/*
 * Builds the game's three scenes from code, with the scripts' fields filled as an editor would
 * fill them. Register passes the three builder methods to SceneManager by name. Each builder
 * creates its objects through a few helpers: plain objects, UI objects, arrays named after fields,
 * placeholder sprites and trigger colliders. It then stores them in the scripts' public fields, or
 * in private ones through reflection. Block and Piece build template objects that are handed to
 * Engine.Prefab, and the results go into the prefab arrays the gameplay scripts instantiate from.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The three scenes as the editor would hold them: every object that the scripts use, with the fields
/// they read filled in. Objects are named after the field that holds them (Screens[1] for an array's
/// element) and controllers after their script. Art is blank placeholder sprites.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The builders are passed as delegates and not called here, so no scene object exists until a
	/// scene is built.
	/// </summary>
	public static void Register()
	{
		SceneManager.AddScene("Splash", Splash);
		SceneManager.AddScene("Mainmenu", Mainmenu);
		SceneManager.AddScene("gameplay", Gameplay);
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x, y and z are relative to the parent, or
		// world values when parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Every UI object gets a RectTransform at construction and the same 1280x720 size; only its
	/// anchored position differs.
	/// </summary>
	static GameObject UI(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.parent = parent;
		((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
		((RectTransform)go.transform).sizeDelta = new Vector2(1280, 720);
		// SetActive comes last, so an object that starts inactive still has its parent and
		// position set.
		go.SetActive(active);
		return go;
	}

	static T Make<T>(string name, Transform parent, float x = 0, float y = 0, bool active = true) where T : Component
	{
		// Returns the new component rather than its object, so callers that need the GameObject go
		// through .gameObject, as Label does.
		return UI(name, parent, x, y, active).AddComponent<T>();
	}

	/// <summary>
	/// Names run from 0, so Many("Screens", 4, ...) passes "Screens[0]" to "Screens[3]" to make; a
	/// builder can test that name to treat one element differently.
	/// </summary>
	static GameObject[] Many(string field, int count, Func<string, GameObject> make)
	{
		var objs = new GameObject[count];
		for (int i = 0; i < count; i++)
			objs[i] = make(field + "[" + i + "]");
		return objs;
	}

	static Sprite Art(string name, float width = 1, float height = 1) { return new Sprite { name = name, size = new Vector2(width, height) }; }

	/// <summary>
	/// Numbering starts at 1, unlike Many: Arts("coin", 4) gives coin1 to coin4.
	/// </summary>
	static Sprite[] Arts(string name, int count)
	{
		var sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = Art(name + (i + 1));
		return sprites;
	}

	static SpriteRenderer Sprite(GameObject go, string art, float width = 1, float height = 1, float alpha = 1)
	{
		var sr = go.AddComponent<SpriteRenderer>();
		sr.sprite = Art(art, width, height);
		// A white tint with the given alpha; the splash logo passes 0 so it starts invisible.
		sr.color = new Color(1, 1, 1, alpha);
		return sr;
	}

	static void Trigger(GameObject go, string tag, float width, float height)
	{
		// PlayerController.OnTriggerEnter2D matches these tag strings ("Coin", "Zapper"), so they
		// must be spelt the same.
		go.tag = tag;
		var box = go.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		box.size = new Vector2(width, height);
	}

	// Fills a script's [SerializeField] private field, as the editor's serializer does.
	static void Serialized(object script, string field, object value)
	{
		// The flags find only non-public instance fields, so a public field or a misspelt name
		// makes GetField return null and SetValue throws.
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
	}

	// Gives every Text field of the script its own object, named after the field.
	static void Texts(Component script, Transform parent)
	{
		// GetFields() with no flags lists public fields only, and the exact-type test skips
		// anything that is merely derived from Text.
		foreach (var f in script.GetType().GetFields())
			if (f.FieldType == typeof(Text))
				f.SetValue(script, Make<Text>(f.Name, parent));
	}

	static GameObject Label(string name, Transform parent) { return Make<Text>(name, parent).gameObject; }

	static Camera MainCamera(float size)
	{
		// A z of -10 puts the camera in front of objects at z 0.
		var cam = Obj("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
		// Camera.main returns the first camera carrying this tag, so every scene's camera needs
		// it.
		cam.tag = "MainCamera";
		// The view is twice this size high: 10 world units in the menus, 20 in gameplay.
		cam.orthographicSize = size;
		return cam;
	}

	static void Splash()
	{
		MainCamera(5);
		var splash = Obj("SpalshScreen").AddComponent<SpalshScreen>();
		splash.logo = Obj("logo", splash.transform);
		Sprite(splash.logo, "logo", 4, 2, 0);
	}

	static void Mainmenu()
	{
		var cam = MainCamera(5);
		var canvas = UI("Canvas", null).transform;
		var menu = Obj("MainuMenuController").AddComponent<MainuMenuController>();
		// The lambda tests the generated names, so Screens[0] and Screens[1] start active and
		// Screens[2] and Screens[3] start inactive.
		menu.Screens = Many("Screens", 4, n => UI(n, canvas, 0, 0, n != "Screens[2]" && n != "Screens[3]"));
		// The titles, buttons and toggles below are children of Screens[0], so deactivating that
		// screen hides them all.
		var main = menu.Screens[0].transform;
		menu.LeftTitle = UI("LeftTitle", main, -650, 400);
		menu.RightTitle = UI("RightTitle", main, 650, 400);
		menu.TitleDust = UI("TitleDust", main, 0, 0, false);
		menu.PlayBTN = UI("PlayBTN", main, 0, -500);
		menu.ArmoryBTN = UI("ArmoryBTN", main, -322, -500);
		menu.ReviewBTN = UI("ReviewBTN", main, 322, -500);
		menu.Music = Make<Toggle>("Music", main);
		menu.Sound = Make<Toggle>("Sound", main);
		// backMenu starts fully hidden: alpha 0, not interactable and not blocking raycasts. It
		// then goes into the menu's private backMenu field.
		var backMenu = Make<CanvasGroup>("backMenu", canvas);
		backMenu.alpha = 0;
		backMenu.interactable = backMenu.blocksRaycasts = false;
		Serialized(menu, "backMenu", backMenu);

		var armory = menu.Screens[1].transform;
		// PurchaseItems sits on Screens[1] itself, and all shop objects are children of that
		// screen.
		var shop = armory.gameObject.AddComponent<PurchaseItems>();
		shop.Cam = cam;
		shop.ShieldCost = shop.MagnetCost = 150;
		shop.Gun2BulletCost = shop.Gun3BulletCost = shop.Gun4BulletCost = shop.Gun5BulletCost = 100;
		Texts(shop, armory);
		shop.insufficentCoins = UI("insufficentCoins", armory, 0, 0, false);
		// Entries line up with TweenedObjs by index, so TweenedObjs[0] shows "shield" and
		// TweenedObjs[5] shows "lazer"; a larger count needs more names, or items[i] goes out of
		// range.
		var items = new[] { "shield", "magnet", "rocket", "flame", "harpoon", "lazer" };
		shop.TweenedObjs = Many("TweenedObjs", 6, n => UI(n, armory));
		for (int i = 0; i < 6; i++)
			shop.TweenedObjs[i].AddComponent<Image>().sprite = Art(items[i], 2, 2);
		shop.SoldOut = Many("SoldOut", 6, n => UI(n, armory, 0, 0, false));
		shop.BuyButtons = Many("BuyButtons", 6, n => UI(n, armory));
		shop.ConfirmWindow = UI("ConfirmWindow", armory, 0, 0, false);
		// A fully transparent black image, so the confirm window shows nothing of its own.
		shop.ConfirmWindow.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		shop.ConfirmItem = UI("ConfirmItem", shop.ConfirmWindow.transform);
		shop.ConfirmItem.AddComponent<Image>();
		shop.ConfirmDescription = Make<Image>("ConfirmDescription", shop.ConfirmWindow.transform);
		// These are Sprite assets, not Text components.
		shop.AmmoText = Art("AmmoText");
		shop.TimeText = Art("TimeText");

		Obj("TotalCoins").AddComponent<TotalCoins>();
		// Six prices, all zero.
		Obj("Persistant").AddComponent<Persistant>().Prices = new int[6];
		var sound = Obj("SoundController");
		sound.AddComponent<AudioSource>();
		// The controller's own AudioSource plays the click sound.
		sound.AddComponent<SoundController>().ClickSound = new AudioClip { name = "click" };
		// SoundController.Start plays the AudioSource on child 0, so MusicSource must stay the
		// first child of SoundController.
		Obj("MusicSource", sound.transform).AddComponent<AudioSource>().clip = new AudioClip { name = "menu music" };
		Obj("StanAsset").AddComponent<StanAsset>();
		Obj("SocialLinks").AddComponent<SocialLinks>();
		Obj("UnityAnalyticsIntegration").AddComponent<UnityAnalyticsIntegration>();
	}

	// A block: coins on the ground line and a zapper post with three zappers, two of them low enough
	// to hit a runner.
	static GameObject Block(string name)
	{
		var block = Obj(name);
		block.AddComponent<Blocks>();
		// The post sits 12 units into the block. Zappers[0] gets y -2, Zappers[1] gets y -1 and
		// the rest get 5, all relative to the post.
		var post = Obj("Zapper", block.transform, 12, 0);
		var zappers = post.AddComponent<Zapperscript>();
		zappers.Zappers = Many("Zappers", 3, n => Obj(n, post.transform, 0, n == "Zappers[0]" ? -2 : n == "Zappers[1]" ? -1 : 5));
		foreach (var z in zappers.Zappers)
		{
			// All three zappers start inactive.
			z.SetActive(false);
			Sprite(z, "zapper", 1, 2);
			Trigger(z, "Zapper", 1, 2);
		}
		for (int i = 0; i < 3; i++)
		{
			// Three coins at x 2, 4 and 6 and y -2, the same height as the player's start.
			var coin = Obj("Coin", block.transform, 2 + 2 * i, -2);
			Trigger(coin, "Coin", 1, 1);
			var anim = coin.AddComponent<itemAnimations>();
			anim.CycleSprite = Arts("coin", 4);
			anim.itemAnimSpeed = 8;
			anim.itemRenderer = Obj("CoinSprite", coin.transform);
			// The coin's renderer is a child with no sprite of its own; itemAnimations is given
			// the four coin frames instead.
			anim.itemRenderer.AddComponent<SpriteRenderer>();
		}
		return Engine.Prefab(block);
	}

	static GameObject Piece(string name, string art, float width, float height, params Type[] scripts)
	{
		// This GameObject constructor adds the given component types at creation, before the
		// sprite is added.
		var go = new GameObject(name, scripts);
		Sprite(go, art, width, height);
		return go;
	}

	static void Gameplay()
	{
		var cam = MainCamera(10);
		var follow = cam.gameObject.AddComponent<Camerafollow>();
		follow.offset = 6;
		// x 6 is the player's start x 0 plus the offset of 6, so the first frame already matches
		// Camerafollow's position.
		cam.transform.position = new Vector3(6, 0, -10);

		var background = Obj("worldBackground", null, 0, 0, 10);
		// The same material goes to the Renderer and to TextureChange, so UVScrolling's offset and
		// the texture changes act on one object. At 0.05 the offset reaches 1 after 20 seconds.
		var material = new Material { name = "background" };
		background.AddComponent<Renderer>().material = material;
		background.AddComponent<UVScrolling>().speed = 0.05f;
		var lights = background.AddComponent<TextureChange>();
		lights.GameObjTextrues = new[] { new Texture { name = "sky1" }, new Texture { name = "sky2" }, new Texture { name = "sky3" } };
		lights.GameObjMaterial = material;
		lights.animationSpeed = 4;

		var game = Obj("GameController").AddComponent<GameController>();
		game.BlockPrefabs = new[] { Block("BlockA"), Block("BlockB") };
		var cooler = Piece("CoolerDecoration", "cooler", 2, 2, typeof(Decorations));
		cooler.AddComponent<CoolerBlock>().rotationspeed = 90;
		var fan = Piece("FanDecoration", "fan", 2, 2, typeof(Decorations));
		fan.AddComponent<CoolerBlock>().rotationspeed = -180;
		game.DecorationPrefabs = new[] { Engine.Prefab(cooler), Engine.Prefab(fan) };
		// With firstBlockX 20 and blockWidth 20, GameController's three starting blocks land at x
		// 20, 40 and 60.
		game.blockWidth = 20;
		game.firstBlockX = 20;
		game.decorationY = 4;

		var pipes = Obj("PipeManager").AddComponent<PipeManager>();
		pipes.speed = -2;
		pipes.Pipeobjs = new[] { Engine.Prefab(Piece("Pipe", "pipe", 4, 8, typeof(Pipes))) };
		for (int i = 0; i < 2; i++)
		{
			var pipe = Piece("Pipe", "pipe", 4, 8, typeof(Pipes));
			// The two starting pipes are at x 10 and 30.
			pipe.transform.position = new Vector3(10 + 20 * i, 8, -1.8f);
			pipes.PipeList.Add(pipe.GetComponent<SpriteRenderer>());
		}

		var floor = Obj("FloorParalaxManager").AddComponent<FloorParalaxManager>();
		floor.speed = 1;
		floor.floorparalaxs = new[] { Engine.Prefab(Piece("Floor", "floor", 8, 1, typeof(FloorParalax))) };
		for (int i = 0; i < 5; i++)
		{
			var piece = Piece("Floor", "floor", 8, 1, typeof(FloorParalax));
			// Five 8-wide floor pieces at x -8, 0, 8, 16 and 24 sit edge to edge.
			piece.transform.position = new Vector3(-8 + 8 * i, -3.5f, 1);
			floor.ParaList.Add(piece.GetComponent<SpriteRenderer>());
		}

		var foreground = Obj("Foreground").AddComponent<Foreground>();
		foreground.speed = -6;
		foreground.ForeGrounds = new[] { Engine.Prefab(Piece("ForegroundPlant", "plant", 3, 6)) };

		var canvas = UI("Canvas", null).transform;
		var ui = Obj("NewUIController").AddComponent<NewUIController>();
		// Only UIScreens[1] starts inactive.
		ui.UIScreens = Many("UIScreens", 4, n => UI(n, canvas, 0, 0, n != "UIScreens[1]"));
		foreach (var screen in ui.UIScreens)
			screen.AddComponent<CanvasGroup>();
		// Screens 2 and 3 stay active but are faded out and ignore input.
		for (int i = 2; i < 4; i++)
		{
			var group = ui.UIScreens[i].GetComponent<CanvasGroup>();
			group.alpha = 0;
			group.interactable = group.blocksRaycasts = false;
		}
		var hud = ui.UIScreens[0].transform;
		ui.CoinsText = Label("CoinsText", hud);
		ui.DistanceText = Label("DistanceText", hud);
		ui.KillsText = Label("KillsText", hud);
		ui.TapToStart = UI("TapToStart", hud);
		ui.TapToStart.AddComponent<ShakeSprite>();
		ui.Health = Many("Health", 3, n => UI(n, hud));
		foreach (var heart in ui.Health)
			heart.AddComponent<Animator>();
		ui.StartFade = Make<Image>("StartFade", canvas);
		ui.HelpImg = Make<Image>("HelpImg", canvas);
		ui.GJ_dude = UI("GJ_dude", hud, 900, 339);
		ui.GJ_Text = UI("GJ_Text", hud, 0, -700);
		ui.coinTrail = new Material { name = "coinTrail" };

		var end = ui.UIScreens[1].transform;
		ui.FinalCoinsText = Label("FinalCoinsText", end);
		ui.FinalDistanceText = Label("FinalDistanceText", end);
		ui.FinalKillsText = Label("FinalKillsText", end);
		ui.statholder = UI("statholder", end);
		ui.NewBestDistance = UI("NewBestDistance", end);
		ui.BestDistanceText = Label("BestDistanceText", end);
		ui.DudeGraphic = UI("DudeGraphic", end, 0, 1200);
		ui.GameOverText = UI("GameOverText", end, 0, 600);
		ui.retrybtn = UI("retrybtn", end);
		ui.homebtn = UI("homebtn", end);
		ui.UpgradeAvailable = UI("UpgradeAvailable", end, 0, 0, false);
		ui.deathFade = Make<Image>("deathFade", canvas).gameObject;
		ui.deathFade.GetComponent<Image>().color = new Color(0, 0, 0, 0);

		var pause = ui.UIScreens[2].transform;
		var music = Make<Toggle>("Music", pause);
		var sound = Make<Toggle>("Sound", pause);
		// The toggles go into private fields, and the public MusicToggle and SoundToggle below
		// point at the same objects.
		Serialized(ui, "Music", music);
		Serialized(ui, "Sound", sound);
		ui.MusicToggle = music.gameObject;
		ui.SoundToggle = sound.gameObject;

		ui.New_weapon_anim = UI("New_weapon_anim", canvas);
		var popup = ui.New_weapon_anim.AddComponent<NewWeaponScript>();
		popup.Weapons = Arts("weaponIcon", 5);
		// The inner call runs first, so WeaponPanel is made under New_weapon_anim and weapon
		// becomes its child.
		popup.weapon = UI("weapon", UI("WeaponPanel", ui.New_weapon_anim.transform).transform);
		popup.weapon.AddComponent<Image>();

		// PlayerController.Start takes this y of -2 as its ground line.
		var player = Obj("PlayerController", null, 0, -2);
		Sprite(player, "player", 1, 2);
		Trigger(player, "Player", 1, 2);
		player.AddComponent<Animator>();
		var pc = player.AddComponent<PlayerController>();
		// With jumpSpeed 12 and gravity 30, a jump peaks about 12²/(2·30) = 2.4 units up and lands
		// after about 2·12/30 = 0.8 s, give or take frame steps.
		pc.speed = 12;
		pc.jumpSpeed = 12;
		pc.gravity = 30;
		pc.GunImages = Arts("gun", 5);
		pc.bulletRemainingCount = Make<Text>("bulletRemainingCount", hud);
		pc.weapon = Obj("WeaponFix", player.transform, 0.5f, 0);
		Sprite(pc.weapon, "gun1");
		// The Animator goes on the weapon, which is where PlayerController.Fire plays "Fire" plus
		// the gun number.
		var clips = pc.weapon.AddComponent<Animator>().clips;
		for (int i = 1; i <= 5; i++)
		{
			var clip = new AnimationClip { name = "Fire" + i, length = 0.3f };
			// Each event sits at the clip's end time of 0.3. The Animator fires events on the tick
			// that finishes the clip, so it still runs. Fire3 calls spawnFlame; the others call
			// weaponFix.
			clip.AddEvent(new AnimationEvent { time = 0.3f, functionName = i == 3 ? "spawnFlame" : "weaponFix" });
			clips.Add(clip);
		}
		// PlayerController.SwitchGun(1), run from its Start, reads this WeaponFix, the weapon's
		// SpriteRenderer, GunImages and bulletRemainingCount, so all of them must be set here.
		pc.weapon.AddComponent<WeaponFix>();
		pc.flame = Engine.Prefab(Obj("flame"));
		// The sprite is added to the object that Engine.Prefab returned, after the call.
		Sprite(pc.flame, "flame", 2, 1);
		// Camerafollow reads player every LateUpdate, so it must be set before frames run.
		follow.player = player.transform;

		Obj("StanAsset").AddComponent<StanAsset>();
	}
}
