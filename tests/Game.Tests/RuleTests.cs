// The rules that the jobs rest on.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
	/// <summary>
	/// The install counts as marked only when regHash2 holds its fixed value and the SystemHash2
	/// pref holds the MD5 of the fixed mark string.
	/// </summary>
	static bool Marked => Globals.regHash2 == "wqdqwdq" && PlayerPrefs.GetString("SystemHash2") == MD5.MD5Sum("REG_MARK_PLACEHOLDER");

	[Fact]
	public void ScoreChangedWhilePausedMarksTheInstall()
	{
		StartRun();
		Do("click pause", "click resume");
		Assert.False(PlayerPrefs.HasKey("SystemHash2") || Globals.regHash2 != null);
		Do("click pause");
		// Raising the score by 500 during a pause is caught when the game resumes.
		Globals.score += 500;
		Do("click resume");
		Assert.True(Marked);
	}

	[Fact]
	public void ScoreTooHighForTheRunTimeMarksTheInstallAtTheEnd()
	{
		StartRun();
		Do("wait 1");
		// A score of 3100 after about one second is more than the run time allows. Pausing does
		// not flag it but ending the run does, and the best score still takes the 3100.
		Globals.score = 3100;
		Do("click pause");
		Assert.False(PlayerPrefs.HasKey("SystemHash2"));
		Do("click end");
		Assert.True(Marked);
		Assert.Equal(3100, Globals.bestScore);
	}

	[Fact]
	public void LowerScoreKeepsTheBest()
	{
		Globals.bestScore = 999999;
		StartRun();
		Do("wait 1", "click pause", "click end");
		Assert.Equal(999999, Globals.bestScore);
		// A score below the best writes no BestScore pref.
		Assert.False(PlayerPrefs.HasKey("BestScore"));
	}

	[Fact]
	public void ScoreTextGroupsDigitsInThrees()
	{
		Assert.Equal(new[] { "0", "999", "1 000", "12 345", "1 234 567" },
			new[] { "0", "999", "1000", "12345", "1234567" }.Select(Sys.NormalizeTextScore));
	}

	[Fact]
	public void MD5SumIsLowercaseHex()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5.MD5Sum("abc"));
		// "abc" is the standard MD5 test vector. The "é" case pins down how non-ASCII text is
		// encoded before hashing.
		Assert.Equal("66ddcd97cfdeabb2f6fb8a999b4bc76f", MD5.MD5Sum("é"));
	}

	[Fact]
	public void SolidRunEndsWithAMirroredBorderAndTheNextStartsAfterTheInterval()
	{
		var generator = Globals.platformGen;
		StartRun();
		while (generator.solidPlatformFlag)
			Engine.Frame();
		var end = generator.platform.transform.Cast<Transform>().Single(t => t.name.StartsWith("PlateSegmentBorderL"));
		// A finished solid run closes with its left border piece mirrored (scale -1) at local x 8.
		// The next run is scheduled 100 to 300 units of distance ahead.
		Assert.Equal((8f, -1f), (end.localPosition.x, end.localScale.x));
		Assert.InRange(generator.solidPlatformInterval - Globals.distance, 100, 300);
		Assert.InRange(generator.solidPlatformLength, 100, 299);
		var interval = generator.solidPlatformInterval;
		float right;
		do
		{
			// right is read before each frame, so when the loop stops it holds the right limit of
			// the last platform before the new solid run.
			right = generator.platform.GetComponent<Platform>().limits.right;
			Engine.Frame();
		} while (!generator.solidPlatformFlag);
		Assert.True(Globals.distance > interval);
		// The new solid run starts 7 units past that limit, with its left border unmirrored at
		// local x 0.
		Assert.Equal(right + 7, generator.platform.transform.position.x);
		var start = generator.platform.transform.Cast<Transform>().Single(t => t.name.StartsWith("PlateSegmentBorderL"));
		Assert.Equal((0f, 1f), (start.localPosition.x, start.localScale.x));
	}

	[Fact]
	public void GrassLinesFollowThePlatformTypeAndTheCrack()
	{
		var generator = Globals.platformGen;
		foreach (var (prefab, lines) in new[] { (Globals.data.plateSegment, 4), (Globals.data.platformSmall[0], 4), (Globals.data.platformSky[0], 4), (Globals.data.platformLarge[0], 8) })
		{
			var platform = Spawn<Platform>(prefab, 0, 0);
			generator.CreateGrass(platform, platform.type);
			Assert.Equal(lines, Count(platform.transform, "GrassLine"));
		}
		var large = Spawn<Platform>(Globals.data.platformLarge[1], 0, 0);
		generator.CreateGrass2(large, large.type);
		Assert.Equal(8, Count(large.transform, "GrassLine"));
		var cracked = Spawn<Platform>(Globals.data.platformCracked[0], 0, 0);
		generator.CreateGrass(cracked, cracked.type);
		Engine.Frame();
		// On a cracked platform, the lines split one frame later: 2 stay on the body and 5 go to
		// the fragment.
		Assert.Equal((2, 5), (Count(cracked.transform, "GrassLine"), Count(cracked.cracked.fragment, "GrassLine")));
		Assert.Equal(1, Count(cracked.cracked.fragment, "GrassBundleSideL"));
	}

	[Fact]
	public void WingsBarChangesColourOncePerThresholdCrossing()
	{
		StartRun();
		var bar = Globals.wingsBar;
		bar.fill = 0.2f;
		Engine.Frame();
		Assert.Equal((1f, true), (bar.barImg.color.g, bar.barOutline.enabled));
		bar.barImg.color = new Color(0, 0, 1, 1);
		// A colour forced between crossings survives the next frame. Only a crossing, here down to
		// 0.05, recolours the bar, to green 66/255 with no outline.
		Engine.Frame();
		Assert.Equal(0f, bar.barImg.color.g);
		bar.fill = 0.05f;
		Engine.Frame();
		Assert.Equal((66 / 255f, false), (bar.barImg.color.g, bar.barOutline.enabled));
	}

	[Fact]
	public void SawSoundFadesWithDistanceBehindAndHeight()
	{
		StartRun();
		var behind = Spawn<Saw>(Globals.data.saw, Player.position.x - 4, Player.position.y);
		var above = Spawn<Saw>(Globals.data.saw, Player.position.x - 4, Player.position.y + 5.2f);
		Engine.Frame();
		// Four units behind at the player's height gives 0.5. Another 5.2 units higher halves that
		// to 0.25.
		Assert.Equal(0.5f, behind.audio.volume, 4);
		Assert.Equal(0.25f, above.audio.volume, 4);
	}

	[Fact]
	public void SawPushesAndThornsHoldLooseGround()
	{
		var saw = Spawn<Saw>(Globals.data.saw, 0, 0);
		var thorns = Spawn<Thorns>(Globals.data.thorns, 0, 0);
		var ground = new GameObject("Loose", typeof(Rigidbody2D), typeof(Collider2D)) { layer = 9 };
		saw.gameObject.SendMessage("OnTriggerStay2D", ground.GetComponent<Collider2D>());
		Engine.Frame();
		// Layer 9 marks loose ground: the saw pushes it left at more than 1, and thorns pin it
		// with a huge drag.
		Assert.True(ground.GetComponent<Rigidbody2D>().velocity.x < -1);
		thorns.gameObject.SendMessage("OnTriggerStay2D", ground.GetComponent<Collider2D>());
		Engine.Frame();
		Assert.Equal(9999999, ground.GetComponent<Rigidbody2D>().drag);
		Assert.InRange(ground.GetComponent<Rigidbody2D>().velocity.x, -0.01f, 0);
	}

	[Fact]
	public void CameraEasesToTheRagdollAfterADeath()
	{
		StartRun();
		Spawn<Thorns>(Globals.data.thorns, 4, 0);
		Do("touch thorns");
		var camera = Camera.main.transform.position;
		Globals.ragdoll.ass.transform.position = new Vector3(5, 8, 0);
		Engine.Frame();
		// Each frame the camera covers 4/60 of its gap to a target 3.75 ahead of the ragdoll. From
		// x 0 toward 8.75, that is about 0.58.
		Assert.Equal(camera.x + (5 + 3.75f - camera.x) * 4 / 60, Camera.main.transform.position.x, 3);
		Assert.Equal(camera.y + (8 - camera.y) * 4 / 60, Camera.main.transform.position.y, 3);
	}
}
