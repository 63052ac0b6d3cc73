// The host's part: the scene that the game's scripts expect, laid out as the engine's editor
// would have it, registered as level 0. Art is blank placeholders; clips are silent, with a length.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Registered as level 0, so Engine.Load runs it on start and again after clearing the scene
	/// for every reload; it must build everything anew.
	/// </summary>
	public static void Build()
	{
		// Created first, so that Globals.Start runs before the other scripts' Start.
		var main = Make("MainController", null, Vector3.zero, typeof(Globals), typeof(Data), typeof(PlatformGenerator), typeof(GameController), typeof(Menu), typeof(MainScreenScores));
		var player = Make("Player", null, new Vector3(-3.75f, 0.3798665f, 0), typeof(Player), typeof(Rigidbody2D), typeof(Animator), typeof(AudioSource), typeof(Collider2D), typeof(SpriteRenderer));
		player.layer = 8;
		// Kinematic, so the stub's simulation skips forces and drag and only the velocity that
		// Player sets moves it.
		player.GetComponent<Rigidbody2D>().isKinematic = true;
		Sound(Make("PlayerWings", player.transform, Vector3.zero, typeof(PlayerWings), typeof(AudioSource)), "wings", 1, true);
		Sound(Make("Water", null, new Vector3(-30, -4, 0), typeof(Water), typeof(AudioSource), typeof(SpriteRenderer)), "water", 2, false);

		var canvas = Make("Canvas", null, Vector3.zero, typeof(RectTransform), typeof(Canvas));
		var mainScreen = Ui("MainScreen", canvas);
		Ui("PlayButton", mainScreen);
		Ui("ReloadButton", mainScreen, typeof(ReloadLevel));
		Ui("VkButton", mainScreen, typeof(VkHider));
		Ui("Caret", mainScreen, typeof(Image), typeof(TextCaret));
		var menu = main.GetComponent<Menu>();
		menu.soundButtonText = Ui("SoundButton", mainScreen, typeof(Text)).GetComponent<Text>();
		menu.graphicsButtonText = Ui("GraphicsButton", mainScreen, typeof(Text)).GetComponent<Text>();
		var scores = main.GetComponent<MainScreenScores>();
		scores.bestScoreText = Ui("BestScore", mainScreen, typeof(Text)).GetComponent<Text>();
		scores.lastScoreText = Ui("LastScore", mainScreen, typeof(Text)).GetComponent<Text>();
		var inGameScreen = Ui("InGameScreen", canvas);
		Ui("ResumeButton", inGameScreen);
		Ui("EndButton", inGameScreen);
		var controller = main.GetComponent<GameController>();
		controller.menuDistanceText = Ui("Score", inGameScreen, typeof(Text)).GetComponent<Text>();
		var distance = Ui("Distance", canvas, typeof(Text));
		controller.distanceText = distance.GetComponent<Text>();
		// Under Distance, so its path reads Canvas/Distance/PauseButton, as Program's button table
		// expects.
		Ui("PauseButton", distance);
		var wingsBar = Ui("WingsBar", canvas, typeof(WingsBar)).GetComponent<WingsBar>();
		var fill = Ui("Fill", wingsBar.gameObject, typeof(Image), typeof(Outline));
		(wingsBar.bar, wingsBar.barImg, wingsBar.barOutline) = ((RectTransform)fill.transform, fill.GetComponent<Image>(), fill.GetComponent<Outline>());
		Ui("Line_100", canvas, typeof(Image), typeof(Duplicator));

		// Has no components; Program only checks that it is active before it allows a click.
		Make("EventSystem", null, Vector3.zero);
		Make("PlatformContainer", null, Vector3.zero);
		var camera = Make("Main Camera", null, new Vector3(-20, 0.3916386f, -10), typeof(Camera), typeof(UpdateCamera));
		// Followed by the camera until a thorns death points it at the ragdoll.
		camera.GetComponent<UpdateCamera>().player = player;
		Make("ScreenSmoke", camera.transform, new Vector3(0, 0, 10), typeof(SpriteRenderer), typeof(ScrollBackground));
		Make("TransitionPlane", camera.transform, new Vector3(0, 0, 1), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
		Sound(Make("AmbientMusic", null, Vector3.zero, typeof(AudioSource)), "ambient", 30, true);

		var env = Make("Env", null, Vector3.zero, typeof(EnvController)).GetComponent<EnvController>();
		env.layer1 = Make("Layer1", env.transform, new Vector3(0, 0, 10)).transform;
		env.layer2 = Make("Layer2", env.transform, new Vector3(0, 0, 5)).transform;
		Make("Sky", null, new Vector3(0, 5, 30), typeof(SpriteRenderer), typeof(FollowToCameraX));
		Make("Fps", null, Vector3.zero, typeof(GUIText), typeof(Fps));

		// Every object made through Asset is taken out of the scene, so it runs no script until
		// Instantiate copies it.
		var data = main.GetComponent<Data>();
		data.bat = Asset("Bat", typeof(SpriteRenderer), typeof(Bat));
		data.bat.GetComponent<Bat>().sprites = Sprites("bat", 10);
		data.batsContainer = Sound(Asset("BatsContainer", typeof(BatsContainer), typeof(AudioSource)), "bats", 5, true);
		data.ragdoll = Ragdoll();
		data.waterSplash = Splash("WaterSplash");
		data.bloodSplash = Splash("BloodSplash");
		data.dustParticle = Asset("DustParticle", typeof(SpriteRenderer), typeof(DustParticle));
		// MenuGround is built twice: this copy stays out of the scene, the one below is live.
		data.mainMenuObjects = Engine.Asset(MenuGround());
		data.saw = Sound(Asset("Saw", typeof(Saw), typeof(AudioSource), typeof(Collider2D), typeof(SpriteRenderer)), "saw", 1, true);
		Sound(Make("Blade", data.saw.transform, Vector3.zero, typeof(AudioSource), typeof(SpriteRenderer)), "sawHit", 0.5f, false);
		// Called again because Blade was made after the saw left the scene; this takes the new
		// child out too.
		Engine.Asset(data.saw);
		data.thorns = Asset("Thorns", typeof(Thorns), typeof(Collider2D), typeof(SpriteRenderer));
		data.stone = Asset("Stone", typeof(Collider2D), typeof(SpriteRenderer));
		data.grassLine = Assets("GrassLine", 2);
		data.grassBundle = Assets("GrassBundle", 3);
		data.grassFault = Assets("GrassFault", 2);
		data.grassBundleSideL = Asset("GrassBundleSideL", typeof(SpriteRenderer));
		data.feather = Feather();
		// Type and length pairs follow Platform's rule: types 3 and 4 are 8 long, types 1 and 2
		// are 16.
		data.platformSmall = Platforms("PlatformSmall", 3, 8);
		data.platformLarge = Platforms("PlatformLarge", 1, 16);
		data.platformCracked = Platforms("PlatformCracked", 2, 16);
		data.platformSky = Platforms("PlatformSky", 4, 8);
		data.plateSegment = Engine.Asset(Plate("PlateSegment", null, Vector3.zero, 0, 8));
		data.plateSegmentBorderL = Assets("PlateSegmentBorderL", 4);
		data.envElement = Sprites("env", 4);
		// Only Layer1 is listed, so the graphics setting shows or hides that layer alone.
		data.quality = new Quality { objects = new[] { env.layer1.gameObject } };
		(data.footstepGrassRun, data.jump, data.stoneImpact) = (Clip("footsteps", 1), Clip("jump", 0.5f), Clip("stoneImpact", 0.5f));
		(data.waterBubbles, data.keyDown, data.keyUp) = (Clip("bubbles", 2), Clip("keyDown", 0.1f), Clip("keyUp", 0.1f));

		// The menu ground, which the generator carries on from, and the first sky platform.
		var generator = main.GetComponent<PlatformGenerator>();
		// The live menu ground's last segment sits at local x 2 in a group at -20, so the
		// generator carries on from world x -18.
		generator.oldPlateSegment = generator.platform = MenuGround().GetComponent<MainMenuObjects>().lastSegment;
		generator.skyPlatform = (GameObject)UnityEngine.Object.Instantiate(data.platformSky[0], new Vector3(-20, 12, 0), Quaternion.identity);
	}

	/// <summary>
	/// The position is set after parenting, so it is local: ScreenSmoke at (0, 0, 10) under the
	/// camera at z -10 lands at world z 0.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 localPosition, params Type[] components)
	{
		var go = new GameObject(name, components);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// Every UI object gets a RectTransform first, ahead of the listed components.
	/// </summary>
	static GameObject Ui(string name, GameObject parent, params Type[] components) =>
		Make(name, parent.transform, Vector3.zero, components.Prepend(typeof(RectTransform)).ToArray());

	static GameObject Asset(string name, params Type[] components) => Engine.Asset(Make(name, null, Vector3.zero, components));

	/// <summary>
	/// Names get an index suffix, GrassLine0 and GrassLine1 for a count of 2; each has only a
	/// SpriteRenderer.
	/// </summary>
	static GameObject[] Assets(string name, int count) =>
		Enumerable.Range(0, count).Select(i => Asset(name + i, typeof(SpriteRenderer))).ToArray();

	static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

	/// <summary>
	/// Mono at 44100 Hz; the stub's length is samples over frequency, so 0.5 s gives 22050 samples
	/// and a length of 0.5.
	/// </summary>
	static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

	static GameObject Sound(GameObject go, string clip, float seconds, bool loop)
	{
		var source = go.GetComponent<AudioSource>();
		(source.clip, source.loop, source.playOnAwake) = (Clip(clip, seconds), loop, loop);
		return go;
	}

	static GameObject Splash(string name)
	{
		var splash = Sound(Asset(name, typeof(SpriteRenderer), typeof(AnimateAndDestroy), typeof(AudioSource)), name, 0.6f, false);
		// Splashes are one-shots but still sound as soon as a copy comes alive.
		splash.GetComponent<AudioSource>().playOnAwake = true;
		splash.GetComponent<AnimateAndDestroy>().sprites = Sprites(name, 6);
		return splash;
	}

	// A piece of ground on layer 9 that moves with the world.
	static GameObject Plate(string name, Transform parent, Vector3 position, int type, float length)
	{
		var plate = Make(name, parent, position, typeof(Platform), typeof(PlateSegment), typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer));
		plate.layer = 9;
		plate.GetComponent<Rigidbody2D>().isKinematic = true;
		plate.GetComponent<PlateSegment>().length = length;
		var platform = plate.GetComponent<Platform>();
		(platform.type, platform.length, platform.limits, platform.cracked) = (type, length, new Limits(), new Cracked());
		return plate;
	}

	// Four variants of a platform; a cracked one has its fragment and its hidden smoke.
	static GameObject[] Platforms(string name, int type, float length) => Enumerable.Range(0, 4).Select(i =>
	{
		var plate = Plate(name + i, null, Vector3.zero, type, length);
		// Only type 2 gets a fragment and smoke, which Platform.Update breaks away once the player
		// passes.
		if (type == 2)
		{
			var cracked = plate.GetComponent<Platform>().cracked;
			(cracked.fragment_StartPos, cracked.fragment_EndPos) = (new Vector2(5 + i * 2, 0), new Vector2(5 + i * 2, -12));
			cracked.fragment = Make("Fragment", plate.transform, cracked.fragment_StartPos, typeof(SpriteRenderer)).transform;
			cracked.smoke = Make("Smoke", plate.transform, cracked.fragment_StartPos, typeof(SpriteRenderer));
			// Hidden until Platform.Update shows it when the fragment breaks.
			cracked.smoke.SetActive(false);
		}
		// Taken out only now, after its children exist, so they leave the scene with it.
		return Engine.Asset(plate);
	}).ToArray();

	// Three pieces of menu ground at -20, where the menu's camera looks.
	static GameObject MenuGround()
	{
		var group = Make("MainMenuObjects", null, new Vector3(-20, 0, 0), typeof(MainMenuObjects));
		// With the group at -20, the 8-long segments span world x -34 to -10 end to end; the loop
		// leaves lastSegment at the one starting at -18.
		foreach (var x in new[] { -14, -6, 2 })
			group.GetComponent<MainMenuObjects>().lastSegment = Plate("PlateSegment", group.transform, new Vector3(x, 0, 0), 0, 8);
		return group;
	}

	static GameObject Feather()
	{
		var feather = Asset("Feather", typeof(Feather), typeof(Rigidbody2D), typeof(AudioSource), typeof(Collider2D));
		// Kinematic, so in the stub's simulation only a set velocity moves it.
		feather.GetComponent<Rigidbody2D>().isKinematic = true;
		var script = feather.GetComponent<Feather>();
		script.feather = Make("FeatherSprite", feather.transform, Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		script.backlight = Make("Backlight", feather.transform, Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		// Three 0.3-second clips for the Feather script's sound.
		script.sound = new[] { Clip("feather0", 0.3f), Clip("feather1", 0.3f), Clip("feather2", 0.3f) };
		return Engine.Asset(feather);
	}

	// Thirteen limbs, each with a body, a collider and a limited hinge.
	static GameObject Ragdoll()
	{
		var ragdoll = Asset("Ragdoll", typeof(Ragdoll));
		// Finds the limbs through reflection: every public Collider2D field of Ragdoll gets a
		// child named after it, so a new field gets a limb without changes here.
		foreach (var field in typeof(Ragdoll).GetFields().Where(f => f.FieldType == typeof(Collider2D)))
		{
			var limb = Make(field.Name, ragdoll.transform, Vector3.zero, typeof(Collider2D), typeof(Rigidbody2D), typeof(HingeJoint2D));
			limb.GetComponent<HingeJoint2D>().useLimits = true;
			// Stores the limb's collider in that field of the prefab's own Ragdoll component.
			field.SetValue(ragdoll.GetComponent<Ragdoll>(), limb.GetComponent<Collider2D>());
		}
		return Engine.Asset(ragdoll);
	}
}
