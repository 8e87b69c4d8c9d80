// The host's part that Unity's editor files would play: the scenes "Loading" and "Game" and every
// Resources prefab the scripts load, built in code with the inspector's values (blank placeholders
// for art, particles and sound). It only builds objects and sets fields; all play is in src/.
using System.Linq;
using UnityEngine;

/// <summary>
/// Prefab registers each template under its Resources path and names it after the path's last part.
/// Clones add "(Clone)" to that name, which is the name the tests search for.
/// </summary>
public static class Game
{
	/// <summary>
	/// These paths only need to load, so each gets an empty template.
	/// </summary>
	static readonly string[] blanks = {
		"Others/Crystal Broken Effect", "Particle/CrystalPower", "Particle/Tap", "Particle/RushGround",
		"Player/Skill/Skill03Ready", "Particle/Enemy/Minion01Dead", "Particle/Enemy/Minion02Freezing",
		"Particle/Enemy/Minion02Dead", "Particle/Enemy/Minion03Dead", "Particle/Enemy/Minion04Dead",
		"Particle/Enemy/Minion04SmallDead", "Particle/Enemy/Minion05Explosion", "Particle/Enemy/Minion05Dead",
		"Particle/Enemy/Minion07Dead", "Particle/Enemy/Minion07Freezing", "Particle/Enemy/Boss01/Boss01AttackDead",
		"Particle/Enemy/Boss01/Boss01Expel", "Particle/Enemy/Boss01/Boss01Freezing", "Particle/Enemy/Boss01/Boss01Dead",
		"Particle/Enemy/Boss03/Boss03Dead" };

	/// <summary>Registers both scenes and every Resources path.</summary>
	public static void Setup()
	{
		Host.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
		Host.RegisterScene("Game", BuildGame);
		foreach (var path in blanks)
			Prefab(path);
		foreach (var clip in new[] { "click", "hit", "boom", "rush", "diamond", "ice", "skill", "skill03" })
			Host.RegisterResource("SE/" + clip, new AudioClip(clip));
		BuildScreens();
		BuildPlayers();
		BuildEnemies();
		var explosion = Prefab("Particle/Enemy/Minion07Explosion");
		Add<MinionAI06Explosion>(explosion);
		Add<CircleCollider2D>(explosion).radius = 1;
		var diamond = Prefab("Item/Diamond");
		Add<Diamond>(diamond);
		// The pickup collider starts disabled, and DiamondTests expects it to be still off half a
		// second after a spawn.
		Add<BoxCollider2D>(diamond).enabled = false;
		var getDiamond = Prefab("Item/Get Diamond");
		Add<UILabel>(getDiamond);
		Add<DiamondLabel>(getDiamond);
	}

	static void BuildGame()
	{
		var cam = Obj("Main Camera", tag: "MainCamera");
		// At z -10 the camera sits in front of the 2D plane at z 0.
		cam.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(cam);
		Add<AudioSource>(cam);
		// GameControl's scene references are filled in below, from objects built in this scene.
		var control = Add<GameControl>(cam);
		Add<EnemyLair>(cam);
		Add<FeedbackControl>(cam);
		var music = Add<MusicControl>(cam);
		music.mainBGM = new AudioClip("Main BGM");
		music.gameBGM = new AudioClip("Game BGM");
		music.gameOverBGM = new AudioClip("Game Over BGM");
		Add<MotionTimeControl>(cam);

		var uiRoot = Obj("UI Root");
		var uiCamera = Obj("Camera", uiRoot);
		Add<Camera>(uiCamera).orthographicSize = 1;
		Add<UICamera>(uiCamera);
		control.opening01 = Add<TweenAlpha>(Obj("Opening01", uiRoot));
		control.opening02 = Add<TweenAlpha>(Obj("Opening02", uiRoot));
		control.opening01.to = control.opening02.to = 0;
		// This must match the path that BuildScreens registers for the quit screen.
		Add<AndroidBackButton>(uiRoot).uiString = "Others/UI Quit";

		// The crystal is at (0, -4), and EnemyTests aims its expected minion velocity at this
		// point.
		control.crystal = Obj("Crystal", null, 0, -4, tag: "Crystal");
		Add<Crystal>(control.crystal);
		Add<CircleCollider2D>(control.crystal);
		control.crystalBroken = Obj("Crystal Broken", null, 0, -4, false);
		// Side walls at x ±3.4 (1 wide) and floor and ceiling at y ±5.6 (1 high) leave an open
		// field of x -2.9..2.9 and y -5.1..5.1.
		Wall(-3.4f, 0, 1, 12);
		Wall(3.4f, 0, 1, 12);
		Wall(0, 5.6f, 8, 1);
		Wall(0, -5.6f, 8, 1);
	}

	static void BuildScreens()
	{
		var main = Prefab("Others/UI Main");
		Add<SpecialTitle>(main);
		var panels = Add<ChangePanel>(main);
		Button<ToggleStore>("Store", main).changePanel = panels;
		panels.mainPanel = Obj("Main Panel", main);
		Button<DoStartGame>("Start", panels.mainPanel);
		Add<HighestScore>(Label("Highest Score", panels.mainPanel));
		// Only these flags set the two labels apart.
		Add<RemainingTime>(Label("Gift Time", panels.mainPanel)).isGift = true;
		Add<RemainingTime>(Label("Ads Time", panels.mainPanel)).isRewardedAds = true;
		Button<SetCurrentLanguage>("English", panels.mainPanel).languageName = "en_US";
		Button<SetCurrentLanguage>("Traditional", panels.mainPanel).languageName = "zh_TW";
		Button<SetCurrentLanguage>("Simplified", panels.mainPanel).languageName = "zh_CN";
		panels.storePanel = Obj("Store Panel", main, active: false);
		var guardian = Button<UIGuardian>("Guardian", panels.storePanel);
		Add<UILabel>(guardian.gameObject);
		Button<SkillLevelUpButton>("Level Up", panels.storePanel).uiGuardian = guardian;

		var titles = Add<ChangeTitle>(Prefab("Others/Title Random"));
		// This gives "Title 01" to "Title 06". The "0" prefix holds only for single-digit numbers.
		var title = Enumerable.Range(1, 6).Select(n => Obj("Title 0" + n, titles.gameObject, active: false)).ToArray();
		titles.title01 = title[0];
		titles.title02 = title[1];
		titles.title03 = title[2];
		titles.title04 = title[3];
		titles.title05 = title[4];
		titles.title06 = title[5];

		var game = Prefab("Others/UI Game");
		Label("Score", game);
		Label("Diamond Label", game);
		var timer = Label("Timer", game);
		// Label already added a UILabel, so GetComponent finds it here.
		Add<GameTimer>(timer).uiLabel = timer.GetComponent<UILabel>();
		var skills = Add<UISkillEnable>(game);
		skills.noSkill = Obj("No Skill", game, active: false);
		// Guardians 2, 4, 5 and 6 get ordinary skill buttons. Guardian 3's Ice Demon is an
		// inactive object whose background starts at fill 0.
		skills.skill02 = SkillButton(game, 2);
		skills.skill04 = SkillButton(game, 4);
		skills.skill05 = SkillButton(game, 5);
		skills.skill06 = SkillButton(game, 6);
		skills.skill03 = Obj("Skill Ice Demon", game, active: false);
		Add<UISprite>(Obj("Skill Ice Demon bg", skills.skill03)).fillAmount = 0;

		var over = Prefab("Others/UI Game Over");
		var final = Label("Final Score", over);
		var score = Add<FinalScore>(final);
		score.uiNewMark = Obj("New", final, active: false);
		score.uiTrophy01 = Obj("Trophy 01", final, active: false);
		score.uiTrophy02 = Obj("Trophy 02", final, active: false);
		score.uiTrophy03 = Obj("Trophy 03", final, active: false);
		score.uiEpilogue = Label("Epilogue", final).GetComponent<UILabel>();
		Add<DiamondTotal>(Label("Diamond Total", over));
		Button<DoBackToMain>("Back", over);

		var quit = Prefab("Others/UI Quit");
		Add<AndroidBackButtonControl>(Button<GamePauseContinue>("Continue", quit).gameObject);
		Button<AndroidQuitGame>("Quit", quit);
	}

	static void BuildPlayers()
	{
		for (int n = 1; n <= 6; n++)
		{
			var player = Prefab("Player/Player0" + n);
			player.tag = "Player";
			Add<Rigidbody2D>(player);
			Add<CircleCollider2D>(player).enabled = false;
			Add<PlayerControl>(player);
			var debut = Add<PlayerDebut>(player);
			debut.debutParticle01 = Obj("Debut 01", player);
			debut.debutParticle02 = Obj("Debut 02", player, active: false);
			var tween = Add<TweenPosition>(player);
			// The tween runs from y 6, above the ceiling at 5.6, down to y -3. EnemyTests expects
			// a guardian pushed back by boss01 to end at (0, -3).
			tween.from = new Vector3(0, 6, 0);
			tween.to = new Vector3(0, -3, 0);
		}
		foreach (int n in new[] { 2, 4, 5, 6 })
		{
			var skill = Prefab("Player/Skill/Skill0" + n);
			Add<FollowPlayer>(skill);
			// Skills 2 and 4 tag their area "SkillDamage"; skills 5 and 6 tag theirs
			// "SkillDestroy".
			var area = Obj("Skill Area", skill, active: false, tag: n < 5 ? "SkillDamage" : "SkillDestroy");
			Add<CircleCollider2D>(area).radius = 1.5f;
			Add<ActivatedSomething>(skill).something = area;
		}
		// Skill03 has no FollowPlayer and no child area: its root carries the tag and a circle of
		// radius 3.
		var ice = Prefab("Player/Skill/Skill03");
		ice.tag = "SkillDestroy";
		Add<CircleCollider2D>(ice).radius = 3;
	}

	static void BuildEnemies()
	{
		Add<MinionAI01>(Enemy(Prefab("Enemy/Minion01")));
		Add<MinionAI02>(Enemy(Prefab("Enemy/Minion02")));
		// Minion03, its level-2 form and boss02 share MinionAI03 at 0.8 scale; only boss02 is
		// flagged as a boss.
		Add<MinionAI03>(Enemy(Prefab("Enemy/Minion03"), 0.8f));
		Add<MinionAI03>(Enemy(Prefab("Enemy/Minion03Lv2"), 0.8f));
		Add<MinionAI04>(Enemy(Prefab("Enemy/Minion04")));
		Add<MinionAI04Small>(Enemy(Prefab("Enemy/Minion04(Small)")));
		Add<MinionAI05>(Enemy(Prefab("Enemy/Minion05")));
		Add<MinionAI05>(Enemy(Prefab("Enemy/Minion06"))).setReadyTime = 2;
		Bomb(Prefab("Enemy/Minion07"));
		Add<MinionAI03>(Enemy(Prefab("Enemy/boss02"), 0.8f)).isBoss = true;

		var boss01 = Add<BossAI01>(Enemy(Prefab("Enemy/boss01")));
		boss01.protectedArea = Area(boss01.gameObject);
		boss01.protectedFireParticle = Add<ParticleSystem>(Obj("Protected Fire", boss01.gameObject));
		boss01.restParticle = Add<ParticleSystem>(Obj("Rest", boss01.gameObject));
		// This template comes straight from Host.Prefab, so it is registered under no Resources
		// path and is reached only through boss01.attack.
		boss01.attack = Add<Boss01Attack>(Enemy(Host.Prefab("Boss01Attack"))).gameObject;

		var boss03 = Add<BossAI03>(Enemy(Prefab("Enemy/boss03")));
		boss03.protectedArea = Area(boss03.gameObject);
		boss03.protectedWall = Obj("Protected Wall", boss03.gameObject, 0, -1, tag: "Wall");
		Add<BoxCollider2D>(boss03.protectedWall).size = new Vector2(3, 0.3f);
		boss03.protectedFireParticle = Add<ParticleSystem>(Obj("Protected Fire", boss03.gameObject));
		boss03.restParticle = Add<ParticleSystem>(Obj("Rest", boss03.gameObject));
		// The wave root does not pass through Enemy, so only its five parts are tagged "Enemy".
		var wave = Add<Boss03Attack>(Host.Prefab("Boss03Attack"));
		wave.setStandby = 1;
		wave.setInterval = 0.5f;
		wave.setEndTime = 1;
		// The parts are "Disguised 01" to "Disguised 05", inactive, at x -2 to 2 in steps of 1.
		var parts = Enumerable.Range(0, 5).Select(i => Enemy(Obj("Disguised 0" + (i + 1), wave.gameObject, i - 2, 0, false))).ToArray();
		foreach (var part in parts)
			Add<MinionAI02>(part).isBoss03 = true;
		wave.obj01 = parts[0];
		wave.obj02 = parts[1];
		wave.obj03 = parts[2];
		wave.obj04 = parts[3];
		wave.obj05 = parts[4];
		boss03.attack01 = wave.gameObject;
		boss03.attack02 = Bomb(Host.Prefab("Boss03Bomb"));
		// Bomb added the MinionAI06 that this lookup finds.
		boss03.attack02.GetComponent<MinionAI06>().isBoss03 = true;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name);
		// The tag is set before parenting and the position after it, so x and y end up relative to
		// the parent.
		go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	/// <summary>A template registered under its Resources path, named after its last part.</summary>
	static GameObject Prefab(string path)
	{
		// "Item/Get Diamond" gives "Get Diamond". A path with no '/' is used whole, because
		// LastIndexOf returns -1.
		var go = Host.Prefab(path.Substring(path.LastIndexOf('/') + 1));
		Host.RegisterResource(path, go);
		return go;
	}

	static GameObject Label(string name, GameObject parent)
	{
		var go = Obj(name, parent);
		Add<UILabel>(go);
		return go;
	}

	static T Button<T>(string name, GameObject parent) where T : Component
	{
		var go = Obj(name, parent);
		Add<BoxCollider2D>(go);
		// This returns the added script, not the object, so callers use .gameObject.
		return Add<T>(go);
	}

	static GameObject SkillButton(GameObject parent, int n)
	{
		var skill = Button<PlayerSkill>("Skill 0" + n, parent);
		skill.setPlayerNumber = n;
		skill.path = "Player/Skill/Skill0" + n;
		Add<UISprite>(skill.gameObject);
		skill.gameObject.SetActive(false);
		return skill.gameObject;
	}

	static GameObject Enemy(GameObject go, float scale = 1)
	{
		go.tag = "Enemy";
		go.transform.localScale = new Vector3(scale, scale, 1);
		Add<Rigidbody2D>(go);
		Add<BoxCollider2D>(go);
		return go;
	}

	static GameObject Bomb(GameObject go)
	{
		Add<MinionAI06>(Enemy(go));
		// The colour tween starts disabled; EnemyTests expects it enabled once Minion07 is set
		// off.
		Add<TweenColor>(go).enabled = false;
		return go;
	}

	static GameObject Area(GameObject boss)
	{
		var area = Obj("Protected Area", boss, active: false);
		Add<CircleCollider2D>(area).radius = 1.5f;
		Add<ProtectedArea>(area);
		return area;
	}

	static void Wall(float x, float y, float width, float height)
	{
		var wall = Obj("Wall", null, x, y, tag: "Wall");
		Add<BoxCollider2D>(wall).size = new Vector2(width, height);
	}
}
