// One test for each job of shared/jobs.md, started as a player starts it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test drives the scene through Do steps such as "wait 0.5", "click play", "hold Space" or
/// "touch saw", then reads the game's state back through Globals and the objects it finds.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void LaunchFadesInAndShowsTheMenu()
	{
		// A seven-digit best score is used so that the menu text further down shows two group
		// separators.
		Globals.bestScore = 1234567;
		Program.Start();
		Do("wait 0.5");
		// Half a second in, the transit plane's alpha is expected within 0.45 to 0.55, and a
		// second later the plane is disabled.
		Assert.InRange(Globals.transitPlane.color.a, 0.45f, 0.55f);
		var ground = Globals.platformGen.oldPlateSegment.transform.position.x;
		Do("wait 1");
		Assert.False(Globals.transitPlane.enabled);
		// During the menu the first ground segment drifts 1 unit left per second, checked to two
		// decimals.
		Assert.Equal(ground - 1f, Globals.platformGen.oldPlateSegment.transform.position.x, 2);
		// The next second runs at 30 frames per second. Expecting the same 1-unit drift checks
		// that the scroll follows elapsed time, not frame count.
		var plate = Globals.platformGen.oldPlateSegment.transform;
		(ground, Engine.FrameStep) = (plate.position.x, 1f / 30);
		Do("wait 1");
		Assert.Equal(ground - 1f, plate.position.x, 2);
		Assert.True(Globals.menuScreen.activeSelf);
		Assert.Equal("1 234 567", Globals.mainScreenScores.bestScoreText.text);
		// Sound starts off: the button reads SOUND OFF and the listener volume is 0.
		Assert.Equal("SOUND OFF", Globals.menu.soundButtonText.text);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void PlayRunsTheIntroThenTheRun()
	{
		// Waits add up across the steps: the menu is gone at 1.05 s, 50 bats exist by 2.05 s,
		// speed is still 0 at 2.85 s, and full speed is reached by 4.25 s.
		Do("click play", "wait 1.05");
		Assert.False(Globals.menuScreen.activeSelf);
		Assert.Equal((0f, 0f, 0f), (Camera.main.transform.position.x, Globals.worldOffset, Globals.ambientMusic.volume));
		Do("wait 1");
		Assert.Equal(50, Object.FindObjectsOfType<Bat>().Length);
		Do("wait 0.8");
		Assert.Equal(0, Globals.globalSpeed);
		Assert.False(Globals.player.GetComponent<Animator>().GetBool("reset"));
		Do("wait 1.4");
		Assert.Equal(State.game, Globals.gameState);
		Assert.True(Globals.water.isStarted);
		Assert.Equal(Globals.maxSpeed, Globals.globalSpeed);
		Assert.True(Globals.player.audio.isPlaying && Globals.wingsBar.gameObject.activeSelf && Globals.distText.gameObject.activeSelf);
	}

	[Fact]
	public void DistanceIsRunTimeTimesMaxSpeedGrouped()
	{
		StartRun();
		var start = Time.time;
		Do("wait 70");
		// The distance is run time times maxSpeed, rounded up. For example, 70.2 s at a maxSpeed
		// of 20 would give 1404.
		var score = (int)Mathf.Ceil((Time.time - start) * Globals.maxSpeed);
		Assert.Equal(score, Globals.score);
		// The thousands and the last three digits are joined by a space, with the remainder
		// zero-padded, so 1404 gives "1 404" and 12005 gives "12 005". This matches the game's
		// grouping only for scores from 1000 to 999999.
		Assert.Equal(score / 1000 + " " + (score % 1000).ToString("000"), Globals.distText.text);
	}

	[Fact]
	public void LevelAlternatesSolidRunsGapsAndSkyPlatforms()
	{
		StartRun();
		var types = new System.Collections.Generic.HashSet<int>();
		var obstacles = 0;
		// 120 samples half a second apart cover one minute of level generation.
		for (var i = 0; i < 120; i++)
		{
			Do("wait 0.5");
			var platforms = Object.FindObjectsOfType<Platform>();
			Assert.InRange(platforms.Length, 2, 20);
			// Lines are counted on the platform and on its cracked fragment. With no fragment, the
			// platform is counted twice, so two lines of its own already pass.
			Assert.All(platforms, p => Assert.True(Count(p.transform, "GrassLine") + Count(p.cracked.fragment ?? p.transform, "GrassLine") > 2));
			types.UnionWith(platforms.Select(p => p.type));
			// Obstacles are found by their clone names and may sit only on platforms of type 0.
			var onGround = Object.FindObjectsOfType<GameObject>().Where(g => g.name is "Saw(Clone)" or "Thorns(Clone)" or "Stone(Clone)");
			Assert.All(onGround, g => Assert.Equal(0, g.transform.parent.GetComponent<Platform>().type));
			obstacles += onGround.Count();
			Assert.All(Object.FindObjectsOfType<Feather>(), f => Assert.True(f.transform.position.x > -21));
		}
		// Over the whole minute, every type from 0 to 4 must have appeared at least once.
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, types.OrderBy(t => t));
		Assert.True(obstacles > 0);
		Assert.True(Globals.platformGen.startSolidPlatformPos > 100);
	}

	[Fact]
	public void CrackedPlatformBreaksWhenTheCrackReachesThePlayer()
	{
		StartRun();
		Platform cracked;
		// Frames are stepped with no limit until a type 2 platform exists.
		while ((cracked = Object.FindObjectsOfType<Platform>().FirstOrDefault(p => p.type == 2)) == null)
			Engine.Frame();
		Assert.False(cracked.cracked.smoke.activeSelf);
		// The test steps until the fragment's x falls behind the player's. By 0.6 s later, the
		// crack must be done, with smoke on and the fragment at its end height.
		while (cracked.cracked.fragment.position.x >= Player.position.x)
			Engine.Frame();
		Do("wait 0.6");
		Assert.True(cracked.cracked.done && cracked.cracked.smoke.activeSelf);
		Assert.Equal(cracked.cracked.fragment_EndPos.y, cracked.cracked.fragment.localPosition.y);
	}

	[Fact]
	public void FeatherFillsTheWingsOnceAndGoes()
	{
		StartRun();
		Do("wait 2");
		var feather = Object.FindObjectsOfType<Feather>().OrderBy(f => f.transform.position.x).First();
		// The trigger is sent twice, and the single 0.03 fill expected afterwards shows that the
		// second touch adds nothing.
		feather.gameObject.SendMessage("OnTriggerEnter2D", Globals.player.collider2D);
		feather.gameObject.SendMessage("OnTriggerEnter2D", Globals.player.collider2D);
		Do("wait 0.06");
		Assert.Equal(0.03f, Globals.wingsBar.fill, 4);
		Assert.True(feather.audio.isPlaying && feather.backlight.transform.localScale.x > 1 && feather.backlight.color.a < 1);
		Do("wait 0.3");
		// A destroyed feather tests false, so it must be gone 0.36 s after the touch.
		Assert.False(feather);
		Feather.DestroyAllFeathers();
		// One frame lets the deferred destroys requested by DestroyAllFeathers take effect.
		Engine.Frame();
		Assert.Empty(Object.FindObjectsOfType<Feather>());
	}

	[Fact]
	public void SpaceSpreadsTheWingsAndSpendsTheFill()
	{
		StartRun();
		Globals.wingsBar.fill = 0.5f;
		var y = Player.position.y;
		Do("hold Space", "wait 0.5");
		Assert.True(Globals.playerWings.isSpread);
		Assert.Equal(0.6f, Globals.playerWings.audio.volume);
		// Half a second of spread wings must spend 0.1 to 0.2 of the 0.5 fill, while the player
		// rises more than 2 units.
		Assert.InRange(Globals.wingsBar.fill, 0.3f, 0.4f);
		Assert.True(Player.position.y > y + 2);
		// The bar's right edge maps fill onto the range -266 to 0. At a fill of 0.35, that is -266
		// + 266 × 0.35 = -172.9.
		Assert.Equal(Mathf.Lerp(-266, 0, Globals.wingsBar.fill), Globals.wingsBar.bar.offsetMax.x, 2);
		Do("release Space", "wait 0.5");
		Assert.False(Globals.playerWings.isSpread);
		Assert.InRange(Globals.playerWings.audio.volume, 0.2f, 0.4f);
		// A fill of 0.02 is too little to spread the wings, yet holding Space still drains it to
		// 0.
		Globals.wingsBar.fill = 0.02f;
		Do("hold Space", "wait 0.5");
		Assert.False(Globals.playerWings.isSpread);
		Assert.Equal(0, Globals.wingsBar.fill);
	}

	[Fact]
	public void SawKillsThePlayer()
	{
		StartRun();
		var saw = Spawn<Saw>(Globals.data.saw, 4, Player.position.y);
		Do("wait 0.5");
		Assert.InRange(saw.audio.volume, 0.4f, 0.6f);
		Assert.NotEqual(0, saw.transform.GetChild(0).eulerAngles.z);
		// Touching the saw ends the run, leaves exactly one AnimateAndDestroy effect and plays the
		// sound on the saw's first child.
		Do("touch saw");
		Assert.True(Globals.gameOver);
		Assert.Single(Object.FindObjectsOfType<AnimateAndDestroy>());
		Assert.True(saw.transform.GetChild(0).GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ThornsLeaveARagdollThatTheCameraFollows()
	{
		StartRun();
		Spawn<Thorns>(Globals.data.thorns, 4, 0);
		Do("touch thorns");
		var ragdoll = Globals.ragdoll;
		Assert.True(Globals.gameOver && ragdoll);
		// Every limb's hinge limits are off, and the camera targets the ragdoll's ass while the
		// player's renderer is hidden. Two seconds later, both revert.
		Assert.All(ragdoll.transform.Cast<Transform>(), limb => Assert.False(limb.GetComponent<HingeJoint2D>().useLimits));
		Assert.Same(ragdoll.ass.gameObject, Camera.main.GetComponent<UpdateCamera>().player);
		Assert.False(Globals.player.renderer.enabled);
		Do("wait 2");
		Assert.False(ragdoll);
		Assert.Same(Globals.player.gameObject, Camera.main.GetComponent<UpdateCamera>().player);
	}

	[Fact]
	public void GameOverSavesTheScoreAndResetsTheLevel()
	{
		// A best score of 50 is expected to be beaten by 5 s of running, so the death must
		// overwrite it.
		Globals.bestScore = 50;
		StartRun();
		Do("wait 5", "press B");
		Spawn<Saw>(Globals.data.saw, 4, 0);
		// The container's first child is kept so that its destruction by the level reset can be
		// checked.
		var ground = Globals.platformContainer.transform.GetChild(0).gameObject;
		Do("touch saw");
		var score = Globals.score;
		Assert.Equal(score, Globals.bestScore);
		Do("wait 0.7");
		Assert.Equal(State.menu, Globals.gameState);
		Assert.Equal(-20, Camera.main.transform.position.x);
		Assert.False(ground);
		Assert.Empty(Object.FindObjectsOfType<Bat>());
		Assert.Empty(Object.FindObjectsOfType<Feather>());
		Assert.Single(Object.FindObjectsOfType<MainMenuObjects>());
		Assert.Equal(Sys.NormalizeTextScore(score.ToString()), Globals.mainScreenScores.lastScoreText.text);
		Assert.True(Globals.menuScreen.activeSelf && Globals.transitPlane.enabled);
		Do("wait 0.6");
		Assert.False(Globals.transitPlane.enabled);
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumeBringsThemBack()
	{
		// Sound starts off, so it is switched on first. Otherwise a volume of 1 after resuming
		// could not be told apart from the mute during the pause.
		Do("click sound");
		StartRun();
		Do("wait 1", "click pause");
		// While paused, Time.time stays frozen through a one-second wait.
		var time = Time.time;
		Do("wait 1");
		Assert.Equal(time, Time.time);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Globals.distText.gameObject.activeSelf || Globals.wingsBar.gameObject.activeSelf);
		Assert.True(Globals.gameMenuScreen.activeSelf);
		Assert.Equal(Globals.distText.text, Globals.controller.menuDistanceText.text);
		Do("click resume", "wait 1");
		Assert.True(Time.time > time + 0.9f);
		Assert.Equal(1, AudioListener.volume);
		// Pausing and resuming with an unchanged score writes no SystemHash2 key.
		Assert.False(PlayerPrefs.HasKey("SystemHash2"));
	}

	[Fact]
	public void EndKillsThePlayerAndGoesBackToTheMenu()
	{
		StartRun();
		// Ending from the pause menu counts as a death: the run sound stops and the score is
		// stored as the best.
		Do("wait 2", "click pause", "click end");
		Assert.True(Globals.gameOver);
		Assert.False(Globals.player.audio.isPlaying);
		Assert.Equal(Globals.score, Globals.bestScore);
		Do("wait 1.5");
		Assert.Equal(State.menu, Globals.gameState);
		Assert.True(Globals.menuScreen.activeSelf && !Globals.gameMenuScreen.activeSelf);
		Assert.False(PlayerPrefs.HasKey("SystemHash2"));
	}

	[Fact]
	public void SettingsFlipAndShowTheirState()
	{
		var layer = Globals.data.quality.objects[0];
		// Both settings start off, so one click each turns them on. The quality layer then shows
		// with three children.
		Do("click sound", "click graphics", "wait 0.1");
		Assert.Equal((1, 1f, "SOUND ON"), (Globals.sound, AudioListener.volume, Globals.menu.soundButtonText.text));
		Assert.True(layer.activeSelf);
		Assert.Equal(3, layer.transform.childCount);
		Assert.Equal("GRAPHICS ON", Globals.menu.graphicsButtonText.text);
		Do("click graphics");
		// One child is destroyed after graphics go off again. By 0.1 s later, the layer is hidden
		// and the destroyed child no longer counts.
		Object.Destroy(layer.transform.GetChild(0).gameObject);
		Do("wait 0.1");
		Assert.False(layer.activeSelf);
		Assert.Equal(2, layer.transform.childCount);
	}

	[Fact]
	public void BatsFlyRightAndTheCloudFollowsThem()
	{
		StartRun();
		Do("wait 3", "press B");
		var cloud = Object.FindObjectsOfType<BatsContainer>().Single();
		var bat = cloud.transform.GetChild(0);
		var x = bat.position.x;
		Do("wait 0.25");
		Assert.InRange(cloud.audio.volume, 0.4f, 0.6f);
		Assert.True(bat.position.x > x);
		Do("wait 0.5");
		// The cloud's volume is its child count over 50: 50 bats give 1, and 25 give 0.5.
		Assert.Equal(cloud.transform.childCount / 50f, cloud.audio.volume);
		Do("wait 3");
		Assert.False(cloud);
		Do("press B");
		Bat.DestroyAllBats();
		Do("wait 0.1");
		Assert.Empty(Object.FindObjectsOfType<Bat>());
	}

	[Fact]
	public void BackgroundMovesWithParallax()
	{
		var layer = Object.FindObjectsOfType<EnvController>()[0].layer2;
		var smoke = Globals.smokePlane.GetComponent<Renderer>().material;
		var sky = GameObject.Find("Sky").transform;
		Do("wait 0.1");
		var element = layer.GetChild(0);
		// Positions and texture offset taken after 0.1 s serve as the baseline for both
		// comparisons.
		var (x, offset) = (element.position.x, smoke.mainTextureOffset.x);
		Do("wait 1");
		Assert.Equal(3, layer.childCount);
		Assert.True(element.position.x < x);
		Assert.Equal(0.3f, element.GetComponent<SpriteRenderer>().color.r, 1);
		var menuScroll = smoke.mainTextureOffset.x - offset;
		offset = smoke.mainTextureOffset.x;
		Do("click play", "wait 1.1");
		// The smoke must scroll more than five times farther in 1.1 s of the run than in one
		// second of the menu.
		Assert.True(smoke.mainTextureOffset.x - offset > 5 * menuScroll);
		Assert.Equal(Camera.main.transform.position.x, sky.position.x, 3);
	}

	[Fact]
	public void CameraFollowsThePlayerHeight()
	{
		StartRun();
		var camera = Camera.main.transform;
		var y = camera.position.y;
		var p = Globals.player.transform.position;
		Globals.player.transform.position = new Vector3(p.x, y + 10, p.z);
		Engine.Frame();
		// With the player 10 units above the camera, one frame raises the camera by 1.
		Assert.Equal(y + 1, camera.position.y, 3);
		Globals.player.transform.position = new Vector3(p.x, 100, p.z);
		Do("wait 3");
		// However high the player goes, the camera's y stops at 20.
		Assert.Equal(20, camera.position.y);
	}

	[Fact]
	public void EffectsPlayAndGo()
	{
		// The splash must outlive 0.5 s and be gone by 0.8 s, and the dust must be gone by 2 s.
		var splash = Spawn<AnimateAndDestroy>(Globals.data.bloodSplash, 0, 0);
		var dust = Spawn<DustParticle>(Globals.data.dustParticle, 0, 0);
		Do("wait 0.2");
		Assert.True(splash.spriteNum > 2);
		Assert.True(dust.transform.localScale.x > 1);
		Assert.True(dust.transform.eulerAngles.z != 0);
		Assert.True(dust.GetComponent<SpriteRenderer>().color.a < 1);
		Do("wait 0.3");
		Assert.True(splash);
		Do("wait 0.3");
		Assert.False(splash);
		Do("wait 1.2");
		Assert.False(dust);
	}

	[Fact]
	public void MenuDecorations()
	{
		Assert.Equal(88, Object.FindObjectsOfType<Image>().Count(i => i.name.StartsWith("Line_") && i.name != "Line_100"));
		var caret = GameObject.Find("Caret").GetComponent<Image>();
		// Over 30 frames, the caret's alpha takes only the values 0 and 0.6, so it blinks rather
		// than fades.
		var alphas = Enumerable.Range(0, 30).Select(i => { Engine.Frame(); return caret.color.a; }).Distinct();
		Assert.Equal(new[] { 0f, 0.6f }, alphas.OrderBy(a => a));
		// Find gives null when the button is absent, and null converts to false.
		Assert.Equal(Application.systemLanguage == SystemLanguage.Russian, (bool)GameObject.Find("VkButton"));
		Do("wait 1");
		Assert.Equal("Fps: 60.00", Object.FindObjectsOfType<GUIText>()[0].text);
	}

	[Fact]
	public void ReloadBuildsTheSceneAgain()
	{
		var player = Globals.player;
		Do("click reload");
		Engine.Frame();
		// A frame after the reload click, the old player is gone and a different player exists.
		Assert.False(player);
		Assert.True(Globals.player && Globals.player != player);
	}

	[Fact]
	public void DebugKeys()
	{
		Do("press Z", "press X");
		// Z sets the distance to 3500, and X sets the best score to 999999999.
		Assert.Equal((3500f, 999999999), (Globals.distance, Globals.bestScore));
		StartRun();
		// P forces a solid run, and B makes a cloud of 50 bats.
		Do("wait 3", "press P", "press B");
		Assert.True(Globals.platformGen.solidPlatformFlag);
		Assert.Equal(50, Object.FindObjectsOfType<Bat>().Length);
		var body = new GameObject("Body", typeof(Rigidbody2D), typeof(Debug));
		Engine.Frame();
		Assert.Equal(0.2f, body.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void RagdollIgnoresItsListedPairsAndBodyInfoRecordsPoses()
	{
		var ragdoll = Spawn<Ragdoll>(Globals.data.ragdoll, 3, 4);
		ragdoll.ass.transform.position = new Vector3(5, 6, 0);
		Engine.Frame();
		// Head with right shoulder and foot with foot ignore each other's collisions; right thigh
		// with right leg do not.
		Assert.True(Physics2D.GetIgnoreCollision(ragdoll.head, ragdoll.shoulderR));
		Assert.True(Physics2D.GetIgnoreCollision(ragdoll.footL, ragdoll.footR));
		Assert.False(Physics2D.GetIgnoreCollision(ragdoll.thighR, ragdoll.legR));
		Assert.Equal((5f, 6f), (Ragdoll.position.x, Ragdoll.position.y));
		var pose = new BodyInfo.Head();
		pose.Set(ragdoll.ass.transform);
		ragdoll.ass.transform.Rotate(new Vector3(0, 0, 30));
		ragdoll.ass.transform.position = new Vector3(7, 6, 0);
		pose.Set(ragdoll.ass.transform);
		// Head records the change since its previous Set: x going from 5 to 7 gives
		// deltaPosition.x = 2, the 30-degree turn gives deltaRotation = 30, and position holds the
		// latest x of 7.
		Assert.Equal((2f, 30f, 7f), (pose.deltaPosition.x, pose.deltaRotation, pose.position.x));
	}

	[Fact]
	public void MenuGroupGoesOnceEmpty()
	{
		var group = Object.FindObjectsOfType<MainMenuObjects>()[0];
		foreach (Transform child in group.transform)
			Object.Destroy(child.gameObject);
		// Once all its children are destroyed, the menu group must remove itself within 0.05 s.
		Do("wait 0.05");
		Assert.False(group);
	}
}
