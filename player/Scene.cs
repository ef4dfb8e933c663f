// The scene that Unity would load: the game's objects, their components and inspector values, the prefabs
// and placeholder art (blank, named sprites and clips). Built in code; no Unity scene file is written.
// Menus stand at x = 20 and windows at x = 40, away from the board (x -3..3, y -4.5..4.5) and its walls.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// One Sprite per name, created on first request by S, so every renderer or field asking for
	/// the same name shares one instance. The dictionary is static and never cleared, so the
	/// instances also outlive a rebuild.
	/// </summary>
	static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	/// <summary>
	/// Row order matters: BuildWorld hands prefabs 0..9 to the generator's boss fields by index,
	/// and BuildLevelGui makes one message entry per row. Each row gives the boss skin, the prefab
	/// and sprite suffix, its sound track, and a Russian and an English line for its taunt.
	/// </summary>
	static readonly (Level.SkinsBoss skin, string name, SoundsController.Track sound, string ru, string en)[] bosses =
	{
		(Level.SkinsBoss.PUMPKIN, "pumpkin", SoundsController.Track.Boss_Pumpkin, "Тыквы мои!", "My pumpkins!"),
		(Level.SkinsBoss.PUMPKIN_Z, "pumpkin_zombie", SoundsController.Track.Boss_Pumpkin_Z, "Грр, тыква!", "Grr, pumpkin!"),
		(Level.SkinsBoss.GHOST_E, "ghost", SoundsController.Track.Boss_Ghost, "Ты меня не видишь", "You can't see me"),
		(Level.SkinsBoss.DRAKULA_L, "drakula", SoundsController.Track.Boss_Drakula, "Кровь!", "Blood!"),
		(Level.SkinsBoss.MUMMY, "mummy", SoundsController.Track.Boss_Mummy, "Проклятие!", "A curse!"),
		(Level.SkinsBoss.VAMPIRE, "vampire", SoundsController.Track.Boss_Vampire, "Летучие мыши, ко мне!", "Bats, to me!"),
		(Level.SkinsBoss.NEGAR_Z, "negar", SoundsController.Track.Boss_Negar, "Ищи меня!", "Find me!"),
		(Level.SkinsBoss.LAMBERJAK, "lamberjak", SoundsController.Track.Boss_Lamber, "Топор летит!", "Axe coming!"),
		(Level.SkinsBoss.GOLEM, "golem", SoundsController.Track.Boss_Golem, "Камни!", "Stones!"),
		(Level.SkinsBoss.VEDMA, "vedma", SoundsController.Track.Boss_Vedma, "Отражу!", "I reflect!"),
	};

	/// <summary>A fresh start: an empty engine, the game's statics as a new process has them, the scene woken.</summary>
	public static void Build()
	{
		// The fader's statics are set back to the fade-out state and its callback target and
		// method are cleared, so a second Build in the same process starts as a new process would.
		Engine.Reset();
		ScreenFader.currentMoveFade = ScreenFader.FadeType.fadeOut;
		ScreenFader.faderStatus = ScreenFader.FadeStatus.fadeStatusOut;
		ScreenFader.objectMethod = null;
		ScreenFader.nameMethod = null;
		// Every object below is created between BeginScene and EndScene, and EndScene comes only
		// after all the Build* calls have wired their references.
		Engine.BeginScene();

		GameObject core = new GameObject("GameCore") { tag = "GameCore" };
		GameObject gui = new GameObject("GUI");
		GUIManager guiManager = gui.AddComponent<GUIManager>();
		GUI_Manager windows = gui.AddComponent<GUI_Manager>();

		// The order is needed. BuildWorld reads the GeneratorLevel that BuildCore adds. BuildMenus
		// finds the "Facebook" object that BuildCore creates. BuildBars points the money shop
		// button at the title GUI that BuildMenus makes.
		BuildCore(core);
		BuildWorld(core.GetComponent<GeneratorLevel>());
		BuildMenus(guiManager);
		BuildLevelGui(guiManager);
		BuildBars(guiManager);
		BuildWindows(windows);

		Engine.EndScene();
	}

	// ------------------------------------------------------------------ helpers

	static Sprite S(string name)
	{
		// Lazy creation: the first call for "bullet" creates and stores the sprite, and later
		// calls return the same object.
		if (!sprites.TryGetValue(name, out Sprite s)) sprites[name] = s = new Sprite(name);
		return s;
	}

	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		// A null parent leaves the object at the root of the scene.
		if (parent != null) g.transform.SetParent(parent);
		g.transform.position = new Vector3(x, y, 0);
		// Activity is set last, so an object made with active false has already been parented and
		// placed.
		g.SetActive(active);
		return g;
	}

	static SpriteRenderer Spr(string name, Transform parent, float x, float y, string sprite = null, bool active = true)
	{
		SpriteRenderer r = Obj(name, parent, x, y, active).AddComponent<SpriteRenderer>();
		// A null sprite name leaves the renderer empty, as the digit and label renderers are until
		// the game assigns them sprites.
		r.sprite = sprite == null ? null : S(sprite);
		return r;
	}

	/// <summary>
	/// A key fires on the trigger `on` at `time` seconds. It may name a method and may switch
	/// `target` on or off; active defaults to false, which means switching off.
	/// </summary>
	static AnimationKey Key(string on, float time, string method = null, GameObject target = null, bool active = false) =>
		new AnimationKey { on = on, time = time, method = method, target = target, active = active };

	static Animator Anim(GameObject g, params AnimationKey[] keys)
	{
		Animator a = g.AddComponent<Animator>();
		// Keys are appended in the order given, after any keys the animator already holds.
		a.keys.AddRange(keys);
		return a;
	}

	// A panel whose animator shows and hides its content (show/hide, or the level pages' show_*/hide_*).
	static Animator Panel(GameObject root, GameObject content, params string[] hides)
	{
		// The three show triggers switch the content on at once. Each hide trigger switches it off
		// after 0.3 s, and "hide" is used when none is named. So Panel(root, content) gives four
		// keys, and a level page gets five, with hide_left and hide_right.
		Animator a = Anim(root, Key("show", 0, null, content, true), Key("show_right", 0, null, content, true), Key("show_left", 0, null, content, true));
		foreach (string hide in hides.Length == 0 ? new[] { "hide" } : hides) a.keys.Add(Key(hide, 0.3f, null, content, false));
		return a;
	}

	// A menu button: a sprite with a collider, whose GUIButtonClick sends METHOD to the receiver.
	static GameObject MenuButton(string name, Transform parent, float x, float y, Component receiver, string method, string sprite = null, string parametr = null)
	{
		// Without a sprite name the lowercased object name is used, so "Play" draws "play". The
		// 1.2 by 0.6 box collider is the area that a click or tap can hit.
		SpriteRenderer r = Spr(name, parent, x, y, sprite ?? name.ToLowerInvariant());
		r.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.6f);
		GUIButtonClick b = r.gameObject.AddComponent<GUIButtonClick>();
		// The receiver's GameObject is stored, not the component, together with the method name
		// and an optional string parameter.
		b.ResiverObject = receiver.gameObject;
		b.MethodName = method;
		b.Parametr = parametr;
		return r.gameObject;
	}

	static GameObject UiObj(string name, Transform parent, float x, float y, bool active = true)
	{
		GameObject g = Obj(name, parent, x, y, active);
		// A RectTransform is added to every UI object before its Image or Text, which Img, Txt and
		// UiButton build on.
		g.AddComponent<RectTransform>();
		return g;
	}

	static Image Img(string name, Transform parent, float x, float y, string sprite = null, bool active = true)
	{
		Image i = UiObj(name, parent, x, y, active).AddComponent<Image>();
		i.sprite = sprite == null ? null : S(sprite);
		return i;
	}

	static Text Txt(string name, Transform parent, float x, float y, string text = "")
	{
		Text t = UiObj(name, parent, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	// A window's UI button: an image with ButtonSize, calling the window's METHOD with its argument.
	static Image UiButton(string name, Transform parent, float x, float y, MonoBehaviour target, string method, object argument = null, string sprite = null)
	{
		// Same naming default as MenuButton. The Button keeps the target component itself, plus a
		// method name and an argument of any type.
		Image i = Img(name, parent, x, y, sprite ?? name.ToLowerInvariant());
		i.gameObject.AddComponent<ButtonSize>();
		Button b = i.gameObject.AddComponent<Button>();
		b.target = target;
		b.method = method;
		b.argument = argument;
		return i;
	}

	static SpriteRenderer[] Digits(string prefix, Transform parent, float x, float y, int count)
	{
		SpriteRenderer[] d = new SpriteRenderer[count];
		// The renderers are named prefix1, prefix2 and so on, 0.5 apart in x. For example,
		// Digits("money_", t, 2, 7.6f, 4) places money_1..money_4 at x 2, 2.5, 3 and 3.5.
		for (int i = 0; i < count; i++) d[i] = Spr(prefix + (i + 1), parent, x + 0.5f * i, y);
		return d;
	}

	static GameObject Effect(string name, float duration = 0.5f)
	{
		// Each effect is a prefab with a sprite of its own name, a particle system of the given
		// duration, and ParticleAutoDestroy.
		GameObject e = Engine.Prefab(name);
		e.AddComponent<SpriteRenderer>().sprite = S(name);
		e.AddComponent<ParticleSystem>().duration = duration;
		e.AddComponent<ParticleAutoDestroy>();
		return e;
	}

	/// <summary>
	/// Clips are not cached, so each call returns a new clip, unlike S.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip(name);

	/// <summary>
	/// With no texts the entry holds two sprites, id_ru and id_en, so Loc("play_btn_spr") uses
	/// play_btn_spr_ru and play_btn_spr_en. With texts it holds strings instead, as in
	/// Loc("pause_title", "Пауза", "Pause").
	/// </summary>
	static LocalizeData Loc(string id, string ru = null, string en = null) => ru == null
		? new LocalizeData { d_id = id, ru_im = S(id + "_ru"), en_im = S(id + "_en") }
		: new LocalizeData { d_id = id, ru_txt = ru, en_txt = en };

	/// <summary>
	/// The sale defaults to 0 and the billing id to null. Only the entries built with a billing id
	/// carry a GoogleBillingManager purchase constant.
	/// </summary>
	static PriceData Price(string id, int pack, int price, int sale = 0, string billing = null) =>
		new PriceData { s_id = id, billing_id = billing, price_pack = pack, price_price = price, sale_count = sale };

	// ------------------------------------------------------------------ game core

	static void BuildCore(GameObject core)
	{
		// All the core managers share the one GameCore object, so they can find each other on it.
		core.AddComponent<GameCore>();
		core.AddComponent<GeneratorLevel>();
		core.AddComponent<LevelManager>();
		core.AddComponent<ClassManager>();
		core.AddComponent<SaveGameManager>();
		core.AddComponent<DeadBossMachine>();
		core.AddComponent<ZBAnalitics>();
		core.AddComponent<GoogleAdMobManager>();
		core.AddComponent<GoogleBillingManager>();

		StoreData store = core.AddComponent<StoreData>();
		// The ids here match the arguments that BuildShop gives the shop blocks, from "coin_1" to
		// "energy_5". For example, Price("coin_2", 50, 4, 10, PURCHAS_5) sets pack 50, price 4 and
		// sale 10.
		store.listPriceDates.AddRange(new[]
		{
			Price("retry_hod", 5, 0), Price("next_hod", 5, 0), Price("next_hod_arcada", 10, 0), Price("add_hod", 3, 0),
			Price("energy_start_pazzle", 5, 0), Price("energy_start_arcada", 10, 0), Price("unlim_energy", 1, 5, 0, GoogleBillingManager.PURCHAS_UNLIM),
			Price("coin_1", 10, 1, 0, GoogleBillingManager.PURCHAS_1), Price("coin_2", 50, 4, 10, GoogleBillingManager.PURCHAS_5),
			Price("coin_3", 100, 7, 20, GoogleBillingManager.PURCHAS_10), Price("coin_4", 250, 15, 30, GoogleBillingManager.PURCHAS_25),
			Price("coin_5", 500, 25, 50, GoogleBillingManager.PURCHAS_50),
			Price("energy_1", 10, 2), Price("energy_2", 25, 4, 5), Price("energy_3", 50, 7, 10), Price("energy_4", 75, 10, 15), Price("energy_5", 100, 12, 20),
		});

		Localize localize = core.AddComponent<Localize>();
		localize.listLocalizeDates.AddRange(new[]
		{
			Loc("play_btn_spr"), Loc("shop_btn_spr"), Loc("score_spr"), Loc("menu_pazzle_btn"), Loc("menu_arcada_btn"),
			Loc("bottompanel_level"), Loc("bottompanel_score"), Loc("toppanel_touches"),
			Loc("last_level", "Это последний уровень", "This is the last level"),
			Loc("gameower_title", "Конец игры", "Game over"),
			Loc("gameover_addclick_arcada_btn"), Loc("gameover_addclick_pazzle_btn"), Loc("gameover_addclick_crash_btn"),
			Loc("gameower_retray_btn"), Loc("gameower_menu_btn"),
			Loc("pause_title", "Пауза", "Pause"), Loc("pause_shop_btn"), Loc("pause_continue_btn"), Loc("pause_menu_btn"),
			Loc("record_score_title", "Новый рекорд", "New record"), Loc("record_score_name"),
			Loc("shop_coin_title"), Loc("shop_energy_title"), Loc("shop_unlim_energy"), Loc("shop_free_energy"),
			Loc("shop_free_energy_zigzag"), Loc("shop_free_energy_flow"), Loc("shop_sale"),
			Loc("lang_title_img"), Loc("lang_ru_img"), Loc("lang_en_img"), Loc("ads_img"),
			Loc("reward_title", "Награда", "Reward"), Loc("victory_title", "Победа", "Victory"), Loc("victory_next_btn"),
		});

		SoundsController sounds = core.AddComponent<SoundsController>();
		// Reflection fills every public AudioClip field with a clip named after the field, so a
		// new clip field on SoundsController is filled without a change here.
		foreach (System.Reflection.FieldInfo f in typeof(SoundsController).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sounds, Clip(f.Name));
		// There are two sources on child objects: one for single sounds and one for the looping
		// music.
		sounds.audioSingleSource = Obj("audio_single", core.transform).AddComponent<AudioSource>();
		sounds.audioBackCircleSource = Obj("audio_music", core.transform).AddComponent<AudioSource>();

		// This object sits at the root with no parent, and BuildMenus looks it up by the name
		// "Facebook".
		GameObject facebook = Obj("Facebook", null);
		facebook.AddComponent<FacebookController>();
	}

	// ------------------------------------------------------------------ world and prefabs

	static void BuildWorld(GeneratorLevel generator)
	{
		GameObject camera = Obj("MainCamera", null);
		camera.tag = "MainCamera";
		// The camera sits at z -10, the fader at z -5, the board at 0 and the background at z 1.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<ShakeCamera>();

		SpriteRenderer fader = Spr("ScreenFader", null, 0, 0, "fader_black");
		fader.transform.position = new Vector3(0, 0, -5);
		// The fader draws the fader_black sprite through its own renderer, with a fade speed of 2.
		ScreenFader screenFader = fader.gameObject.AddComponent<ScreenFader>();
		screenFader.curSpRenderer = fader;
		screenFader.speedFade = 2f;

		// The background renderer starts with no sprite. The five bg_ sprites are handed to the
		// generator next to it.
		generator.bacground_level_renderer = Spr("Background", null, 0, 0);
		generator.bacground_level_renderer.transform.position = new Vector3(0, 0, 1);
		generator.bg_pumpkin = S("bg_pumpkin");
		generator.bg_forest = S("bg_forest");
		generator.bg_vampire = S("bg_vampire");
		generator.bg_mummy = S("bg_mummy");
		generator.bg_zombie = S("bg_zombie");

		// The walls that take back the bullets leaving the board, beyond where a pushed box can go.
		foreach ((string name, float x, float y, float w, float h) in new[] { ("wall_left", -5.2f, 0f, 0.2f, 13.2f), ("wall_right", 5.2f, 0f, 0.2f, 13.2f), ("wall_top", 0f, 6.9f, 10f, 0.2f), ("wall_bottom", 0f, -6.9f, 10f, 0.2f) })
		{
			// Worked sizes: the side walls at x ±5.2 are 13.2 high, so they span y -6.6..6.6. The
			// top and bottom walls at y ±6.9 are 10 wide, so they span x -5..5.
			GameObject wall = Obj(name, null, x, y);
			wall.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
			wall.AddComponent<WallTrigger>();
		}

		generator.red_zombie_instance = Zombie("red_zombie");
		generator.yellow_zombie_instance = Zombie("yellow_zombie");
		generator.green_zombie_instance = Zombie("green_zombie");
		generator.blue_zombie_instance = Zombie("blue_zombie");

		// The bullet prefab carries the "Bullet" tag, a 0.1 radius circle collider, a Rigidbody2D
		// and a MoveBullet with speed 6.
		GameObject bullet = Engine.Prefab("bullet");
		bullet.tag = "Bullet";
		bullet.AddComponent<SpriteRenderer>().sprite = S("bullet");
		bullet.AddComponent<CircleCollider2D>().radius = 0.1f;
		bullet.AddComponent<Rigidbody2D>();
		bullet.AddComponent<MoveBullet>().speed = 6f;
		generator.bullet_instance = bullet;

		// Only mirror and rip are built with skins, so only they get a SkinsElement with map
		// sprites.
		generator.mirror_instance = Element("mirror", "Mirror", true).gameObject;
		generator.wall_instance = Element("rip", "Rip", true).gameObject;
		ElementInfo box = Element("box", "Box");
		// Box and jelly each get a BoxSmoothMove that points at their own renderer.
		box.gameObject.AddComponent<BoxSmoothMove>().box_renderer = box.GetComponent<SpriteRenderer>();
		generator.box_instance = box.gameObject;
		ElementInfo jelly = Element("jelly", "Jelly");
		jelly.gameObject.AddComponent<BoxSmoothMove>().box_renderer = jelly.GetComponent<SpriteRenderer>();
		generator.jelly_instance = jelly.gameObject;
		generator.tumbler_instance = Element("tumbler", "Tumbler").gameObject;

		ElementInfo ice = Element("ice", "Ice");
		// Ice keeps its own renderer, a crash sprite and two child particle systems.
		SubData subData = ice.gameObject.AddComponent<SubData>();
		subData.ice_renderer = ice.GetComponent<SpriteRenderer>();
		subData.ice_crash = S("ice_crash");
		subData.particles_crash = Obj("ice_crash_particles", ice.transform).AddComponent<ParticleSystem>();
		subData.particles_dead = Obj("ice_dead_particles", ice.transform).AddComponent<ParticleSystem>();
		// Neither ice particle system plays on awake, so both wait until they are started.
		subData.particles_crash.playOnAwake = subData.particles_dead.playOnAwake = false;
		generator.ice_instance = ice.gameObject;

		// Axe and stone share one builder. Each gets an explosion effect named after it, such as
		// "axe_explosion".
		generator.axe_instance = Axe("axe");
		generator.stone_instance = Axe("stone");
		generator.bullet_explosion_instance = Effect("bullet_explosion");
		generator.boss_hit_effect = Effect("boss_hit_effect");

		GameObject hpMinus = Engine.Prefab("boss_hp_minus");
		hpMinus.AddComponent<SpriteRenderer>().sprite = S("hp_minus_1");
		// The curve runs from 0.5 at 0 s up to 1.2 at 0.2 s and settles at 1 at 0.4 s.
		hpMinus.AddComponent<HpUpMove>().curveAnim = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.2f, 1.2f), new Keyframe(0.4f, 1f));
		generator.boss_hp_minus = hpMinus;

		GameObject tomb = Engine.Prefab("boss_tomb");
		Spr("boss_tomb_skin", tomb.transform, 0, 0, "tomb");
		generator.boss_tumb_effect = tomb;

		// The indices follow the rows of `bosses`, so reordering that table changes which prefab
		// each generator field gets.
		GameObject[] bossPrefabs = new GameObject[bosses.Length];
		for (int i = 0; i < bosses.Length; i++) bossPrefabs[i] = Boss(bosses[i].name, bosses[i].sound);
		generator.boss_pumpkin = bossPrefabs[0];
		generator.boss_pumpkin_z = bossPrefabs[1];
		generator.boss_ghost_e = bossPrefabs[2];
		generator.boss_drakula_l = bossPrefabs[3];
		generator.boss_mummy = bossPrefabs[4];
		generator.boss_vampire = bossPrefabs[5];
		generator.boss_negar_z = bossPrefabs[6];
		generator.boss_lamberjak = bossPrefabs[7];
		generator.boss_golem = bossPrefabs[8];
		generator.boss_vedma = bossPrefabs[9];
	}

	static GameObject Zombie(string name)
	{
		ElementInfo z = Element(name, "Zombie");
		// Both keys fire on isExplosion, EndExplosionAnimation at 0.3 s and then AutoDestroy at
		// 0.5 s.
		z.anim.keys.Add(Key("isExplosion", 0.3f, "EndExplosionAnimation"));
		z.anim.keys.Add(Key("isExplosion", 0.5f, "AutoDestroy"));
		z.EyesName_anim = "isEyesBlend";
		z.ChangeName_anim = "isChange";
		z.gameObject.AddComponent<ActionOnZombie>();
		return z.gameObject;
	}

	// A board element prefab: its sprite, animator, collider and ElementInfo (and its map skins).
	static ElementInfo Element(string name, string tag, bool skins = false)
	{
		GameObject g = Engine.Prefab(name);
		g.tag = tag;
		SpriteRenderer r = g.AddComponent<SpriteRenderer>();
		r.sprite = S(name);
		ElementInfo info = g.AddComponent<ElementInfo>();
		// The same animator serves as both anim and parent_anim.
		info.anim = info.parent_anim = Anim(g);
		info.IdleName_anim = "idle";
		// The tag picks the collider: "Zombie" gets a circle of radius 0.4, and every other
		// element gets a 0.8 by 0.8 box.
		if (tag == "Zombie") g.AddComponent<CircleCollider2D>().radius = 0.4f;
		else g.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		if (skins)
		{
			// The skin sprites are named element_map, so the mirror gets mirror_vampire,
			// mirror_forest, mirror_pumpkin, mirror_zombie and mirror_mummy.
			SkinsElement skin = g.AddComponent<SkinsElement>();
			skin.current_sprite = r;
			skin.vampire_skin = S(name + "_vampire");
			skin.forest_skin = S(name + "_forest");
			skin.pumpkin_skin = S(name + "_pumpkin");
			skin.zombie_skin = S(name + "_zombie");
			skin.mummy_skin = S(name + "_mummy");
		}
		return info;
	}

	static GameObject Axe(string name)
	{
		GameObject g = Engine.Prefab(name);
		g.AddComponent<SpriteRenderer>().sprite = S(name);
		// An axe or stone gets an ElementInfo whose anim is set but whose parent_anim is not,
		// unlike Element.
		g.AddComponent<ElementInfo>().anim = Anim(g);
		g.AddComponent<AxeBullet>().explosion_effect = Effect(name + "_explosion");
		return g;
	}

	static GameObject Boss(string name, SoundsController.Track sound)
	{
		// The prefab and its sprite are both "boss_" plus the row name, for example "boss_golem".
		// The tomb sprite below is "tomb_golem".
		GameObject g = Engine.Prefab("boss_" + name);
		g.tag = "Boss";
		SpriteRenderer skin = g.AddComponent<SpriteRenderer>();
		skin.sprite = S("boss_" + name);
		skin.sortingLayerName = "Zombie";
		g.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
		ElementInfo info = g.AddComponent<ElementInfo>();
		info.anim = info.parent_anim = Anim(g);
		// The eyes blend starts at 0.5 on every boss animator.
		info.anim.floats["isEyesBlend"] = 0.5f;

		ActionOnBoss boss = g.AddComponent<ActionOnBoss>();
		boss.renderer_boss_skin = skin;
		boss.tumb_skin = S("tomb_" + name);
		boss.boss_sound_type = sound;
		boss.renderer_blood = Spr("boss_blood", g.transform, 0, -0.7f, "blood_drop");
		boss.blood_object = boss.renderer_blood.gameObject;
		// The first hp renderer is centred under the blood drop. The second sits 0.12 to the left
		// and starts inactive.
		boss.blood_num_1 = Spr("boss_hp_1", boss.blood_object.transform, 0, -0.8f);
		boss.blood_num_2 = Spr("boss_hp_2", boss.blood_object.transform, -0.12f, -0.8f, null, false);
		// Both train renderers and the skill object start inactive and have no sprite except the
		// skill.
		boss.first_train = Spr("boss_train_1", g.transform, 0, 0, null, false);
		boss.second_train = Spr("boss_train_2", g.transform, 0, 0, null, false);
		boss.skill_object = Spr("boss_skill_" + name, g.transform, 0, 0, "skill_" + name, false).gameObject;
		// The witch's skill is the shield she holds (reflex); the others' is a burst of particles (the bats' cloud).
		if (name == "vedma") boss.skill_effect = Spr("boss_shield", g.transform, 0, 0, "shield", false).gameObject;
		else
		{
			boss.skill_effect = Spr("boss_skill_burst", g.transform, 0, 0, "skill_burst", false).gameObject;
			boss.skill_effect.AddComponent<ParticleSystem>();
			boss.skill_effect.AddComponent<ParticleAutoDestroy>();
		}
		// Each Boss call builds its own effect prefabs, so the ten bosses get separate pre-dead,
		// explosion, port and state-change prefabs of the same names. The pre-dead effect lasts
		// 1.9 s and the explosion 0.7 s.
		boss.hit_effect_object = Effect("boss_hit_" + name);
		boss.pre_dead_effect = Effect("boss_pre_dead", 1.9f);
		boss.dead_effect_explosion = Effect("boss_dead_explosion", 0.7f);
		boss.port_effect = Effect("port_effect");
		boss.change_state_effect_object = Effect("change_state_effect");
		return g;
	}

	// ------------------------------------------------------------------ menus

	static void BuildMenus(GUIManager guiManager)
	{
		GameObject menu = Obj("Menu", null, 20, 0);
		// MenuGUI is a plain object, not a component; it only groups the menu components, with the
		// Menu object as its root.
		MenuGUI m = guiManager.mc_MenuGUI = new MenuGUI { gui_menu_general_object = menu };

		// Title
		GameObject titleRoot = Obj("MenuTitle", menu.transform, 20, 0);
		GameObject title = Obj("title_content", titleRoot.transform, 20, 0);
		Menu_Title_GUI t = m.mc_Menu_Title_GUI = titleRoot.AddComponent<Menu_Title_GUI>();
		// Hiding the title turns its content off after 0.5 s and names EventStartMenu_show at the
		// same key.
		t.anim = Anim(titleRoot, Key("show", 0, null, title, true), Key("hide", 0.5f, "EventStartMenu_show", title, false));
		t.play_btn_spr = MenuButton("Play", title.transform, 20, 1, t, "OpenStartMenu_btn_click").GetComponent<SpriteRenderer>();
		t.shop_btn_spr = MenuButton("Shop", title.transform, 20, -0.5f, t, "ShopOpen").GetComponent<SpriteRenderer>();
		t.score_spr = Spr("title_score", title.transform, 19, 3);
		// The five digit renderers sit at x 20..22 under a holder at (20, 3).
		SpriteRenderer[] d = Digits("title_score_", Obj("title_score_digits", title.transform, 20, 3).transform, 20, 3, 5);
		(t.count_en_1, t.count_en_2, t.count_en_3, t.count_en_4, t.count_en_5) = (d[0], d[1], d[2], d[3], d[4]);

		GameObject likeRoot = Obj("TitleLikeSettings", menu.transform, 20, -4);
		GameObject like = Obj("like_settings_content", likeRoot.transform, 20, -4);
		t.anim_likeAndSetting = Panel(likeRoot, like);
		MenuButton("Settings", like.transform, 17.5f, -4, t, "SettingWindowOpen");
		MenuButton("Like", like.transform, 19, -4, t, "Like");
		MenuButton("Share", like.transform, 20.5f, -4, t, "Share");
		MenuButton("MoreGames", like.transform, 22, -4, t, "MoreGame");
		// This works only because BuildCore has already created the root "Facebook" object.
		FacebookController facebook = Engine.Find("Facebook").GetComponent<FacebookController>();
		MenuButton("FacebookLogout", like.transform, 19, -5, facebook, "LogOut");
		MenuButton("FacebookShare", like.transform, 20.5f, -5, facebook, "OnInit");

		// Start menu: puzzle and arcade
		GameObject startRoot = Obj("MenuStart", menu.transform, 20, 0);
		// The start content starts inactive while the title content is active, so the title is
		// what is shown first.
		GameObject start = Obj("start_content", startRoot.transform, 20, 0, false);
		Menu_Start_GUI s = m.mc_Menu_Start_GUI = startRoot.AddComponent<Menu_Start_GUI>();
		s.anim = Panel(startRoot, start);
		s.menu_pazzle_btn_spr = MenuButton("Puzzle", start.transform, 20, 1, s, "StartPazzle_btn_click").GetComponent<SpriteRenderer>();
		s.menu_arcada_btn_spr = MenuButton("Arcade", start.transform, 20, -0.5f, s, "StartArcada_btn_click").GetComponent<SpriteRenderer>();
		GameObject ratingRoot = Obj("StartRating", menu.transform, 20, 3);
		GameObject rating = Obj("rating_content", ratingRoot.transform, 20, 3, false);
		s.anim_Rating = Panel(ratingRoot, rating);
		s.score_spr = Spr("start_score", rating.transform, 19, 3);
		d = Digits("start_score_", Obj("start_score_digits", rating.transform, 20, 3).transform, 20, 3, 5);
		(s.count_en_1, s.count_en_2, s.count_en_3, s.count_en_4, s.count_en_5) = (d[0], d[1], d[2], d[3], d[4]);

		// Level select: two pages of ten levels, the tenth a boss block
		GameObject selectRoot = Obj("LevelSelect", menu.transform, 20, 0);
		Menu_Level_Select_GUI l = m.mc_Menu_Level_Select_GUI = selectRoot.AddComponent<Menu_Level_Select_GUI>();
		// Every public Sprite field of the level select gets a sprite named after the field.
		foreach (System.Reflection.FieldInfo f in typeof(Menu_Level_Select_GUI).GetFields())
			if (f.FieldType == typeof(Sprite)) f.SetValue(l, S(f.Name));
		l.levelsGUI_1 = LevelPage("levels1", selectRoot.transform, l);
		l.levelsGUI_2 = LevelPage("levels2", selectRoot.transform, l);
		GameObject arrowsRoot = Obj("LevelArrows", selectRoot.transform, 20, -3.5f);
		GameObject arrows = Obj("arrows_content", arrowsRoot.transform, 20, -3.5f, false);
		l.arrows_anim = Panel(arrowsRoot, arrows);
		// The method string must match the receiver's method name exactly, so "PreviosPage" stays
		// as written.
		l.left_arrow = MenuButton("PreviousPage", arrows.transform, 18, -3.5f, l, "PreviosPage", "arrow_left");
		l.right_arrow = MenuButton("NextPage", arrows.transform, 22, -3.5f, l, "NextPage", "arrow_right");
	}

	static Levels_GUI LevelPage(string name, Transform parent, Menu_Level_Select_GUI select)
	{
		GameObject root = Obj(name, parent, 20, 0);
		GameObject content = Obj(name + "_content", root.transform, 20, 0, false);
		Levels_GUI page = root.AddComponent<Levels_GUI>();
		page.anim = Panel(root, content, "hide_left", "hide_right");
		for (int i = 0; i < 10; i++)
		{
			// Five columns and two rows. For example, i = 7 gives column 2 and row 1, so x = 17.6
			// + 2.4 = 20 and y = 1.5 - 1.5 = 0. i = 9 lands at (22.4, 0).
			float x = 17.6f + 1.2f * (i % 5), y = 1.5f - 1.5f * (i / 5);
			// Every block starts with the block_close sprite and sends SelectLevel to the level
			// select.
			GameObject block = MenuButton(name + "_btn_" + (i + 1), content.transform, x, y, select, "SelectLevel", "block_close");
			SelectLevelParams p = block.AddComponent<SelectLevelParams>();
			p.blockSprite = block.GetComponent<SpriteRenderer>();
			p.energy_icon = Spr(name + "_energy_" + (i + 1), block.transform, x + 0.4f, y - 0.4f, "energy_icon", false).gameObject;
			// The tenth block (i = 9) gets no number renderers, so its number_1..number_3 stay
			// unset.
			if (i < 9)
			{
				p.number_1 = Spr(name + "_num_" + (i + 1) + "_1", block.transform, x, y);
				p.number_2 = Spr(name + "_num_" + (i + 1) + "_2", block.transform, x, y);
				p.number_3 = Spr(name + "_num_" + (i + 1) + "_3", block.transform, x, y);
			}
			// Both lists are filled in step, so index i of listSelectLevelParams and index i of
			// listLevelsButtons belong to the same block.
			page.listSelectLevelParams.Add(p);
			page.listLevelsButtons.Add(block.GetComponent<GUIButtonClick>());
		}
		return page;
	}

	// ------------------------------------------------------------------ the level's panels

	static void BuildLevelGui(GUIManager guiManager)
	{
		// The level GUI starts inactive, while the menu is active.
		GameObject level = Obj("LevelGUI", null, 0, 0, false);
		LevelGUI lg = guiManager.mc_LevelGUI = new LevelGUI { gui_level_general_object = level };

		GameObject top = Obj("TopPanel", level.transform, 0, 7.6f);
		Level_Top_Panel_GUI tp = lg.mc_Level_Top_Panel_GUI = top.AddComponent<Level_Top_Panel_GUI>();
		tp.touches_spr = Spr("touches_label", top.transform, -0.5f, 7.6f);
		tp.touch_num_1 = Spr("touch_1", top.transform, 1.17f, 5.52f);
		tp.touch_num_2 = Spr("touch_2", top.transform, 1.35f, 5.52f);
		tp.pause_btn = MenuButton("PauseButton", top.transform, 3.5f, 7.6f, tp, "Exit_Btn_Click", "pause_btn");

		GameObject bottom = Obj("BottomPanel", level.transform, 0, -7.6f);
		Level_Bottom_Panel_GUI bp = lg.mc_Level_Bottom_Panel_GUI = bottom.AddComponent<Level_Bottom_Panel_GUI>();
		bp.level_pack = Obj("level_pack", bottom.transform, 0, -7.6f);
		bp.level_text_spr = Spr("level_label", bp.level_pack.transform, -2.5f, -7.6f);
		bp.level_num_1 = Spr("level_1", bp.level_pack.transform, -1.5f, -7.6f);
		bp.level_num_2 = Spr("level_2", bp.level_pack.transform, -1.1f, -7.6f);
		bp.level_num_3 = Spr("level_3", bp.level_pack.transform, -0.7f, -7.6f);
		bp.score_text_spr = Spr("score_label", bottom.transform, 1, -7.6f);
		bp.score_num_1 = Spr("score_1", bottom.transform, 2, -7.6f);
		bp.score_num_2 = Spr("score_2", bottom.transform, 2.4f, -7.6f);
		bp.score_num_3 = Spr("score_3", bottom.transform, 2.8f, -7.6f);
		bp.score_num_4 = Spr("score_4", bottom.transform, 3.2f, -7.6f);

		GameObject message = UiObj("BossMessage", level.transform, 0, 0);
		GUI_BossMessage bm = lg.mc_BossMessage = message.AddComponent<GUI_BossMessage>();
		bm.top_obj = Img("boss_message_top", message.transform, 0, 0, "message_top", false).gameObject;
		bm.top_text = Txt("boss_message_top_text", bm.top_obj.transform, 0, 0);
		bm.bottom_obj = Img("boss_message_bottom", message.transform, 0, 0, "message_bottom", false).gameObject;
		bm.bottom_text = Txt("boss_message_bottom_text", bm.bottom_obj.transform, 0, 0);
		bm.anim = Anim(message, Key("hide", 0.3f, null, bm.top_obj, false), Key("hide", 0.3f, null, bm.bottom_obj, false));
		// For the pumpkin, state 0 reads "Ха-ха! Тыквы мои!+Тыквы мои!^Ha-ha! My pumpkins!+My
		// pumpkins!". States 1 and 2 are the same for every boss.
		foreach (var b in bosses)
			bm.listMessages.Add(new Messages
			{
				skin_boss = b.skin,
				state_msg = new List<string> { "Ха-ха! " + b.ru + "+" + b.ru + "^Ha-ha! " + b.en + "+" + b.en, "Ещё не всё!^Not over yet!", "Нееет...^Noooo..." },
			});
	}

	// ------------------------------------------------------------------ energy bar and money bar

	static void BuildBars(GUIManager guiManager)
	{
		GameObject energyRoot = Obj("EnergyBar", null, -2.5f, 7.6f);
		GameObject energy = Obj("energy_content", energyRoot.transform, -2.5f, 7.6f, false);
		GUI_EnergyBar e = guiManager.mc_EnergyBar = energyRoot.AddComponent<GUI_EnergyBar>();
		e.anim = Panel(energyRoot, energy);
		// The two background sprites are kept as fields; the energy_bg renderer starts with the
		// normal one.
		e.normal_energy_bg = S("energy_bg_normal");
		e.full_energy_bg = S("energy_bg_full");
		e.energy_bg = Spr("energy_bg", energy.transform, -2.5f, 7.6f, "energy_bg_normal");
		e.energy_min_1 = Spr("energy_min_1", energy.transform, -3.2f, 7.2f);
		e.energy_min_2 = Spr("energy_min_2", energy.transform, -3, 7.2f);
		e.energy_time_dot = Spr("energy_time_dot", energy.transform, -2.8f, 7.2f, "time_dot");
		e.energy_sec_1 = Spr("energy_sec_1", energy.transform, -2.6f, 7.2f);
		e.energy_sec_2 = Spr("energy_sec_2", energy.transform, -2.4f, 7.2f);
		// Three count digits at x -3, -2.5 and -2.
		SpriteRenderer[] d = Digits("energy_", energy.transform, -3, 7.7f, 3);
		(e.count_en_1, e.count_en_2, e.count_en_3) = (d[0], d[1], d[2]);
		e.bubble_mesh = Obj("energy_bubble", energy.transform).AddComponent<MeshRenderer>();
		e.fog_back_mesh = Obj("energy_fog_back", energy.transform).AddComponent<MeshRenderer>();
		e.fog_front_mesh = Obj("energy_fog_front", energy.transform).AddComponent<MeshRenderer>();
		e.energy_mesh = Obj("energy_level", energy.transform).AddComponent<MeshRenderer>();
		// Only the two fog meshes scroll their UVs.
		e.fog_back_mesh.gameObject.AddComponent<ScrollingUVs>();
		e.fog_front_mesh.gameObject.AddComponent<ScrollingUVs>();
		e.open_shop_btn = MenuButton("EnergyShop", energy.transform, -4.3f, 7.6f, e, "OpenShop", "energy_plus");
		e.unlim_energy_obj = Spr("energy_unlimited", energy.transform, -2.5f, 7.6f, "unlimited", false).gameObject;

		GameObject moneyRoot = Obj("MoneyBar", null, 2, 7.6f);
		GameObject money = Obj("money_content", moneyRoot.transform, 2, 7.6f, false);
		GUI_MoneyBar mb = guiManager.mc_MoneyBar = moneyRoot.AddComponent<GUI_MoneyBar>();
		mb.anim = Panel(moneyRoot, money);
		Spr("money_coin", money.transform, 1.4f, 7.6f, "coin_icon");
		d = Digits("money_", money.transform, 2, 7.6f, 4);
		(mb.count_en_1, mb.count_en_2, mb.count_en_3, mb.count_en_4) = (d[0], d[1], d[2], d[3]);
		// This button calls ShopOpen on the title GUI, which BuildMenus must already have built.
		mb.open_shop_btn = MenuButton("MoneyShop", money.transform, 4.3f, 7.6f, guiManager.mc_MenuGUI.mc_Menu_Title_GUI, "ShopOpen", "coin_plus");

		string[] kinds = { "green_small", "green_big", "orange_light", "orange_big", "orange_small", "orange_shop", "silver_big", "blue_big" };
		// This array is kept parallel to `kinds`, so kind k fills list k.
		List<Sprite>[] lists = { guiManager.listNumberGreenSmall, guiManager.listNumberGreenBig, guiManager.listNumberOrangeLight, guiManager.listNumberOrangeBig,
			guiManager.listNumberOrangeSmall, guiManager.listNumberOrangeShop, guiManager.listNumberSilverBig, guiManager.listNumberBlueBig };
		for (int k = 0; k < kinds.Length; k++)
			for (int n = 0; n < 10; n++) lists[k].Add(S(kinds[k] + "_" + n));
	}

	// ------------------------------------------------------------------ windows

	static (GameObject, GUIManagerAction) Window(GUI_Manager windows, string name, GUI_Manager.WindowType type)
	{
		// Every window is an inactive UI root at x 40.
		GameObject root = UiObj(name, null, 40, 0, false);
		GUIManagerAction action = root.AddComponent<GUIManagerAction>();
		action.type_window = type;
		// Opening and closing each name their finish method after 0.3 s.
		action.anim = Anim(root, Key("open", 0.3f, "ShowAnimationFinish"), Key("close", 0.3f, "CloseAnimationFinish"));
		// Each window is registered in the manager's list in the order it is built here.
		windows.listWondowsInits.Add(action);
		return (root, action);
	}

	static void BuildWindows(GUI_Manager windows)
	{
		GameObject fader = Obj("FaderHalf", null, 0, 0);
		GameObject half = Spr("fader_half", fader.transform, 0, 0, "fader_half", false).gameObject;
		// The half fader is switched on by "active" and off by "deactive", both at once.
		windows.fader_anim = Anim(fader, Key("active", 0, null, half, true), Key("deactive", 0, null, half, false));
		windows.loadingImage = Spr("Loading", null, 0, 0, "loading", false).gameObject;

		(GameObject root, GUIManagerAction action) w = Window(windows, "GameOver", GUI_Manager.WindowType.GameOver);
		GUI_GameOver go = w.root.AddComponent<GUI_GameOver>();
		go.thisMenegeAction = w.action;
		go.title_txt = Txt("gameover_title", w.root.transform, 40, 2);
		go.retray_btn_img = UiButton("GameOverRetry", w.root.transform, 38.5f, -1, go, "Retray");
		go.addclick_btn_img = UiButton("GameOverAddTouches", w.root.transform, 40, 0.5f, go, "BuyHod");
		go.menu_btn_img = UiButton("GameOverMenu", w.root.transform, 41.5f, -1, go, "CloseAndReturnMenu");
		go.retry_core_img = Img("gameover_retry_energy", w.root.transform, 38.2f, -1.6f, "energy_icon");
		go.retray_price_txt = Txt("gameover_retry_price", w.root.transform, 38.8f, -1.6f);
		go.addclick_coin_img = Img("gameover_touches_coin", w.root.transform, 39.7f, 0, "coin_icon");
		go.add_hod_price_txt = Txt("gameover_touches_price", w.root.transform, 40.3f, 0);

		w = Window(windows, "Victory", GUI_Manager.WindowType.Victory);
		GUI_Victory v = w.root.AddComponent<GUI_Victory>();
		v.thisMenegeAction = w.action;
		v.title_txt = Txt("victory_title", w.root.transform, 40, 2);
		v.next_btn_img = UiButton("VictoryNext", w.root.transform, 40, 0.5f, v, "Next");
		v.retray_btn_img = UiButton("VictoryRetry", w.root.transform, 38.5f, -1, v, "Retray");
		v.menu_btn_img = UiButton("VictoryMenu", w.root.transform, 41.5f, -1, v, "CloseAndReturnMenu");
		v.next_core_img = Img("victory_next_energy", w.root.transform, 39.7f, 0, "energy_icon");
		v.next_hod_price_txt = Txt("victory_next_price", w.root.transform, 40.3f, 0);
		v.retry_core_img = Img("victory_retry_energy", w.root.transform, 38.2f, -1.6f, "energy_icon");
		v.retry_hod_price_txt = Txt("victory_retry_price", w.root.transform, 38.8f, -1.6f);

		// The pause, record and last-level windows hold their English texts, as the inspector gives them.
		w = Window(windows, "Pause", GUI_Manager.WindowType.Pause);
		GUI_Pause p = w.root.AddComponent<GUI_Pause>();
		p.thisMenegeAction = w.action;
		p.title_level_txt = Txt("pause_title", w.root.transform, 40, 2, "Pause");
		p.continue_btn_img = UiButton("PauseContinue", w.root.transform, 40, 0.5f, p, "Continue", null, "pause_continue_btn_en");
		p.shop_btn_img = UiButton("PauseShop", w.root.transform, 38.5f, -1, p, "Shop", null, "pause_shop_btn_en");
		p.menu_btn_img = UiButton("PauseMenu", w.root.transform, 41.5f, -1, p, "CloseAndReturnMenu", null, "pause_menu_btn_en");

		w = Window(windows, "Settings", GUI_Manager.WindowType.Settings);
		GUI_Settings st = w.root.AddComponent<GUI_Settings>();
		st.thisMenegeAction = w.action;
		st.lang_title_img = Img("settings_lang_title", w.root.transform, 40, 2);
		// LangChange receives 1 for Russian and 2 for English.
		st.lang_ru_img = UiButton("LangRu", w.root.transform, 39, 1, st, "LangChange", 1);
		st.lang_en_img = UiButton("LangEn", w.root.transform, 41, 1, st, "LangChange", 2);
		// The selection markers are children of the language buttons.
		st.lang_ru_green_img = Img("lang_ru_selected", st.lang_ru_img.transform, 39, 1, "lang_selected");
		st.lang_en_green_img = Img("lang_en_selected", st.lang_en_img.transform, 41, 1, "lang_selected");
		st.ads_img = Img("settings_ads", w.root.transform, 40, 0);
		st.sound_on_spr = S("sound_on");
		st.sound_off_spr = S("sound_off");
		st.sound_img = UiButton("Sound", w.root.transform, 40, -1, st, "SoundClick", null, "sound_on");
		UiButton("SettingsClose", w.root.transform, 42, 2.5f, st, "Close", null, "close_btn");

		w = Window(windows, "Reward", GUI_Manager.WindowType.Reward);
		GUI_Reward r = w.root.AddComponent<GUI_Reward>();
		r.thisMenegeAction = w.action;
		r.title_txt = Txt("reward_title", w.root.transform, 40, 1.5f);
		Img("reward_coin", w.root.transform, 39.5f, 0, "coin_big");
		r.reward_count_txt = Txt("reward_count", w.root.transform, 40.5f, 0);
		UiButton("RewardClose", w.root.transform, 42, 2.5f, r, "Close", null, "close_btn");

		w = Window(windows, "RecordScore", GUI_Manager.WindowType.RecordScore);
		GUI_RecordScore rs = w.root.AddComponent<GUI_RecordScore>();
		rs.thisMenegeAction = w.action;
		rs.title_txt = Txt("record_title", w.root.transform, 40, 1.5f, "New record");
		rs.reward_img = Img("record_name", w.root.transform, 39.5f, 0, "record_score_name_en");
		rs.reward_count_txt = Txt("record_count", w.root.transform, 40.5f, 0);
		UiButton("RecordClose", w.root.transform, 42, 2.5f, rs, "Close", null, "close_btn");

		w = Window(windows, "LastLevel", GUI_Manager.WindowType.LastLevel);
		GUI_LastLevel ll = w.root.AddComponent<GUI_LastLevel>();
		ll.thisMenegeAction = w.action;
		ll.title_txt = Txt("last_level_title", w.root.transform, 40, 1, "This is the last level");
		UiButton("LastLevelClose", w.root.transform, 42, 2.5f, ll, "Close", null, "close_btn");

		BuildShop(windows);
	}

	static void BuildShop(GUI_Manager windows)
	{
		(GameObject root, GUIManagerAction action) = Window(windows, "Shop", GUI_Manager.WindowType.Shop);
		GUI_Shop shop = root.AddComponent<GUI_Shop>();
		shop.thisMenegeAction = action;
		Transform t = root.transform;
		UiButton("ShopClose", t, 43, 3.5f, shop, "Close", null, "close_btn");

		// The tab's UiButton is created inline only to be the parent. The field holds the
		// tab_active overlay, not the button.
		shop.tab_coin_active = Img("tab_coin_active", UiButton("TabCoin", t, 38.5f, 3, shop, "TabCoin", null, "tab_coin").transform, 38.5f, 3, "tab_active").gameObject;
		shop.tab_energy_active = Img("tab_energy_active", UiButton("TabEnergy", t, 40, 3, shop, "TabEnergy", null, "tab_energy").transform, 40, 3, "tab_active").gameObject;
		shop.tab_energyfree_active = Img("tab_free_active", UiButton("TabFreeEnergy", t, 41.5f, 3, shop, "TabEnergyFree", null, "tab_free").transform, 41.5f, 3, "tab_active").gameObject;

		shop.panel_coin = UiObj("shop_panel_coin", t, 40, 0);
		shop.coin_title_img = Img("shop_coin_title", shop.panel_coin.transform, 40, 2.2f);
		GUI_Shop_block[] coins = new GUI_Shop_block[5];
		// The blocks stack down 0.9 each: y 1.2, 0.3, -0.6, -1.5 and -2.4. Their arguments
		// "coin_1".."coin_5" match the StoreData ids.
		for (int i = 0; i < 5; i++) coins[i] = ShopBlock("shop_coin_" + (i + 1), shop.panel_coin.transform, 40, 1.2f - 0.9f * i, shop, "CoinBuy", "coin_" + (i + 1));
		(shop.coin_block_1, shop.coin_block_2, shop.coin_block_3, shop.coin_block_4, shop.coin_block_5) = (coins[0], coins[1], coins[2], coins[3], coins[4]);

		// The energy and free panels start inactive and the coin panel active, so the coin tab is
		// what opens first.
		shop.panel_energy = UiObj("shop_panel_energy", t, 40, 0, false);
		shop.energy_title_img = Img("shop_energy_title", shop.panel_energy.transform, 40, 2.2f);
		GUI_Shop_block[] energy = new GUI_Shop_block[5];
		for (int i = 0; i < 5; i++) energy[i] = ShopBlock("shop_energy_" + (i + 1), shop.panel_energy.transform, 40, 1.2f - 0.9f * i, shop, "EnergyBuy", "energy_" + (i + 1));
		(shop.energy_block_1, shop.energy_block_2, shop.energy_block_3, shop.energy_block_4, shop.energy_block_5) = (energy[0], energy[1], energy[2], energy[3], energy[4]);

		// The unlimited offer is a child of the energy panel, so it is shown and hidden with that
		// panel.
		shop.panel_stock = UiObj("shop_panel_unlimited", shop.panel_energy.transform, 40, -3.5f);
		shop.unlimitenergy_title_img = Img("shop_unlimited_title", shop.panel_stock.transform, 39, -3.5f);
		shop.unlimitenergy_price_txt = Txt("shop_unlimited_price", shop.panel_stock.transform, 40.5f, -3.5f);
		UiButton("BuyUnlimited", shop.panel_stock.transform, 41.8f, -3.5f, shop, "StockBuy", null, "buy_btn");

		shop.panel_energyfree = UiObj("shop_panel_free", t, 40, 0, false);
		shop.energyfree_title_img = Img("shop_free_title", shop.panel_energyfree.transform, 40, 2.2f);
		shop.bundleID_zigzag = "com.AlriTix.ZigZagPortal";
		shop.bundleID_flow = "com.AlriTix.FlowDots";
		// The same id goes to the banner and to its get button, as the argument of
		// FreeEnergyOpenUrl and of FreeEnergyPush.
		shop.banner_zigzag = UiButton("BannerZigZag", shop.panel_energyfree.transform, 40, 1, shop, "FreeEnergyOpenUrl", shop.bundleID_zigzag, "banner_zigzag").gameObject;
		shop.energyfree_zigzag_img = Img("banner_zigzag_text", shop.banner_zigzag.transform, 40, 0.6f);
		shop.banner_zigzag_btn = UiButton("BannerZigZagGet", shop.panel_energyfree.transform, 41.8f, 1, shop, "FreeEnergyPush", shop.bundleID_zigzag, "get_energy_btn").gameObject;
		shop.banner_flow = UiButton("BannerFlow", shop.panel_energyfree.transform, 40, -1, shop, "FreeEnergyOpenUrl", shop.bundleID_flow, "banner_flow").gameObject;
		shop.energyfree_flow_img = Img("banner_flow_text", shop.banner_flow.transform, 40, -1.4f);
		shop.banner_flow_btn = UiButton("BannerFlowGet", shop.panel_energyfree.transform, 41.8f, -1, shop, "FreeEnergyPush", shop.bundleID_flow, "get_energy_btn").gameObject;
		// Both get buttons start inactive, after they have been built.
		shop.banner_zigzag_btn.SetActive(false);
		shop.banner_flow_btn.SetActive(false);
	}

	static GUI_Shop_block ShopBlock(string name, Transform parent, float x, float y, GUI_Shop shop, string method, string id)
	{
		// The block is itself a UiButton passing the price id to the shop method. The pack text
		// sits 1 to its left and the price text 1 to its right.
		GUI_Shop_block b = UiButton(name, parent, x, y, shop, method, id, "shop_block").gameObject.AddComponent<GUI_Shop_block>();
		b.pack_count = Txt(name + "_pack", b.transform, x - 1, y);
		b.price_count = Txt(name + "_price", b.transform, x + 1, y);
		b.sale_img = Img(name + "_sale", b.transform, x - 1.8f, y);
		// The stock group sits 0.3 above the block: two digit images 0.2 apart, then a percent
		// image.
		b.stock_obj = UiObj(name + "_stock", b.transform, x, y + 0.3f);
		b.stock_n_1 = Img(name + "_stock_1", b.stock_obj.transform, x, y + 0.3f);
		b.stock_n_2 = Img(name + "_stock_2", b.stock_obj.transform, x + 0.2f, y + 0.3f);
		b.stock_proc = Img(name + "_stock_percent", b.stock_obj.transform, x + 0.4f, y + 0.3f, "percent");
		return b;
	}
}
