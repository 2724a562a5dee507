// The host's part (stand-in for Unity's scene files): scene 0 "intro" and scene 1 "main" with the components and field values the editor would have set.
using System;
using UnityEngine;
using static Art;

/// <summary>
/// Scene builders handed to Player.AddScene; each creates its scene's root objects and sets the
/// component fields the editor would have stored.
/// </summary>
static class Scenes
{
	// scene 0: the release configuration and the splash screens
	public static void Intro()
	{
		GameObject config = Go("ReleaseConfiguration", null);
		ReleaseConfiguration release = Add<ReleaseConfiguration>(config);
		ReleaseConfiguration.ReleaseVersion version = new ReleaseConfiguration.ReleaseVersion();
		version.splash1 = Tex("splash_publisher");
		version.splash2 = Tex("splash_developer");
		version.splash3 = Tex("splash_fischkutter");
		version.logo = Tex("logo_fischkutter");
		version.language = "en";
		version.gameTitle = "Fischkutter";
		version.buildTitle = "Fischkutter";
		release.releaseVersions = new ReleaseConfiguration.ReleaseVersion[] { version };
		// Index 0 selects the only entry of releaseVersions set just above.
		release.activeReleaseID = 0;
		release._Version = "1.0";

		Intro intro = Add<Intro>(Go("Intro", null));
		// The intro lasts one second.
		intro.intro_duration = 1.0f;
	}

	/// <summary>
	/// Cached for the whole run, so every caller, including each boat made by Assets.Boat, shares
	/// one SoundLibrary.
	/// </summary>
	static SoundLibrary sounds;

	// the game's sounds, blank clips of plausible lengths; one library prefab shared by the scenes and the boats
	public static SoundLibrary Sounds()
	{
		// Later calls return the first library instead of building a second one; the boats built
		// in Assets.Prefabs make the first call, before any scene runs.
		if (sounds != null) return sounds;
		GameObject go = new GameObject("SoundLibrary");
		sounds = Add<SoundLibrary>(go);
		sounds.WindSound = SoundObject("snd_wind");
		sounds.RainSound = SoundObject("snd_rain");
		sounds.OceanSound = new GameObject[] { SoundObject("snd_ocean1"), SoundObject("snd_ocean2") };
		sounds.BoatOceanSound = new GameObject[] { SoundObject("snd_boatocean1"), SoundObject("snd_boatocean2") };
		// Five horn clips; the last three are longer than the first two.
		sounds.Horn = new AudioClip[] { Clip("snd_horn1", 2f), Clip("snd_horn2", 2f), Clip("snd_horn3", 2.5f), Clip("snd_horn4", 3f), Clip("snd_horn5", 3f) };
		sounds.Crash = new AudioClip[] { Clip("snd_crash_light", 1f), Clip("snd_crash_heavy", 1.5f) };
		sounds.HangarDoors = new AudioClip[] { Clip("snd_hangardoors", 2f) };
		sounds.Switches = new AudioClip[] { Clip("snd_switch", 0.2f) };
		// Two clips for the arm switching state, one named for the automatic mode and one for the
		// manual mode.
		sounds.PivotarmStateChange = new AudioClip[] { Clip("snd_arm_auto", 0.5f), Clip("snd_arm_manual", 0.5f) };
		sounds.PivotarmRotate = SoundObject("snd_arm_rotate");
		sounds.PivotarmRope = SoundObject("snd_arm_rope");
		sounds.MouseClick = Clip("snd_click", 0.1f);
		sounds.MouseHover = Clip("snd_hover", 0.1f);
		sounds.Error = Clip("snd_error", 0.5f);
		sounds.WindowHide = Clip("snd_window_hide", 0.3f);
		sounds.WindowShow = Clip("snd_window_show", 0.3f);
		sounds.MissionSuccess = Clip("snd_mission_success", 3f);
		sounds.MissionFailed = Clip("snd_mission_failed", 3f);
		sounds.Message = Clip("snd_message", 0.3f);
		sounds.FeedbackOkay = Clip("snd_okay", 0.3f);
		sounds.FeedbackNotOkay = Clip("snd_notokay", 0.3f);
		Player.Prefab(go);
		return sounds;
	}

	// scene 1: the state control, the managers, the GUI with its bricks and the menu background
	public static void Menu()
	{
		// StateControl and the AssetStore live on the same root object.
		GameObject state = Go("StateControl", null);
		StateControl control = Add<StateControl>(state);
		control._Engine_StartMode = EngineStartMode.Normal;
		// The same cached library the GUI and the boats receive.
		control.sounds = Sounds();
		control.assets = Add<AssetStore>(state);
		// Copies the arrays made by Assets.Prefabs, which Program.Main runs before any scene is
		// built.
		Assets.Fill(control.assets);

		// Each manager gets its own root object.
		Add<SettingsManager>(Go("SettingsManager", null));
		Add<PlayerProfiles>(Go("PlayerProfiles", null));
		Add<InputInterface>(Go("InputInterface", null));
		Add<Localization>(Go("Localization", null));
		Add<DebugManager>(Go("DebugManager", null));
		Add<Cheats>(Go("Cheats", null));

		// The GUI is built before the background, so its objects are created first.
		Interface();
		Background();
	}

	static void Interface()
	{
		GameObject gui = Go("GUIInterface", null);
		GUIInterface iface = Add<GUIInterface>(gui);
		Add<AudioSource>(gui);
		iface.sounds = Sounds();
		// The skin is made by type name, and only the error and ControlButtonSelected styles get
		// colors here.
		GUISkin skin = (GUISkin)ScriptableObject.CreateInstance("GUISkin");
		skin.name = "fischkutter_skin";
		skin.GetStyle("error").normal.textColor = Color.red;
		skin.GetStyle("ControlButtonSelected").normal.textColor = Color.green;

		// One styles component is shared by the admin bricks below; its texture arrays are
		// assigned to them as the same array objects.
		GUIAdminStyles styles = Add<GUIAdminStyles>(gui);
		styles.damageMin = Color.green;
		styles.damageMax = Color.red;
		styles.CompanyCaptionRed = Style(Color.red);
		styles.CompanyContentRed = Style(Color.red);
		// Texs numbers from 1, so this gives tex_boat1 to tex_boat5, with 18 fish, 8 crew and 12
		// map textures below.
		styles.texBoats = Texs("tex_boat", 5);
		styles.texFish = Texs("tex_fish", 18);
		styles.texCrew = Texs("tex_crew", 8);
		styles.texMaps = Texs("tex_map", 12);

		// Only the fader and the messages brick pass true for startup; every brick passes false
		// for fade.
		Brick<GUIFader>(gui, skin, "fader", 10, true, false).texture = Tex("fader_black");
		// The loading and message bricks draw a background texture, switched on through useBG.
		GUILoading loading = Brick<GUILoading>(gui, skin, "loading", 8, false, false);
		loading.texture = Tex("loading_background");
		loading.useBG = true;
		Brick<MenuMain>(gui, skin, "menu_main", 0, false, false);
		Brick<MenuMainExit>(gui, skin, "menu_main_exit", 0, false, false);
		Brick<MenuMainProfiles>(gui, skin, "menu_main_profiles", 0, false, false);
		Brick<MenuProfileInput>(gui, skin, "profile_input", 0, false, false);
		Brick<MenuProfileSelected>(gui, skin, "profile_selected", 0, false, false);
		Brick<MenuProfileDelete>(gui, skin, "profile_delete", 0, false, false);
		Brick<MenuSettings>(gui, skin, "menu_settings", 0, false, false);
		Brick<MenuSettingsControls>(gui, skin, "menu_controls", 0, false, false);
		// Layers used here: 10 for the fader, 8 for loading, 3 for most of the HUD, 2 for
		// admin_main and hud_mapall, 1 for the admin pages, 0 for the menus, and -5, -10 and -20
		// for the message box, the messages and the debug console.
		Brick<Admin>(gui, skin, "admin_main", 2, false, false);
		Brick<AdminStats>(gui, skin, "admin_stats", 1, false, false).styles = styles;
		Brick<AdminMissions>(gui, skin, "admin_missions", 1, false, false).styles = styles;
		AdminBoats boats = Brick<AdminBoats>(gui, skin, "admin_boats", 1, false, false);
		boats.styles = styles;
		// Assigns the same array object as styles.texBoats, so the two share contents; texCrew and
		// texFish below work the same way.
		boats.texBoats = styles.texBoats;
		AdminCrew crew = Brick<AdminCrew>(gui, skin, "admin_crew", 1, false, false);
		crew.styles = styles;
		crew.texCrew = styles.texCrew;
		AdminMarket market = Brick<AdminMarket>(gui, skin, "admin_market", 1, false, false);
		market.styles = styles;
		market.texFish = styles.texFish;
		Brick<AdminExit>(gui, skin, "admin_exit", 1, false, false);
		AdminMessage message = Brick<AdminMessage>(gui, skin, "admin_message", -5, false, false);
		message.texture = Tex("message_background");
		message.useBG = true;

		Brick<HUDMain>(gui, skin, "hud_main", 3, false, false).texDamage = Tex("hud_damage");
		HUDEquipment equipment = Brick<HUDEquipment>(gui, skin, "hud_equipment", 3, false, false);
		equipment.texAmount1 = Tex("hud_amount_nets");
		equipment.texAmount2 = Tex("hud_amount_mission");
		equipment.texTrapSmall = Tex("hud_trap_small");
		equipment.texTrapLarge = Tex("hud_trap_large");
		HUDStatus status = Brick<HUDStatus>(gui, skin, "hud_status", 3, false, false);
		status.texPivotarmIn = new Texture2D[] { Tex("hud_arm_left_in"), Tex("hud_arm_right_in") };
		status.texPivotarmOut = new Texture2D[] { Tex("hud_arm_left_out"), Tex("hud_arm_right_out") };
		status.texLifterIn = new Texture2D[] { Tex("hud_lifter_left_in"), Tex("hud_lifter_right_in") };
		status.texLifterOut = new Texture2D[] { Tex("hud_lifter_left_out"), Tex("hud_lifter_right_out") };
		status.texHoopnetSmall = Tex("hud_hoopnet_small");
		status.texHoopnetMedium = Tex("hud_hoopnet_medium");
		status.texHoopnetLarge = Tex("hud_hoopnet_large");
		status.texSurfaceLine = Tex("hud_surfaceline");
		status.texGroundLine = Tex("hud_groundline");
		// Each map brick gets its own 256 by 256 render texture, named for the map camera.
		Brick<HUDMap>(gui, skin, "hud_map", 3, false, false).texMap = MapTexture("hud_map_camera");
		Brick<HUDMapAll>(gui, skin, "hud_mapall", 2, false, false).texMap = MapTexture("hud_mapall_camera");
		Brick<HUDMission>(gui, skin, "hud_mission", 1, false, false);
		Brick<MenuIngameMain>(gui, skin, "ingame_main", 0, false, false);
		Brick<MenuIngameExitMission>(gui, skin, "ingame_exitmission", 0, false, false);
		Brick<MenuIngameExitGame>(gui, skin, "ingame_exitgame", 0, false, false);
		Brick<MenuIngameEnd>(gui, skin, "ingame_end", 0, false, false);
		Brick<GUIMessages>(gui, skin, "messages", -10, true, false);
		Brick<DebugConsole>(gui, skin, "debugconsole", -20, false, false);
	}

	static RenderTexture MapTexture(string name)
	{
		RenderTexture t = new RenderTexture(256, 256, 16);
		t.name = name;
		return t;
	}

	/// <summary>
	/// Makes the brick on a child object named after it under the GUI root; each brick begins with
	/// a source alpha of 0 and a target alpha of 1, whatever the fade flag says.
	/// </summary>
	static T Brick<T>(GameObject gui, GUISkin skin, string name, int layer, bool startup, bool fade) where T : GUIBrick
	{
		T brick = Add<T>(Go(name, gui));
		brick.main_skin = skin;
		brick.layer = layer;
		brick.startup = startup;
		brick.fade = fade;
		brick.source_alpha = 0f;
		brick.target_alpha = 1f;
		return brick;
	}

	// the menu background: a harbour seen by the cutscene camera, with its sky
	static void Background()
	{
		// The one camera sits at (0, 4, -20); it goes to the environment as its sky camera and to
		// the cutscene.
		GameObject camGo = Go("Main Camera", null, new Vector3(0, 4, -20));
		Camera cam = Add<Camera>(camGo);
		Add<AudioSource>(camGo);
		Add<GlowThresholdEffect>(camGo);

		GameObject ocean = Go("Ocean", null);
		Add<OceanGraphics>(Go("OceanSurface", ocean));
		GameObject harbour = Go("LevelObjects", null);
		// The harbour lamp combines a light with a 25 unit range, a lens flare and a LevelLight.
		GameObject lamp = Go("HarbourLamp", harbour, new Vector3(12, 6, 30));
		Light lampLight = Add<Light>(lamp);
		lampLight.range = 25f;
		Add<LensFlare>(lamp);
		Add<LevelLight>(lamp);

		// True marks this environment as the cutscene one.
		Environment env = Sky(cam, true);

		GameObject cutGo = Go("Cutscene", null);
		Cutscene cut = Add<Cutscene>(cutGo);
		cut.cam = cam;
		cut.Environment = env;
		cut.Ocean = ocean;
		cut.LevelObjects = harbour;
		// The terrain is a bare object under the harbour root.
		cut.Terrain = new GameObject[] { Go("Terrain", harbour) };
		cut.music = Add<AudioSource>(cutGo);
		// The menu music is a 180 second clip on the cutscene object's own audio source.
		cut.music.clip = Clip("music_menu", 180f);
	}

	// an environment with its skies, sun and sky objects (used by the menu and the levels)
	public static Environment Sky(Camera cam, bool cutscene)
	{
		GameObject envGo = Go("Environment", null);
		GameObject orbit = Go("SunOrbit", envGo);
		GameObject sunVertex = Go("SunVertex", orbit);
		// Both sun objects get a light and hang under the orbit object.
		Add<Light>(sunVertex);
		GameObject sunPixel = Go("SunPixel", orbit);
		Add<Light>(sunPixel);
		Environment env = Add<Environment>(envGo);
		env.isCutscene = cutscene;
		env.goSunOrbit = orbit;
		env.goSunVertex = sunVertex;
		env.goSunPixel = sunPixel;
		// Four domes stacked at heights 400, 390, 380 and 370, each with an empty renderer and
		// mesh filter from SkyDome.
		env.goSkyMain = SkyDome("SkyMain", envGo, 400f);
		env.goSkyFade = SkyDome("SkyFade", envGo, 390f);
		env.goSkyWeather = SkyDome("SkyWeather", envGo, 380f);
		env.goSkyScene = SkyDome("SkyScene", envGo, 370f);
		env.camSky = cam;
		env.sky_ambient_day = new Color(0.6f, 0.6f, 0.6f);
		env.sky_ambient_night = new Color(0.1f, 0.1f, 0.2f);
		// Six skies, two each of day, night and dawn; only the two cloud skies may rain, and fog
		// runs from 2 to 8.
		env.Skies = new AssetSkies[] {
			Sky(SkyType.day, "sky_day_clear", new Color(0.7f, 0.8f, 0.9f), 2f, false),
			Sky(SkyType.night, "sky_night_clear", new Color(0.05f, 0.05f, 0.15f), 4f, false),
			Sky(SkyType.dawn, "sky_dawn", new Color(0.9f, 0.6f, 0.4f), 6f, false),
			Sky(SkyType.day, "sky_day_clouds", new Color(0.6f, 0.65f, 0.7f), 8f, true),
			Sky(SkyType.night, "sky_night_clouds", new Color(0.05f, 0.05f, 0.1f), 8f, true),
			Sky(SkyType.dawn, "sky_dusk", new Color(0.8f, 0.5f, 0.5f), 6f, false)
		};
		return env;
	}

	static GameObject SkyDome(string name, GameObject parent, float height)
	{
		GameObject go = Go(name, parent, new Vector3(0, height, 0));
		Add<MeshRenderer>(go);
		Add<MeshFilter>(go);
		return go;
	}

	static AssetSkies Sky(SkyType type, string texture, Color haze, float fog, bool rain)
	{
		// A plain object, not a component, holding one sky's texture, haze color, fog value and
		// rain flag.
		AssetSkies s = new AssetSkies();
		s.type = type;
		s.tex = Tex(texture);
		s.haze = haze;
		s.fog = fog;
		s.can_rain = rain;
		return s;
	}
}
