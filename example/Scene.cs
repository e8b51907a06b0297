// The example scene, built in code: what Unity's scene file would hold, the objects, their components
// and the references between them, with art as blank placeholders. It holds no game rule of its own.
// Objects are made in the order that their Starts must run in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene {
	public static GameControllerScript gc;
	public static MenuScript menu;
	public static FeedBackScript feedback;
	public static SkinChooserScript skins;
	public static BackgroundScript background;
	public static BoundScript bounds;
	public static TextMesh floatingText;

	public static void Build() {
		Material playerMaterial = new Material { name = "skin" };

		GameObject view = Make("Main Camera", 0, 0);
		view.transform.position = new Vector3(0, 0, -10);
		Camera camera = view.AddComponent<Camera>();
		camera.orthographicSize = 10;
		camera.backgroundColor = Color.red;
		CameraScript follow = view.AddComponent<CameraScript>();

		GameObject back = Make("Background", 0, 0, null, 100, 1000);
		back.transform.position = new Vector3(0, 0, 10);
		back.layer = 8;
		back.AddComponent<Collider>();
		background = back.AddComponent<BackgroundScript>();
		background.mainCamera = camera;
		background.backgroundLayer = 1 << 8;
		background.t = 0.1f;
		background.speedFactor = 0.5f;

		GameObject body = Make("Player", 0, -6);
		body.tag = "Player";
		body.AddComponent<Rigidbody>().isKinematic = true;
		body.AddComponent<Collider>();
		body.AddComponent<Renderer>().material = playerMaterial;
		body.AddComponent<AudioSource>();
		PlayerScript player = body.AddComponent<PlayerScript>();
		player.velocity = 10;
		player.boost = Make("Boost", 0, -6.5f, body.transform).AddComponent<ParticleSystem>();
		VisibilityScript fall = body.AddComponent<VisibilityScript>();
		follow.followTransform = body.transform;

		GameObject boom = Engine.Prefab(new GameObject("Explosion"));
		boom.AddComponent<Renderer>();
		Animator animation = boom.AddComponent<Animator>();
		animation.length = 0.5f;
		animation.endEvent = "AnimationFinished";
		ExplosionScript explosion = boom.AddComponent<ExplosionScript>();

		GameObject shot = Engine.Prefab(Make("Bullet", 0, 0, null, 0.5f, 0.5f));
		Solid(shot).AddComponent<Rigidbody>().useGravity = false;
		shot.AddComponent<AudioSource>();
		BulletScript bullet = shot.AddComponent<BulletScript>();
		bullet.explosion = explosion;

		CannonObstacle cannon = Make("Cannon", 0, 2).AddComponent<CannonObstacle>();
		cannon.time = 2;
		cannon.bulletSpeed = 4;
		cannon.bulletPrefab = bullet;
		cannon.cannon = Solid(Make("Barrel", 5, 2, cannon.transform));
		cannon.cannon.AddComponent<CannonVisibilityScript>().co = cannon;
		cannon.muzzle = Make("Muzzle", 4.4f, 2, cannon.cannon.transform);
		cannon.muzzle.transform.rotation = Quaternion.EulerAngles(0, 0, Mathf.PI / 2);

		CruncherObstacle cruncher = Make("Cruncher", 0, 16).AddComponent<CruncherObstacle>();
		cruncher.time = 2;
		cruncher.colliderList = new List<Collider>();
		cruncher.leftCruncher = Jaw("Left jaw", -8, cruncher);
		cruncher.rightCruncher = Jaw("Right jaw", 8, cruncher);

		ExplosiveObstacle explosive = Solid(Make("Explosive", 0, 30)).AddComponent<ExplosiveObstacle>();
		explosive.time = 3;
		explosive.explosion = explosion;

		LaserObstacle laser = Make("Laser", 0, 44).AddComponent<LaserObstacle>();
		laser.time = 1;
		laser.laserHit = new AudioClip { name = "laser hit" };
		laser.fizzle = new AudioClip { name = "fizzle" };
		laser.laser = Solid(Make("Laser gun", 5, 44, laser.transform));
		laser.laser.renderer.material = new Material();
		laser.laser.AddComponent<LaserScript>().lo = laser;
		laser.mirror = Make("Mirror", -5, 44, laser.transform);
		laser.mirror.AddComponent<Collider>();
		laser.lr = Make("Beam", 0, 44, laser.transform).AddComponent<LineRenderer>();
		laser.lr.material = new Material { color = Color.red };
		laser.laserEmitter = Make("Sparks", 0, 44, laser.transform).AddComponent<ParticleSystem>();

		ObstacleAbstract[] obstacles = { cannon, cruncher, explosive, laser };
		foreach (ObstacleAbstract o in obstacles) {
			o.gameObject.AddComponent<AudioSource>();
			GameObject trigger = Make("Score trigger", 0, o.transform.position.y + 1.5f, o.transform, 14, 0.2f);
			trigger.AddComponent<Collider>().isTrigger = true;
			trigger.AddComponent<AudioSource>();
			o.scoreIncrementer = trigger.AddComponent<ScoreIncrementerScript>();
			o.scoreIncrementer.oa = o;
		}

		bounds = Make("Bounds", 0, 0).AddComponent<BoundScript>();
		bounds.left = Make("Left wall", -20, 0, bounds.transform, 1, 20).AddComponent<Collider>().transform;
		bounds.right = Make("Right wall", 20, 0, bounds.transform, 1, 20).AddComponent<Collider>().transform;

		Text score = Label("Score"), high = Label("High score"), message = Label("Message");
		score.text = "0000";
		Image overlay = Panel("Overlay");
		menu = Make("Menu", 0, 0).AddComponent<MenuScript>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.mainMenu = Panel("Main menu");
		menu.pauseMenu = Panel("Pause menu");
		menu.gameOverMenu = Panel("Game over menu");

		InstructionScript instructions = Make("Instructions", 0, 0).AddComponent<InstructionScript>();
		instructions.thisImage = instructions.gameObject.AddComponent<Image>();
		instructions.gameObject.SetActive(false);

		GameObject dialog = Make("Feedback dialog", 0, 0);
		dialog.AddComponent<RectTransform>();
		feedback = dialog.AddComponent<FeedBackScript>();
		feedback.speed = 2000;

		gc = Make("Game controller", 0, 0).AddComponent<GameControllerScript>();
		gc.backgroundLayer = 1 << 8;
		gc.camera = follow;
		gc.player = player;
		gc.backGround = background;
		gc.scoreText = score;
		gc.highScoreText = high;
		gc.gameoverText = message;
		gc.overlay = overlay;
		gc.feedBackDialog = feedback;
		gc.menu = menu;
		gc.instructions = instructions;
		gc.obstacles = obstacles;
		foreach (ObstacleAbstract o in obstacles) o.gc = gc;
		fall.gc = player.gc = menu.gc = bounds.gc = gc;

		Make("Ad controller", 0, 0).AddComponent<AdControllerScript>();

		skins = Make("Skin chooser", 0, 0).AddComponent<SkinChooserScript>();
		skins.gc = gc;
		skins.text = Label("Skin text");
		skins.image = Panel("Skin image");
		skins.playerMaterial = skins.textureHolder = playerMaterial;
		skins.lockedImage = new Sprite { name = "lock" };
		skins.images = new[] { "plain", "fire", "ice" }.Select(n => new Sprite { name = n }).ToArray();
		skins.skins = skins.images.Select(s => new Texture { name = s.name }).ToArray();
		skins.colors = new[] { Color.white, Color.red, new Color(0, 0, 1) };
		skins.neededToUnlock = new[] { 0, 3, 10 };

		GameObject music = Make("Music", 0, 0);
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicScript>();

		player.es = Make("EventSystem", 0, 0).AddComponent<EventSystem>();

		GameObject floating = Make("Floating text", 0, -4);
		floatingText = floating.AddComponent<TextMesh>();
		floatingText.text = "+1";
		floating.AddComponent<ScoreTextScript>();
	}

	static GameObject Make(string name, float x, float y, Transform parent = null, float width = 1, float height = 1) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(width, height, 1);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Solid(GameObject go) {
		go.AddComponent<Collider>();
		go.AddComponent<Renderer>();
		return go;
	}

	static CruncherScript Jaw(string name, float x, CruncherObstacle co) {
		GameObject jaw = Solid(Make(name, x, co.transform.position.y, co.transform, 6, 1));
		jaw.tag = "Cruncher";
		Rigidbody body = jaw.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
		CruncherScript script = jaw.AddComponent<CruncherScript>();
		script.co = co;
		return script;
	}

	static Text Label(string name) {
		return new GameObject(name).AddComponent<Text>();
	}

	static Image Panel(string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		return go.AddComponent<Image>();
	}
}
