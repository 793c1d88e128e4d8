// One test for each thing the game does, then the branches they rest on. The scenes are the start's,
// run frame by frame in the engine stand-in; the pointer and overlaps come from the stand-in.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test shares the static engine, the console and the process environment variables, so the
/// tests rely on running one at a time, which the assembly attribute above asks for.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Created once for the whole class. The constructor points the config home here, and the sound
	/// test reads the saved prefs file back from a subfolder of it.
	/// </summary>
	static readonly string prefsFolder = Directory.CreateTempSubdirectory().FullName;
	/// <summary>
	/// xUnit builds a new instance for each test, so each test captures only its own console
	/// output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", prefsFolder);
		// Clearing the variable makes the remote fetch fail unless a test sets it again, as the
		// remote flag test expects on its first load.
		Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", null);
		// The synchronized wrapper locks on itself for each write, so the remote flag test can
		// lock Console.Out to keep other threads from writing.
		Console.SetOut(TextWriter.Synchronized(output));
		// A test that toggles sound or stops time would otherwise leave the next test muted or
		// paused.
		PlayerPrefs.SetInt("SoundBoolean", 0);
		Time.timeScale = 1f;
		Scenes.Register();
	}

	static void Load(int scene)
	{
		// The step after loading lets the new scene run one frame before a test inspects it or
		// counts frames from it.
		Engine.Load(scene);
		Engine.Step();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Step();
		}
	}

	// The pointer at a world point, one frame.
	static void Pointer(float x, float y, bool pressed)
	{
		// The world origin maps to screen (400, 300) at 100 pixels per unit, so the point (3.5,
		// 2.5) becomes (750, 550).
		Input.SetPointer(400f + 100f * x, 300f + 100f * y, pressed);
		Engine.Step();
	}

	/// <summary>
	/// Takes three frames: press at the start, hold at the end, then release at the end.
	/// </summary>
	static void Drag(float x1, float y1, float x2, float y2)
	{
		Pointer(x1, y1, true);
		Pointer(x2, y2, true);
		Pointer(x2, y2, false);
	}

	static void Tap(float x, float y)
	{
		// A drag of zero length, which still takes three frames.
		Drag(x, y, x, y);
	}

	static GameObject Last(string name)
	{
		// Returns the most recently added object with that name, or null when there is none, which
		// several tests assert.
		return Engine.sceneObjects.LastOrDefault(obj => obj.name == name);
	}

	// What a player saw or heard since the last call: sounds, animations, ads, scene loads.
	string Said()
	{
		string said = output.ToString();
		output.GetStringBuilder().Clear();
		// Every other console line, such as "time scale 0", is dropped. The empty piece after the
		// final newline matches no prefix, so the result is only matched lines, each ending in a
		// newline.
		return string.Concat(said.Split('\n').Where(line => Regex.IsMatch(line, "^(sound|animation|ads|scene loaded): ")).Select(line => line + "\n"));
	}

	[Fact]
	public void StartBuildsTheNamedSceneAndTakesTypedCommands()
	{
		// The two typed lines press Pause and then print the scene, so the asserts find the time
		// change and the panel in the printed output.
		Console.SetIn(new StringReader("press ButtonsManager Pause\nshow\n"));
		Program.Main(new[] { "1" });
		Assert.Contains("scene loaded: 1", output.ToString());
		Assert.Contains("time scale 0\n", output.ToString());
		Assert.Contains("PausePanel (0, 0, 0)", output.ToString());
	}

	[Fact]
	public void DragDrawsLineWithTurnedCollider()
	{
		Load(1);
		// From (0,0) to (1,1): the collider is sqrt(2) ≈ 1.414 long, the line width deep, centred
		// at the midpoint (0.5, 0.5), and turned atan2(1, 1) = 45 degrees.
		Drag(0f, 0f, 1f, 1f);
		LineRenderer line = Last("Line").GetComponent<LineRenderer>();
		Assert.Equal(2, line.positionCount);
		Assert.Equal("(0, 0, 0) (1, 1, 0)", line.GetPosition(0) + " " + line.GetPosition(1));
		Assert.Equal(0.07f, line.startWidth);
		Assert.Equal(Color.white, line.startColor);
		Assert.Equal("LineMaterial", line.material.name);
		GameObject collider = Last("Collider");
		Assert.Same(line.transform, collider.transform.parent);
		Assert.Equal("(1.414, 0.07)", collider.GetComponent<BoxCollider2D>().size.ToString());
		Assert.Equal("(0.5, 0.5, 0)", collider.transform.position.ToString());
		Assert.Equal(45f, collider.transform.rotation.eulerAngles.z, 3);
		Assert.NotNull(collider.GetComponent<LineRemoval>());
		Assert.Contains("sound: DrawingTouch", Said());
	}

	[Fact]
	public void ShortDragGetsNoColliderAndAnglesFollowTheDrag()
	{
		Load(1);
		// A drag of 0.05 units makes no line, no collider and no sound.
		Drag(0f, 0f, 0.05f, 0f);
		Assert.Null(Last("Line"));
		Assert.Null(Last("Collider"));
		Assert.DoesNotContain("sound", Said());
		Drag(0f, 0f, -1f, 1f);
		// A box looks the same after a half turn, so an up-left drag at 135 degrees is expected as
		// -45.
		Assert.Equal(-45f, Last("Collider").transform.rotation.eulerAngles.z, 3);
		Drag(0f, 0f, 0f, 1f);
		Assert.Equal(90f, Last("Collider").transform.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void TapErasesLineOnlyWhileTimeRuns()
	{
		Load(1);
		Drag(0f, 0f, 1f, 1f);
		GameObject line = Last("Line"), collider = Last("Collider");
		Time.timeScale = 0f;
		// The tap lands on the collider's midpoint. With time stopped, the line must survive.
		Tap(0.5f, 0.5f);
		// The object's bool conversion is true while it exists and false once it is destroyed.
		Assert.True(line);
		Time.timeScale = 1f;
		Tap(0.5f, 0.5f);
		Assert.False(line);
		Assert.False(collider);
	}

	[Fact]
	public void SpawnerDropsBallAboutOnceASecond()
	{
		Load(1);
		// No ball after the load frame plus 55 frames, one by 65 frames, and two after 160 frames
		// in all.
		Frames(55);
		Assert.Null(Last("Ball(Clone)"));
		Frames(10);
		GameObject ball = Last("Ball(Clone)");
		Assert.Equal("Ball", ball.tag);
		Frames(30);
		Assert.True(ball.transform.position.y < 2.5f);
		Frames(60);
		Assert.Equal(2, Engine.sceneObjects.Count(obj => obj.name == "Ball(Clone)"));
	}

	[Fact]
	public void WheelCarriesBirdUntilBallHitsThenLevelReloads()
	{
		Load(1);
		// With the line bird off, the only bird sound left in the output is the circle bird's.
		GameObject.Find("BirdLine").SetActive(false);
		GameObject wheel = GameObject.Find("Wheel"), bird = GameObject.Find("BirdCircle");
		Frames(30);
		// One load frame plus 30 frames gives -31 degrees, one degree a frame. After the hit the
		// wheel reaches only -32 over the next 11 frames, so it has stopped.
		Assert.Equal(-31f, wheel.transform.rotation.eulerAngles.z);
		Assert.True(bird.transform.position.x > 0.2f);
		// Clears the output so that only what follows the hit is compared.
		Said();
		HitWithBall(bird);
		Assert.Equal("DeadBird", GameObject.Find("BirdCircleSprite").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(bird.GetComponent<BoxCollider2D>().enabled);
		Assert.True(bird.GetComponent<Rigidbody2D>().velocity.y > 0f);
		Frames(10);
		Assert.Equal(-32f, wheel.transform.rotation.eulerAngles.z);
		// Counting from the hit frame, the sound comes within 56 frames, the curtain within 10
		// more, then nothing for 66 frames, and the reload within 4 more.
		Frames(45);
		Assert.Equal("sound: BirdCircle\n", Said());
		Frames(10);
		Assert.Equal("animation: CurtainClosure on Curtain\n", Said());
		Frames(66);
		Assert.Equal("", Said());
		Frames(4);
		Assert.Contains("scene loaded: 1", Said());
	}

	static void HitWithBall(GameObject bird)
	{
		// A copy of the spawner's ball prefab placed on the bird, so the next frame sees the
		// overlap.
		UnityEngine.Object.Instantiate(GameObject.Find("Spawner").GetComponent<CreationBalls>().ball, bird.transform.position, Quaternion.identity);
		Frames(1);
	}

	[Fact]
	public void LineBirdTurnsAtEachMarkerAndFallsWhenHit()
	{
		Load(1);
		GameObject bird = GameObject.Find("BirdLine");
		Frames(1);
		Assert.Equal(0.94f, bird.transform.position.x, 3);
		Assert.Equal(180f, bird.transform.rotation.eulerAngles.x);
		// Placed at the left marker, the bird turns back to 0 degrees and moves 0.03 to -2.77. At
		// the right marker it moves 0.03 back to 2.77.
		bird.transform.position = new Vector3(-2.8f, -2.2f, 0f);
		Frames(1);
		Assert.Equal(-2.77f, bird.transform.position.x, 3);
		Assert.Equal(0f, bird.transform.rotation.eulerAngles.x);
		bird.transform.position = new Vector3(2.8f, -2.2f, 0f);
		Frames(1);
		Assert.Equal(2.77f, bird.transform.position.x, 3);
		Said();
		HitWithBall(bird);
		Assert.Equal("DeadBird", GameObject.Find("BirdLineSprite").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(bird.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal("sound: BirdLine\n", Said());
		// Once hit, the bird keeps its x over the next 5 frames.
		float x = bird.transform.position.x;
		Frames(5);
		Assert.Equal(x, bird.transform.position.x);
	}

	[Fact]
	public void PauseSpriteStopsTimeAndSmallPlayResumesIt()
	{
		Load(1);
		GameObject pause = GameObject.Find("PauseButton");
		string[] pauseControls = new[] { "RestartButton", "SmallPlayButton", "MenuButton", "BlackLine" };
		// The same point is tapped twice: first it pauses, then it resumes through the control
		// that shows up there.
		Tap(3.5f, 2.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(pause.GetComponent<SpriteRenderer>().enabled || pause.GetComponent<CircleCollider2D>().enabled);
		Assert.All(pauseControls, name => Assert.NotNull(GameObject.Find(name)));
		Tap(3.5f, 2.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(pause.GetComponent<SpriteRenderer>().enabled && pause.GetComponent<CircleCollider2D>().enabled);
		Assert.All(pauseControls, name => Assert.Null(GameObject.Find(name)));
		Assert.Contains("sound: PauseButton\n", Said());
	}

	[Fact]
	public void ButtonsPauseResumeRestartAndOpenMenuAndLevels()
	{
		Load(1);
		ButtonsManager buttons = GameObject.Find("ButtonsManager").GetComponent<ButtonsManager>();
		buttons.Pause();
		Assert.True(Time.timeScale == 0f && buttons.pausePanel.activeSelf && buttons.pauseMenu.activeSelf);
		buttons.Play();
		Assert.True(Time.timeScale == 1f && !buttons.pausePanel.activeSelf && !buttons.pauseMenu.activeSelf);
		buttons.Pause();
		// Restart is called while paused, and the asserts expect time to run again after the
		// reload.
		buttons.Restart();
		Said();
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("scene loaded: 1", Said());
		// The reload replaced every object, so the manager is looked up again.
		GameObject.Find("ButtonsManager").GetComponent<ButtonsManager>().Menu();
		Frames(1);
		Assert.Contains("scene loaded: 0", Said());
		buttons = GameObject.Find("ButtonsManager").GetComponent<ButtonsManager>();
		buttons.ShowLevels();
		Assert.True(buttons.levelsPanel.activeSelf && !buttons.startScreen.activeSelf);
	}

	[Fact]
	public void LivesRunOutIntoGameOverWithAnAd()
	{
		Load(1);
		LifeManager lives = LifeManager.Instance;
		Assert.Equal("5", lives.lifeText.text);
		// Ads show nothing until initialised, as the ads test shows, so without this call the
		// interstitial would not appear.
		LoadAdmobAd.Instance.InitializeAds();
		for (int i = 0; i < 4; i++)
		{
			lives.DecreaseLife();
		}
		Assert.True(Time.timeScale == 1f && !lives.gameOverPanel.activeSelf);
		Said();
		lives.DecreaseLife();
		Assert.Equal("0", lives.lifeText.text);
		Assert.True(Time.timeScale == 0f && lives.gameOverPanel.activeSelf);
		Assert.Contains("ads: interstitial shown", Said());
		// A sixth loss keeps the count at 0 and shows no second ad.
		lives.DecreaseLife();
		Assert.Equal("0", lives.lifeText.text);
		Assert.DoesNotContain("shown", Said());
		lives.Restart();
		Frames(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("5", LifeManager.Instance.lifeText.text);
	}

	static string ActivePart()
	{
		// Single throws unless exactly one page is active.
		return Engine.sceneObjects.Single(obj => obj.name.StartsWith("LevelPart") && obj.activeSelf).name;
	}

	[Fact]
	public void SlidersStepThePagesBothWays()
	{
		Load(0);
		SpriteRenderer left = GameObject.Find("LeftSlider").GetComponent<SpriteRenderer>();
		Said();
		// Holding the left slider dims it to 0.6 red and plays its sound. Releasing it restores
		// white.
		Pointer(-3.5f, 0f, true);
		Assert.Equal(0.6f, left.color.r);
		Assert.Equal("sound: LeftSlider\n", Said());
		Pointer(-3.5f, 0f, false);
		Assert.Equal(Color.white, left.color);
		string pages = ActivePart();
		for (int i = 0; i < 2; i++)
		{
			Tap(-3.5f, 0f);
			pages += ActivePart();
		}
		for (int i = 0; i < 3; i++)
		{
			Tap(3.5f, 0f);
			pages += ActivePart();
		}
		// Pages read 3, 2, 1 going left, then 2, 3 going right, and wrap from 3 to 1.
		Assert.Equal("LevelPart3LevelPart2LevelPart1LevelPart2LevelPart3LevelPart1", pages);
	}

	[Fact]
	public void UpAndDownSlidersOpenAndCloseStartScreen()
	{
		Load(0);
		Said();
		Tap(0f, -2.5f);
		Assert.Equal("sound: SliderUp\nanimation: StartScreenOpen on StartScreen\n", Said());
		Tap(0f, 2.5f);
		Assert.Equal("sound: SliderDown\nanimation: StartScreenClosure on StartScreen\n", Said());
	}

	[Fact]
	public void SoundSwitchIgnoresEarlyTapsAndMutesTheOthers()
	{
		Load(0);
		SpriteRenderer sound = GameObject.Find("SoundButton").GetComponent<SpriteRenderer>();
		// Four frames into the scene this tap changes nothing. The asserts then expect the value
		// to be 1 after the two later taps.
		Tap(3.5f, 2.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("SoundBoolean"));
		Frames(10);
		Tap(3.5f, 2.5f);
		Tap(3.5f, 2.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("SoundBoolean"));
		Assert.Equal(0.3f, sound.color.a);
		Assert.Contains("SoundBoolean=1", File.ReadAllText(Path.Combine(prefsFolder, "unity-stand-in", "playerprefs.txt")));
		Said();
		// While muted, the left slider's tap prints no sound line.
		Tap(-3.5f, 0f);
		Assert.Equal("", Said());
		// The reloaded button reads the saved value and shows alpha 0.1.
		Load(0);
		Assert.Equal(0.1f, GameObject.Find("SoundButton").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void RemoteFlagTurnsAdsOnOnlyAfterASuccessfulFetch()
	{
		Load(1);
		Assert.Contains("Fetch failed for unknown reason", output.ToString());
		// After the failed fetch, ads stay off and nothing is shown.
		LoadAdmobAd.Instance.ShowInterstitial();
		Assert.DoesNotContain("ads: banner", output.ToString());
		Assert.DoesNotContain("shown", output.ToString());
		string config = Path.Combine(prefsFolder, "remote-config.txt");
		File.WriteAllText(config, "config_adDisplayAmazon=true\n");
		Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG", config);
		// While the test holds the output's lock no other thread can write: the ads must come from the frame.
		lock (Console.Out)
		{
			// The banner line must be written by this load on this thread.
			Load(1);
			Assert.Contains("ads: banner shown at Bottom", output.ToString());
		}
		Assert.Contains("adDisplay:True", output.ToString());
	}

	[Fact]
	public void AdsShowOnlyWhenOnAndFallBackInTurn()
	{
		Load(1);
		Assert.Contains("ads: SDK initialised", Said());
		LoadAdmobAd ads = LoadAdmobAd.Instance;
		ads.ShowInterstitial();
		ads.ShowRewardedVideo();
		Assert.DoesNotContain("ads", Said());
		ads.InitializeAds();
		ads.ShowRewardedVideo();
		ads.ShowInterstitial();
		// With the interstitial destroyed, the next interstitial request shows the rewarded video
		// in its place.
		ads.DestroyAdmobInterstitial();
		ads.ShowInterstitial();
		Assert.Equal("ads: banner shown at Bottom\nads: rewarded video shown\nads: interstitial shown\nads: rewarded video shown\n", Said());
		// Its output is cleared two lines on, and the next rewarded video request is expected to
		// show the interstitial.
		RewardBasedVideoAd.Instance.Show();
		ads.LoadAdmobInterstitial();
		Said();
		ads.ShowRewardedVideo();
		ads.DestroyAdmobBanner();
		Assert.Equal("ads: interstitial shown\nads: banner gone\n", Said());
	}
}
