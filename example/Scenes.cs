// The two scenes, built from the game's scripts with their fields wired as a Unity scene would hold
// them: 0 the menu, 1 a level. Art is blank.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// Keys are the indices used by Program's scene command and by SceneManager.LoadScene.
		Engine.scenes[0] = Menu;
		Engine.scenes[1] = Level;
	}

	static GameObject Make(string name, float x, float y, GameObject parent = null)
	{
		GameObject obj = new GameObject(name);
		// The parent is set first, so the x and y given are world coordinates; the position setter
		// turns them into the local offset under the parent.
		obj.transform.parent = parent == null ? null : parent.transform;
		obj.transform.position = new Vector3(x, y, 0f);
		return obj;
	}

	static GameObject Hidden(GameObject obj)
	{
		obj.SetActive(false);
		return obj;
	}

	// A sprite with the sound and the collider that its script uses.
	static T Button<T>(string name, float x, float y) where T : MonoBehaviour, new()
	{
		GameObject obj = Make(name, x, y);
		// Each button's sprite carries its own name, so show can tell the buttons apart.
		obj.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		obj.AddComponent<AudioSource>();
		// A radius of 0.3 units is 30 pixels at the camera's scale. A button at (3.5, 2.5) is hit
		// by a pointer within 30 pixels of screen point (750, 550).
		obj.AddComponent<CircleCollider2D>().radius = 0.3f;
		// The script is added last, so its Awake, which is sent on adding, already finds the
		// sprite, the sound and the collider.
		return obj.AddComponent<T>();
	}

	// A bird with its box, kinematic body, sound and a child that shows its sprite.
	static T Bird<T>(string name, float x, float y, GameObject parent) where T : MonoBehaviour, new()
	{
		GameObject bird = Make(name, x, y, parent);
		bird.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		// Kinematic keeps the engine's gravity off, so the bird moves only when its script moves
		// it.
		bird.AddComponent<Rigidbody2D>().isKinematic = true;
		bird.AddComponent<AudioSource>();
		// Level looks this child up by GameObject.Find under its name plus Sprite to set
		// birdAnimation.
		Make(name + "Sprite", x, y, bird).AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Bird" };
		return bird.AddComponent<T>();
	}

	static void MainCamera()
	{
		Make("Main Camera", 0f, 0f).AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
	}

	static void Menu()
	{
		MainCamera();
		Animation startScreen = Make("StartScreen", 0f, 0f).AddComponent<Animation>();
		Button<SliderUD>("SliderUp", 0f, -2.5f).startScreen = startScreen;
		Button<SliderUD>("SliderDown", 0f, 2.5f).startScreen = startScreen;
		Button<SoundButton>("SoundButton", 3.5f, 2.5f);
		GameObject part1 = Make("LevelPart1", 0f, 0f), part2 = Hidden(Make("LevelPart2", 0f, 0f)), part3 = Hidden(Make("LevelPart3", 0f, 0f));
		foreach (SliderLR slider in new[] { Button<SliderLR>("LeftSlider", -3.5f, 0f), Button<SliderLR>("RightSlider", 3.5f, 0f) })
		{
			slider.part1 = part1;
			slider.part2 = part2;
			slider.part3 = part3;
		}
		ButtonsManager buttons = Make("ButtonsManager", 0f, 0f).AddComponent<ButtonsManager>();
		buttons.levelsPanel = Hidden(Make("LevelsPanel", 0f, 0f));
		buttons.startScreen = startScreen.gameObject;
	}

	static void Level()
	{
		MainCamera();
		DrawingTouch drawing = Make("DrawingTouch", 0f, 0f).AddComponent<DrawingTouch>();
		drawing.gameObject.AddComponent<AudioSource>();
		drawing.emptyPos = Make("EmptyPos", 0f, 0f).transform;
		drawing.lineMaterial = new Material { name = "LineMaterial" };

		GameObject ball = Make("Ball", 0f, 0f);
		ball.tag = "Ball";
		ball.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Ball" };
		ball.AddComponent<CircleCollider2D>().radius = 0.2f;
		ball.AddComponent<Rigidbody2D>();
		// Taken out of the scene list, the ball never updates, falls or collides; it serves only
		// as the template the spawner copies, with its tag and collider.
		Engine.MakePrefab(ball);
		Make("Spawner", 0f, 2.8f).AddComponent<CreationBalls>().ball = ball;

		Animation curtain = Make("Curtain", 0f, 0f).AddComponent<Animation>();
		Sprite deadBird = new Sprite { name = "DeadBird" };
		// The wheel sits at (0, -0.5), so the bird's world point (0, 0.5) is stored as a local
		// offset of (0, 1), which turns with the wheel.
		BirdControllerCircle circleBird = Bird<BirdControllerCircle>("BirdCircle", 0f, 0.5f, Make("Wheel", 0f, -0.5f));
		circleBird.birdAnimation = GameObject.Find("BirdCircleSprite");
		circleBird.deadBird = deadBird;
		circleBird.curtain = curtain;
		BirdControllerLine lineBird = Bird<BirdControllerLine>("BirdLine", 1f, -2.2f, null);
		// Both markers are at the bird's height, y -2.2, one at x -3 and one at x 3.
		lineBird.speed = 0.03f;
		lineBird.marker1 = Make("Marker1", -3f, -2.2f);
		lineBird.marker2 = Make("Marker2", 3f, -2.2f);
		lineBird.bird = lineBird.gameObject;
		lineBird.birdAnimation = GameObject.Find("BirdLineSprite");
		lineBird.deadBird = deadBird;
		lineBird.curtain = curtain;

		GameObject restart = Hidden(Make("RestartButton", 2.5f, 2.5f)), menu = Hidden(Make("MenuButton", 1.5f, 2.5f)), blackLine = Hidden(Make("BlackLine", 0f, 2.1f));
		PauseButton pause = Button<PauseButton>("PauseButton", 3.5f, 2.5f);
		// Pause and play share one spot, and play is hidden below, so at first only the pause
		// button takes a click there.
		SmallPlayButton play = Button<SmallPlayButton>("SmallPlayButton", 3.5f, 2.5f);
		// The chained assignments give both buttons the same restart, menu and black-line objects.
		pause.restartButton = play.restartButton = restart;
		pause.menuButton = play.menuButton = menu;
		pause.blackLine = play.blackLine = blackLine;
		pause.smallPlayButton = Hidden(play.gameObject);
		play.pauseButton = pause.gameObject;

		LifeManager life = Make("LifeManager", 0f, 0f).AddComponent<LifeManager>();
		life.lifeText = Make("LifeText", -3.5f, 2.5f).AddComponent<Text>();
		life.gameOverPanel = Hidden(Make("GameOverPanel", 0f, 0f));
		Make("LoadAdmobAd", 0f, 0f).AddComponent<LoadAdmobAd>();
		Make("RemoteConfig", 0f, 0f).AddComponent<RemoteConfig>();
		ButtonsManager buttons = Make("ButtonsManager", 0f, 0f).AddComponent<ButtonsManager>();
		buttons.pausePanel = Hidden(Make("PausePanel", 0f, 0f));
		buttons.pauseMenu = Hidden(Make("PauseMenu", 0f, 0f));
	}
}
