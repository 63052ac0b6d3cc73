/*
 * Runs one play cycle: a fade-in at load, a scripted transition from the menu into a run,
 * per-frame distance and score, pausing, and an end-of-run sequence that rebuilds the menu scene.
 * All state is shared through static Globals fields, which these coroutines and other components
 * read and write. StartGame must finish before scoring starts, because it sets startRun and
 * switches the state to game. Pausing stores an MD5 of the score plus a fixed suffix, and resuming
 * or ending compares it again. A mismatch, or a score too far above the expected distance, writes
 * a marker to Globals.regHash2 and PlayerPrefs "SystemHash2".
 */
using System;

[Serializable]
public class GameController : UnityEngine.MonoBehaviour
{
	private float startTime;
	
	public UnityEngine.GUIText gText;
	
	public UnityEngine.UI.Text distanceText;
	
	public UnityEngine.UI.Text menuDistanceText;
	
	/// <summary>
	/// Set in Start and moved 6 seconds ahead in Update whenever the current time passes it.
	/// </summary>
	private float starbatsTimer = 0.0F;
	
	/// <summary>
	/// Time when the run proper began, set at the end of StartGame. Update derives distance from
	/// it, and EndGame and GameOver recompute that distance to check the score against it.
	/// </summary>
	private float startRun;
	
	public virtual void Start()
	{
		if (!Globals.gameOver)
		{
			startTime = UnityEngine.Time.time;
		}
		// Starts the transit plane fading out as soon as the scene loads.
		starbatsTimer = UnityEngine.Time.time;
		StartCoroutine_Auto(StartFadeOut());
	}
	
	public virtual void Update()
	{
		if (Globals.gameState == State.game && !Globals.gameOver)
		{
			// Distance is elapsed time since startRun times maxSpeed, not accumulated movement.
			// With maxSpeed 10 and 3.25 s elapsed it is 32.5, and Ceil makes the score 33. Outside
			// the game state it is not recomputed, so the last score stays frozen.
			Globals.distance = (UnityEngine.Time.time - startRun) * Globals.maxSpeed;
			Globals.score = (int)UnityEngine.Mathf.Ceil(Globals.distance);
		}
		// Refreshed every frame in every state, so the menu keeps showing the last run's score.
		distanceText.text = Sys.NormalizeTextScore(Globals.score.ToString());
		if (UnityEngine.Time.time > starbatsTimer)
		{
			starbatsTimer = UnityEngine.Time.time + 6.0F;
		}
		
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.B))
		{
			Bat.CreateBatsCloud(50, new UnityEngine.Vector3(-12.4F, 1.5F, 3f), 0.3F);
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Z))
		{
			Globals.distance = 3500F;
		}
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.X))
		{
			Globals.bestScore = 999999999;
		}
	}
	
	/// <summary>
	/// A true state pauses and a false state resumes. The state is set to paused first and only
	/// overridden when resuming.
	/// </summary>
	public virtual void PauseGame(bool state)
	{
		Globals.gameState = State.paused;
		if (!state)
		{
			Globals.gameState = State.game;
		}
		UnityEngine.Time.timeScale = Sys.BoolToInt(!state);
		((UnityEngine.Behaviour) Globals.player.GetComponent(typeof(UnityEngine.Animator))).enabled = !state;
		Globals.wingsBar.gameObject.SetActive(!state);
		Globals.distText.gameObject.SetActive(!state);
		if (state)
		{
			// On pause the audio is muted, the score is copied to the menu text, and a hash of the
			// score is stored so that resume can tell whether the score changed meanwhile.
			UnityEngine.AudioListener.volume = 0F;
			menuDistanceText.text = Sys.NormalizeTextScore(Globals.score.ToString());
			Globals.scoreHashPause = MD5.MD5Sum(Globals.score.ToString() + "" + "SCORE_SALT_PLACEHOLDER");
		}
		else
		{
			UnityEngine.AudioListener.volume = Globals.sound;
			// On resume the hash is recomputed from the current score. If it differs, the marker
			// is written to both regHash2 and PlayerPrefs.
			if (!Globals.scoreHashPause.Equals(MD5.MD5Sum(Globals.score.ToString() + "" + "SCORE_SALT_PLACEHOLDER")))
			{
				Globals.regHash2 = "wqdqwdq";
				UnityEngine.PlayerPrefs.SetString("SystemHash2", MD5.MD5Sum("REG_MARK_PLACEHOLDER"));
			}
		}
	}
	
	public virtual void EndGameUI()
	{
		// Runs the same score-hash comparison before the end sequence starts.
		if (!Globals.scoreHashPause.Equals(MD5.MD5Sum(Globals.score.ToString() + "" + "SCORE_SALT_PLACEHOLDER")))
		{
			Globals.regHash2 = "wqdqwdq";
			UnityEngine.PlayerPrefs.SetString("SystemHash2", MD5.MD5Sum("REG_MARK_PLACEHOLDER"));
		}
		StartCoroutine_Auto(EndGame());
	}
	
	public virtual System.Collections.IEnumerator EndGame()
	{
		// Resuming first restores the time scale. The loop below times its fades with Time.time,
		// which does not advance while the time scale is 0.
		PauseGame(false);
		Globals.player.Kill();
		Globals.gameOver = true;
		Globals.globalSpeed = 0F;
		StartCoroutine_Auto(Globals.water.Overtake());
		var flag = false;
		var timer = UnityEngine.Time.time;
		var isEndedFlag = false;
		Globals.ambientMusic.enabled = true;
		Globals.player.Reset();
		// Checks that the score is at most 3000 above the distance recomputed from startRun. With
		// maxSpeed 10 and 100 s elapsed the expected distance is 1000, so a score of 3900 passes
		// and 4500 writes the marker.
		if (!(Globals.score - ((UnityEngine.Time.time - startRun) * Globals.maxSpeed) <= 3000F))
		{
			Globals.regHash2 = "wqdqwdq";
			UnityEngine.PlayerPrefs.SetString("SystemHash2", MD5.MD5Sum("REG_MARK_PLACEHOLDER"));
		}
		// The score is saved before the scene is rebuilt for the menu.
		Sys.SaveScore();
		// Loops once per frame in two phases. It first waits for water.isEnded, then performs a
		// one-time reset to the menu, then fades the transit plane out.
		while (!flag)
		{
			if (!isEndedFlag && Globals.water.isEnded)
			{
				isEndedFlag = true;
				timer = UnityEngine.Time.time;
				// Moves the camera to the menu position at x -20 at a fixed height, matching
				// worldOffset and the menu objects spawned at x -20.
				var camPosX = UnityEngine.Camera.main.transform.position;
				camPosX.x = -20F;
				UnityEngine.Camera.main.transform.position = camPosX;
				var camPosY = UnityEngine.Camera.main.transform.position;
				camPosY.y = 0.3916386F;
				UnityEngine.Camera.main.transform.position = camPosY;
				var cam = (UpdateCamera) UnityEngine.Camera.main.GetComponent(typeof(UpdateCamera));
				cam.player = Globals.player.gameObject;
				Globals.worldOffset = -20F;
				// The spawned menu's lastSegment becomes the generator's oldPlateSegment, so
				// generated platforms continue from the menu floor.
				var mainMenuObj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Globals.data.mainMenuObjects, new UnityEngine.Vector3(-20F, 0F, 0F), UnityEngine.Quaternion.identity);
				// The water is pushed behind to x -30 and its flags are cleared. StartGame waits
				// for isStarted again before the next run begins.
				var waterPos = Globals.water.transform.position;
				waterPos.x = -30F;
				Globals.water.transform.position = waterPos;
				Globals.water.isStarted = false;
				Globals.water.isEnded = false;
				Globals.water.audio.volume = 0F;
				// An infinite solid length keeps the menu floor solid. StartGame sets it back to
				// 0.
				Globals.platformGen.solidPlatformFlag = true;
				Globals.platformGen.solidPlatformLength = UnityEngine.Mathf.Infinity;
				Globals.platformGen.oldPlateSegment = ((MainMenuObjects) mainMenuObj.GetComponent(typeof(MainMenuObjects))).lastSegment;
				Globals.platformGen.counter = 0;
				Globals.platformGen.skyCounter = 0;
				Globals.platformGen.featherTimer = 0;
				Globals.platformGen.featherInterval = 0;
				Globals.platformGen.featherCounter = 0;
				Globals.platformGen.skyFeatherTimer = 0;
				Globals.platformGen.skyFeatherCounter = 0;
				Globals.wingsBar.gameObject.SetActive(false);
				Globals.distText.gameObject.SetActive(false);
				// Destroys every child of the platform container. Non-Transform items are coerced
				// first. Unity defers Destroy to the end of the frame, so the enumeration is not
				// disturbed.
				var childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Globals.platformContainer.transform);
				while (childEnumerator.MoveNext())
				{
					object current = childEnumerator.Current;
					if (!(current is UnityEngine.Transform))
					{
						current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					}
					UnityEngine.Transform child = (UnityEngine.Transform) current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityScript.Lang.UnityRuntimeServices.Update(childEnumerator, child);
				}
				Globals.gameState = State.menu;
				Globals.player.transform.position = new UnityEngine.Vector3(-3.75F, 0.3798665F, 0F);
				// The ragdoll is destroyed only when it exists.
				if (Globals.ragdoll)
				{
					UnityEngine.Object.Destroy(Globals.ragdoll.gameObject);
				}
				Globals.mainScreenScores.UpdateMainScreenScores();
				Globals.menuScreen.SetActive(true);
				Globals.menu.MainScreenShow();
				Globals.globalSpeed = Globals.menuSpeed;
				Globals.gameOver = false;
				Bat.DestroyAllBats();
				Feather.DestroyAllFeathers();
				// Input is blocked for the rest of the fade and re-enabled once the loop exits.
				Globals.eventSys.SetActive(false);
			}
			if (isEndedFlag)
			{
				// The doubled elapsed time makes the fade last half a second. At 0.25 s val is
				// 0.5, so plane alpha and music volume are both 0.5. Lerp clamps, and the loop
				// ends once val exceeds 1.
				var val = (UnityEngine.Time.time - timer) * 2F;
				Globals.transitPlane.enabled = true;
				var planeColor = Globals.transitPlane.color;
				planeColor.a = UnityEngine.Mathf.Lerp(1F, 0F, val);
				Globals.transitPlane.color = planeColor;
				Globals.ambientMusic.volume = UnityEngine.Mathf.Lerp(0F, 1F, val);
				if (val > 1F)
				{
					Globals.transitPlane.enabled = false;
					flag = true;
				}
			}
			yield return null;
		}
		Globals.eventSys.SetActive(true);
	}
	
	/// <summary>
	/// Follows the same sequence as EndGame but skips resuming and killing the player. It resets
	/// the player before the loop and also calls water.Reset during the menu rebuild.
	/// </summary>
	public virtual System.Collections.IEnumerator GameOver()
	{
		Globals.gameOver = true;
		Globals.globalSpeed = 0F;
		StartCoroutine_Auto(Globals.water.Overtake());
		var flag = false;
		var timer = UnityEngine.Time.time;
		var isEndedFlag = false;
		Globals.ambientMusic.enabled = true;
		// Applies the same 3000-unit score check as EndGame.
		if (!(Globals.score - ((UnityEngine.Time.time - startRun) * Globals.maxSpeed) <= 3000F))
		{
			Globals.regHash2 = "wqdqwdq";
			UnityEngine.PlayerPrefs.SetString("SystemHash2", MD5.MD5Sum("REG_MARK_PLACEHOLDER"));
		}
		Sys.SaveScore();
		Globals.player.Reset();
		while (!flag)
		{
			if (!isEndedFlag && Globals.water.isEnded)
			{
				isEndedFlag = true;
				timer = UnityEngine.Time.time;
				var camPosX = UnityEngine.Camera.main.transform.position;
				camPosX.x = -20F;
				UnityEngine.Camera.main.transform.position = camPosX;
				var camPosY = UnityEngine.Camera.main.transform.position;
				camPosY.y = 0.3916386F;
				UnityEngine.Camera.main.transform.position = camPosY;
				var cam = (UpdateCamera) UnityEngine.Camera.main.GetComponent(typeof(UpdateCamera));
				cam.player = Globals.player.gameObject;
				Globals.worldOffset = -20F;
				var mainMenuObj = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Globals.data.mainMenuObjects, new UnityEngine.Vector3(-20F, 0F, 0F), UnityEngine.Quaternion.identity);
				var waterPos = Globals.water.transform.position;
				waterPos.x = -30F;
				Globals.water.transform.position = waterPos;
				Globals.water.isStarted = false;
				Globals.water.isEnded = false;
				Globals.water.audio.volume = 0F;
				Globals.water.Reset();
				Globals.platformGen.solidPlatformFlag = true;
				Globals.platformGen.solidPlatformLength = UnityEngine.Mathf.Infinity;
				Globals.platformGen.oldPlateSegment = ((MainMenuObjects) mainMenuObj.GetComponent(typeof(MainMenuObjects))).lastSegment;
				Globals.platformGen.counter = 0;
				Globals.platformGen.skyCounter = 0;
				Globals.platformGen.featherTimer = 0;
				Globals.platformGen.featherInterval = 0;
				Globals.platformGen.featherCounter = 0;
				Globals.platformGen.skyFeatherTimer = 0;
				Globals.platformGen.skyFeatherCounter = 0;
				Globals.wingsBar.gameObject.SetActive(false);
				Globals.distText.gameObject.SetActive(false);
				var childEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Globals.platformContainer.transform);
				while (childEnumerator.MoveNext())
				{
					object current = childEnumerator.Current;
					if (!(current is UnityEngine.Transform))
					{
						current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
					}
					UnityEngine.Transform child = (UnityEngine.Transform) current;
					UnityEngine.Object.Destroy(child.gameObject);
					UnityScript.Lang.UnityRuntimeServices.Update(childEnumerator, child);
				}
				Globals.gameState = State.menu;
				Globals.player.transform.position = new UnityEngine.Vector3(-3.75F, 0.3798665F, 0F);
				if (Globals.ragdoll)
				{
					UnityEngine.Object.Destroy(Globals.ragdoll.gameObject);
				}
				Globals.mainScreenScores.UpdateMainScreenScores();
				Globals.menuScreen.SetActive(true);
				Globals.menu.MainScreenShow();
				Globals.globalSpeed = Globals.menuSpeed;
				Globals.gameOver = false;
				Bat.DestroyAllBats();
				Feather.DestroyAllFeathers();
				Globals.eventSys.SetActive(false);
			}
			if (isEndedFlag)
			{
				var val = (UnityEngine.Time.time - timer) * 2F;
				Globals.transitPlane.enabled = true;
				var planeColor = Globals.transitPlane.color;
				planeColor.a = UnityEngine.Mathf.Lerp(1F, 0F, val);
				Globals.transitPlane.color = planeColor;
				Globals.ambientMusic.volume = UnityEngine.Mathf.Lerp(0F, 1F, val);
				if (val > 1F)
				{
					Globals.transitPlane.enabled = false;
					flag = true;
				}
			}
			yield return null;
		}
		Globals.eventSys.SetActive(true);
	}
	
	public virtual void StartGameUI()
	{
		// Runs the coroutine from a UI callback.
		StartCoroutine_Auto(StartGame());
	}
	
	/// <summary>
	/// Scripted intro driven by seconds since start. During the first second the camera and
	/// worldOffset slide from -20 to 0, and the music fades out within half a second. At 2 s one
	/// bat cloud spawns. After 2.8 s the speed is held at 0. After 4 s the water is brought closer
	/// and speed ramps to maxSpeed. The loop ends only once past 4.2 s and the water has started,
	/// so it can run longer.
	/// </summary>
	public virtual System.Collections.IEnumerator StartGame()
	{
		Globals.player.rigidbody2D.isKinematic = false;
		var animator = (UnityEngine.Behaviour) Globals.player.GetComponent(typeof(UnityEngine.Animator));
		animator.enabled = true;
		((UnityEngine.Animator) Globals.player.GetComponent(typeof(UnityEngine.Animator))).SetBool("reset", true);
		Globals.globalSpeed = Globals.menuSpeed;
		Globals.distance = 0F;
		Globals.gameState = State.startAnim;
		var smokeScroll = (ScrollBackground) Globals.smokePlane.GetComponent(typeof(ScrollBackground));
		smokeScroll.forced = false;
		var flag = false;
		var timer = UnityEngine.Time.time;
		var batsFlag = false;
		while (!flag)
		{
			var val = UnityEngine.Time.time - timer;
			if (val > 4.2F && Globals.water.isStarted)
			{
				flag = true;
			}
			// Forcing is reapplied every frame, so the check after 4 s must clear it again each
			// frame.
			if (val > 0F)
			{
				smokeScroll.forced = true;
				smokeScroll.forcedSpeed = 10F;
			}

			// batsFlag makes the bat reset and cloud happen once rather than every frame.
			if (val > 2F && !batsFlag)
			{
				batsFlag = true;
				Bat.Reset();
				Feather.destroyFlag = false;
				Bat.CreateBatsCloud(50, new UnityEngine.Vector3(-12.4F, 1.5F, 3f), 0.3F);
			}
			if (val > 2.8F)
			{
				smokeScroll.forcedSpeed = 5F;
				Globals.globalSpeed = 0F;
				Globals.player.StopFootSound();
				((UnityEngine.Animator) Globals.player.GetComponent(typeof(UnityEngine.Animator))).SetBool("reset", false);
			}
			if (val > 4F)
			{
				Globals.water.BringCloser();
				// This later assignment overrides the zero set after 2.8 s. The ramp spans 0.2 s:
				// at 4.1 s the factor is 0.5, which gives the midpoint between menuSpeed and
				// maxSpeed.
				Globals.globalSpeed = UnityEngine.Mathf.Lerp(Globals.menuSpeed, Globals.maxSpeed, (val - 4F) * 5F);
				smokeScroll.forced = false;
			}
			var camPos = UnityEngine.Camera.main.transform.position;
			camPos.x = UnityEngine.Mathf.Lerp(-20F, 0F, val);
			UnityEngine.Camera.main.transform.position = camPos;
			Globals.ambientMusic.volume = UnityEngine.Mathf.Lerp(1F, 0F, val * 2F);
			Globals.worldOffset = UnityEngine.Mathf.Lerp(-20F, 0F, val);
			yield return null;
		}
		Globals.player.PlayFootSound();
		((UpdateCamera) UnityEngine.Camera.main.GetComponent(typeof(UpdateCamera))).UpdateXOffset();
		Globals.gameState = State.game;
		// Distance in Update counts from this moment, so the run starts at 0.
		startRun = UnityEngine.Time.time;
		Globals.globalSpeed = Globals.maxSpeed;
		
		Globals.ambientMusic.enabled = false;
		Globals.platformGen.solidPlatformLength = 0F;
		// The integer overload of Random.Range excludes the maximum, so the interval is 100 to
		// 299.
		Globals.platformGen.solidPlatformInterval = UnityEngine.Random.Range(100, 300);
		Globals.platformGen.startSolidPlatformPos = 0;
		Globals.platformGen.nextObstaclePoint = 0;
		Globals.wingsBar.Reset();
		Globals.wingsBar.gameObject.SetActive(true);
		Globals.distText.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Fades the transit plane's alpha from 1 to 0 over one second, then disables the plane.
	/// </summary>
	public virtual System.Collections.IEnumerator StartFadeOut()
	{
		var flag = false;
		var timer = UnityEngine.Time.time;
		while (!flag)
		{
			var val = UnityEngine.Time.time - timer;
			Globals.transitPlane.enabled = true;
			var planeColor = Globals.transitPlane.color;
			planeColor.a = UnityEngine.Mathf.Lerp(1F, 0F, val);
			Globals.transitPlane.color = planeColor;
			if (val > 1F)
			{
				Globals.transitPlane.enabled = false;
				flag = true;
			}
			yield return null;
		}
	}
}
