/*
 * Builds the three playable scenes in code. Install gives Engine the scene list and Build as its
 * loader; Load installs them before calling SceneManager.LoadScene. Build clears the record of
 * made objects and runs the builder matching the name, and any other name builds nothing. Every
 * object is created through Obj, which records it in made, so Find can still reach objects that
 * start inactive. Each builder then assigns the scripts' fields directly to the objects it just
 * made. These fields are the references the scripts read when they start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The three scenes of the build, made in code as the editor would have saved them: objects,
    /// components and the fields the scripts read. Art is blank.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// These names double as the command-line choices in Program and as the names Build tests,
        /// so the two must stay identical.
        /// </summary>
        public static readonly string[] BuildOrder = { "Briefing", "Garage", "Game_Play" };
        /// <summary>
        /// Holds every object Obj created for the current scene, in creation order; Build empties
        /// it before each scene.
        /// </summary>
        static readonly List<GameObject> made = new List<GameObject>();

        /// <summary>
        /// Assigns the same two values each time, so calling it again on every Load changes
        /// nothing.
        /// </summary>
        public static void Install()
        {
            Engine.Scenes = BuildOrder;
            Engine.SceneLoader = Build;
        }

        /// <summary>Loads a scene as a script would; its Awake and Start run in the next Step.</summary>
        public static void Load(string name)
        {
            // Install runs first so Engine has the scene list and loader before LoadScene asks for
            // them.
            Install();
            SceneManager.LoadScene(name);
            Engine.Step();
        }

        /// <summary>An object of the current scene by name, inactive ones included.</summary>
        public static GameObject Find(string name)
        {
            // Active objects are found directly. Otherwise the first recorded object with that
            // name wins, so among duplicate inactive names the earliest created is returned.
            var go = GameObject.Find(name);
            if (go) return go;
            // Unity's bool conversion is false for destroyed objects, so destroyed entries are
            // skipped rather than returned.
            foreach (var m in made) if (m && m.name == name) return m;
            return null;
        }

        static void Build(string name)
        {
            // Without clearing, Find could return an object recorded for the previous scene.
            made.Clear();
            if (name == "Briefing") Briefing();
            else if (name == "Garage") Garage();
            else if (name == "Game_Play") GamePlay();
        }

        /// <summary>
        /// Passing false to SetParent keeps the new object's local values, so a child starts at its
        /// parent's origin.
        /// </summary>
        static GameObject Obj(string name, Transform parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            made.Add(go);
            return go;
        }

        /// <summary>
        /// The position is set as a local value before the active flag, and an object made inactive
        /// here is still recorded in made.
        /// </summary>
        static GameObject Obj(string name, Transform parent, Vector3 localPos, bool active = true)
        {
            var go = Obj(name, parent);
            go.transform.localPosition = localPos;
            go.SetActive(active);
            return go;
        }

        static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

        static Text Txt(string name, Transform parent, string text = "")
        {
            var t = Add<Text>(Obj(name, parent));
            t.text = text;
            return t;
        }

        /// <summary>
        /// Objects built with active false still get their Image component; they are only
        /// deactivated after it is added.
        /// </summary>
        static Image Img(string name, Transform parent, bool active = true)
        {
            var i = Add<Image>(Obj(name, parent));
            i.gameObject.SetActive(active);
            return i;
        }

        /// <summary>
        /// The text starts empty, so ShowScene prints such a field as [].
        /// </summary>
        static InputField Field(string name, Transform parent)
        {
            var f = Add<InputField>(Obj(name, parent));
            f.text = "";
            return f;
        }

        /// <summary>
        /// Returns the same object, so creation and deactivation fit in one expression.
        /// </summary>
        static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

        static BoxCollider Box(GameObject go, Vector3 size)
        {
            var b = Add<BoxCollider>(go);
            b.size = size;
            return b;
        }

        /// <summary>
        /// The clip carries only a name, which matches the blank art of these scenes.
        /// </summary>
        static AudioClip Clip(string name) { return new AudioClip { name = name }; }

        /// <summary>
        /// Only a camera built with main set gets the "MainCamera" tag, which is the tag
        /// Camera.main looks for. GenericIks reads Camera.main, so each scene's main camera needs
        /// it.
        /// </summary>
        static Camera Cam(string name, Transform parent, Vector3 localPos, bool main)
        {
            var go = Obj(name, parent, localPos);
            if (main) go.tag = "MainCamera";
            return Add<Camera>(go);
        }

        // Briefing: the camera glides between three spots while the mission is typed out.
        static void Briefing()
        {
            // The camera starts exactly on camRef1's coordinates, (0, 2, -6).
            var cam = Cam("Main Camera", null, new Vector3(0, 2, -6), true);
            Add<SmoothFollow>(cam.gameObject);
            var ref1 = Obj("camRef1", null, new Vector3(0, 2, -6));
            var ref2 = Obj("camRef2", null, new Vector3(4, 2, -4));
            var ref3 = Obj("camRef3", null, new Vector3(-4, 3, -5));

            var canvas = Obj("Canvas").transform;
            // The mission panel, with its text and OK button, starts hidden.
            var mission = Inactive(Obj("MissionPanel", canvas));
            var text = Txt("MissionText", mission.transform);
            Img("OKButton", mission.transform);
            // The fade panel starts inactive and fully transparent black.
            var fade = Img("FadePanel", canvas, false);
            fade.color = new Color(0, 0, 0, 0);
            var loading = Inactive(Obj("LoadingPanel", canvas));
            Txt("LoadingText", loading.transform, "Loading...");

            var go = Obj("AnimSceneController");
            Add<AudioSource>(go);
            var asc = Add<AnimSceneController>(go);
            // The day color is a bright warm grey and the night color is a dark blue, both fully
            // opaque.
            asc.ambientColors = new AnimSceneController.AmbientColors
            {
                colorDay = new AnimSceneController.AmbientColors.ColorDay { r1 = 0.8f, g1 = 0.8f, b1 = 0.75f, a1 = 1 },
                colorNight = new AnimSceneController.AmbientColors.ColorNight { r2 = 0.2f, g2 = 0.2f, b2 = 0.35f, a2 = 1 }
            };
            // These assignments take the place of inspector references; the controller gets no
            // other links to these objects.
            asc.mainCamera = cam.gameObject;
            asc.camRef1 = ref1.transform; asc.camRef2 = ref2.transform; asc.camRef3 = ref3.transform;
            asc.missionPanel = mission; asc.fadePanel = fade.gameObject; asc.loadingPanel = loading;
            asc.missionText = text;
            asc.clip = Clip("typing"); asc.btnPress = Clip("btnPress");
        }

        // Garage: three cars on a turntable, the bars and the paint swatches.
        static void Garage()
        {
            var cam = Cam("Main Camera", null, new Vector3(-0.82f, 0, -4.22f), true);
            // "CAR_" is the one parent of all three cars and is handed to Garage_setting.
            var cars = Obj("CAR_");
            Color[][] palettes =
            {
                new[] { Color.red, Color.blue, Color.green },
                new[] { Color.white, Color.black, Color.yellow },
                new[] { Color.cyan, Color.magenta, Color.grey }
            };
            // Builds car0 to car2. Each has a "_body" tagged "_body" and four wheels tagged
            // "_wheel", and both the body and each wheel carry a custom_options_prefs set for the
            // selection scene.
            for (int c = 0; c < 3; c++)
            {
                var car = Obj("car" + c, cars.transform);
                var body = Obj("_body", car.transform);
                body.tag = "_body";
                var rend = Add<MeshRenderer>(body);
                // Each car gets its own material named paint0, paint1 or paint2, so one car's
                // paint never changes another's. ShowObject on "_body" prints this material's
                // color.
                rend.sharedMaterials = new[] { new Material(Shader.Find("Standard")) { name = "paint" + c } };
                var paint = Add<custom_options_prefs>(body);
                paint.select_type = custom_options_prefs.type.paintJob;
                paint.selection_scene = true;
                // Each car's body is given its own palette row of three colors; for example, car1
                // gets white, black and yellow.
                paint.p_color = palettes[c];
                for (int w = 0; w < 4; w++)
                {
                    // Even w puts a wheel at x -0.8 and odd w at x 0.8, while w below 2 puts it at
                    // z 1.3. For example, w 3 gives (0.8, 0.3, -1.3).
                    var wheel = Obj("_wheel" + w, car.transform, new Vector3(w % 2 == 0 ? -0.8f : 0.8f, 0.3f, w < 2 ? 1.3f : -1.3f));
                    wheel.tag = "_wheel";
                    var rims = Add<custom_options_prefs>(wheel);
                    rims.select_type = custom_options_prefs.type.wheel;
                    rims.selection_scene = true;
                    // Five rims per wheel are created, and only rim0 starts active.
                    for (int r = 0; r < 5; r++) Obj("rim" + r, wheel.transform, Vector3.zero, r == 0);
                }
            }

            var canvas = Obj("Canvas").transform;
            // setting1 holds the three stat bars, engine_, speed_ and steering_, which are also
            // handed to Garage_setting.
            var set1 = Obj("setting1", canvas);
            var engine = Img("engine_", set1.transform);
            var speed = Img("speed_", set1.transform);
            var steering = Img("steering_", set1.transform);
            var left = Img("leftB", canvas).gameObject;
            var right = Img("rightB", canvas).gameObject;
            var next = Img("next_button", canvas).gameObject;
            // The video button starts hidden.
            var video = Img("video_button", canvas, false).gameObject;
            Img("back_button", canvas);
            // setting2 starts inactive and holds the three swatches paint0 to paint2, passed on as
            // paintIm.
            var set2 = Inactive(Obj("setting2", canvas));
            var swatches = new Image[3];
            for (int i = 0; i < 3; i++) swatches[i] = Img("paint" + i, set2.transform);
            // mainCanvas, holding the level title, starts inactive.
            var main = Inactive(Obj("mainCanvas", canvas));
            Txt("LevelsTitle", main.transform, "Select Level");

            Add<LevelSelection>(Obj("LevelSelection"));
            // adsController's Awake registers itself with the ad client as the rewarded video
            // listener.
            Add<adsController>(Obj("adsController"));

            var g = Add<Garage_setting>(Obj("Garage"));
            g.CAR_ = cars;
            // Three entries, as many as cars built above, with every value between 0.4 and 0.9.
            g.speedSetting = new[]
            {
                new Garage_setting.accel { speed = 0.5f, engine = 0.4f, steering = 0.6f },
                new Garage_setting.accel { speed = 0.7f, engine = 0.6f, steering = 0.5f },
                new Garage_setting.accel { speed = 0.9f, engine = 0.8f, steering = 0.7f }
            };
            g.engine_ = engine; g.speed_ = speed; g.steering_ = steering;
            g.paintIm = swatches;
            g.video_button = video; g.next_button = next;
            g.cam = cam.gameObject; g.mainCanvas = main; g.setting2 = set2;
            // pkg_1 groups the setting1 panel with the left and right arrow objects.
            g.setting1 = new Garage_setting.pkg_1 { setting1 = set1, leftB = left, rightB = right };
        }

        // Game_Play: the hero on foot, ten levels, the HUD, the panels and the ATM.
        static void GamePlay()
        {
            // finalRoom and pkgCam3 look this object up by the name "GameController", so the name
            // must not change.
            var gc = Obj("GameController");
            gc.tag = "GameController";
            var gpc = Add<GamePlayController>(gc);

            // HUD and panels
            var canvas = Obj("Canvas").transform;
            // The order foot, car, ATM matches how GamePlayUIController picks the panel for
            // playerMode 1, 2 and 3.
            var ui = Add<GamePlayUIController>(Obj("GamePlayUIController"));
            // All three control panels start inactive, so none shows until ShowControls runs.
            var foot = Inactive(Obj("FootControls", canvas));
            var shoot = Img("shoot_Button", foot.transform).gameObject;
            var erd = Img("erd", foot.transform);
            var car = Inactive(Obj("CarControls", canvas));
            Img("b_car", car.transform);
            var atmControls = Inactive(Obj("AtmControls", canvas));
            Img("b_exit", atmControls.transform);
            ui.controls = new[] { foot, car, atmControls };
            // The cross hair starts hidden.
            var crossHair = Img("cross_Hair", canvas, false).gameObject;
            var healthBar = Img("HEALTH_BAR", canvas);
            // The object name and the field name use the script's own spelling.
            gpc.remainiingEnemies = Txt("remainiingEnemies", canvas);

            // allPanels is the common parent of all panels and is handed to gpc whole.
            var panels = Obj("allPanels", canvas).transform;
            Inactive(Obj("PausePanel", panels));
            var fail = Inactive(Obj("FailPanel", panels));
            gpc.failText = Txt("failText", fail.transform);
            var win = Inactive(Obj("WinPanel", panels));
            gpc.pointsText = Txt("pointsText", win.transform);
            gpc.timeText = Txt("timeText", win.transform);
            gpc.starsEarned = Img("starsEarned", win.transform);
            Inactive(Obj("LoadingPanel", panels));
            var end = Inactive(Obj("CheckpointEndPanel", panels));
            // The end panel's points text starts as "Points Earned: 200".
            gpc.E_textPoints = Txt("E_textPoints", end.transform, "Points Earned: 200");
            gpc.E_textEnd = Txt("E_textEnd", end.transform);
            gpc.E_nextButton = Img("E_nextButton", end.transform).gameObject;
            var crash = Inactive(Obj("CrashPanel", panels));
            Txt("crashText", crash.transform, "You crashed!");
            // The Evade panel is active but scaled to (0, 0, 1), so it has no size on screen until
            // its scale changes.
            var evade = Obj("Evade", panels);
            evade.transform.localScale = new Vector3(0, 0, 1);
            Txt("EvadeText", evade.transform, "Evade the chasers!");
            gpc.allPanels = panels.gameObject;
            gpc.gpuiScript = ui;

            // Levels: level N's start, its pick spot and the object to pick up there.
            var levels = Obj("levelObjects").transform;
            var spots = Obj("positions").transform;
            gpc.positions = new GameObject[10];
            // Level n starts at x (n-1)*20; for example, level 3 starts at (40, 0, 0). Its pick
            // spot is 4 to the right and 4 ahead, and its crate is 6 ahead and 0.5 up.
            for (int n = 1; n <= 10; n++)
            {
                var start = new Vector3((n - 1) * 20, 0, 0);
                // positions[n-1] is level n's start object.
                gpc.positions[n - 1] = Obj("position" + n, spots, start);
                var level = Obj("level" + n, levels);
                // Level 2's second step and level 3's safe zone are created inactive at their own
                // offsets.
                if (n == 2) Obj("level2_step2", level.transform, start + new Vector3(-4, 0, 12), false);
                if (n == 3) Obj("level3_safeZone", level.transform, start + new Vector3(-4, 0, 30), false);
                Obj("pick" + n, level.transform, start + new Vector3(4, 0, 4));
                // pickObj1 and pickObj4 shrink their parent, so each sits in a crate of its own.
                var crate = Obj("crate" + n, level.transform, start + new Vector3(4, 0.5f, 6));
                var pickObj = Obj("pickObj" + n, crate.transform, Vector3.zero);
                Add<MapMarker>(pickObj);
                // Each pick object sits at its crate's origin, with a map marker and a 0.6 cube
                // collider.
                Box(pickObj, new Vector3(0.6f, 0.6f, 0.6f));
                // Only level 5 gets a final room, 40 ahead of its start. Its two enemies and its
                // machine start inactive; finalRoom's Start1 activates the enemies, and the
                // machine appears after two checkEnemy calls.
                if (n == 5)
                {
                    var room = Add<finalRoom>(Obj("final_room_1", level.transform, start + new Vector3(0, 0, 40)));
                    room.enemies = new[] { Obj("finalEnemy1", room.transform, Vector3.zero, false), Obj("finalEnemy2", room.transform, Vector3.zero, false) };
                    room.machine = Obj("machine", room.transform, Vector3.zero, false);
                }
            }
            gpc.levelObjects = levels.gameObject;
            // The jigsaw starts with an empty array of boxes.
            gpc.CURRENT_GAME = new GamePlayController.jigsaw { boxes = new Transform[0] };
            // The key and LEVEL1_After start inactive at the origin.
            gpc.key = Obj("key", null, Vector3.zero, false);
            gpc.LEVEL1_After = Obj("LEVEL1_After", null, Vector3.zero, false);

            // Hero: "Hero" holds the player, whose health reads its parent.
            var heroRoot = Obj("Hero");
            var hero = Obj("Player", heroRoot.transform);
            hero.tag = "Player";
            var cc = Add<CharacterController>(hero);
            // A center of 1 with height 2 makes the capsule span from the Player's feet at y 0 to
            // y 2.
            cc.center = new Vector3(0, 1, 0);
            cc.radius = 0.5f; cc.height = 2f;
            var model = Obj("model", hero.transform);
            // The Animator sits on the model child; GenericIks on Player finds it in Awake through
            // GetComponentInChildren.
            var anim = Add<Animator>(model);
            anim.AddState("idle");
            anim.AddState("walk");
            anim.AddState("run");
            anim.AddState("attack3");
            anim.AddState("getDamage1", 1f);
            anim.AddState("pickup", 1f, "pickup2");
            anim.AddState("pickup2", 1f);
            Add<geneIkchild>(model);
            // The gun in hand starts hidden while the gun on the back shows.
            var gunInHand = Obj("gunInHand", hero.transform, new Vector3(0.3f, 1.2f, 0.4f), false);
            var gunInBack = Obj("gunInBack", hero.transform, new Vector3(0, 1.4f, -0.3f));
            // The same point is assigned both as GENERATION_POINT and as GunIk.
            var genPoint = Obj("GENERATION_POINT", hero.transform, new Vector3(0.3f, 1.3f, 0.8f));
            var trail = Obj("TRAIL", null, Vector3.zero, false);
            // heroStates copies this object to its static enemySoundManager in Awake, and the
            // Player to its static player.
            var enemySounds = Obj("enemySoundManager");
            Add<AudioSource>(enemySounds);
            var chaserGroups = Obj("chasers").transform;
            var chasers = new GameObject[10];
            // Ten inactive groups, chasers1 to chasers10. chaseManager activates the entry at
            // index level minus one, so levels 1 to 10 are covered.
            for (int n = 1; n <= 10; n++) chasers[n - 1] = Obj("chasers" + n, chaserGroups, Vector3.zero, false);

            var pc = Add<player_controller>(hero);
            pc.shoot_Button = shoot;
            pc.laserGun = new player_controller.laserC { gunInHand = gunInHand, gunInBack = gunInBack };
            pc.TRAIL = trail;
            pc.GENERATION_POINT = genPoint.transform;
            pc.GunIk = genPoint.transform;
            pc.cross_Hair = crossHair;
            pc.erd = erd;
            pc.mainScript = gpc;
            Add<ObjectsList>(hero);
            Add<heroStates>(hero).soundManager = enemySounds;
            Add<chaseManager>(hero).chasers = chasers;
            Add<GenericIks>(hero);
            var health = Add<health_script>(hero);
            // The health script is set up for the protagonist and fills the HEALTH_BAR image.
            health.Protagonist = true;
            health.HEALTH_BAR = healthBar;
            health.decrease_rate = 1f;
            health.playerDest = Engine.Prefab(new GameObject("playerDest"));
            gpc.PLAYER = hero;

            // Main camera: the orbit camera puts it behind and above the hero, looking ahead.
            var cam = Cam("Main Camera", null, new Vector3(0, 2.2f, -3), true);
            gpc.mainCamAudio = Add<AudioSource>(cam.gameObject);
            Add<ThirdPersonOrbitCamBasic>(cam.gameObject).player = hero.transform;
            gpc.MAIN_CAMERA = cam.gameObject;
            gpc.failSound = Clip("fail");
            gpc.winSound = Clip("win");
            // The car camera starts inactive, and gpc gets it as E_mainCamera.
            var carCam = Obj("CarCamera", null, new Vector3(0, 2, -6), false);
            Add<VehicleCamera>(carCam);
            gpc.E_mainCamera = carCam;
            Add<MapCanvasController>(Obj("MapCanvas")).playerTransform = hero.transform;

            // SOUNDS groups the shoot and shrink audio sources.
            var sounds = Obj("SOUNDS").transform;
            Add<AudioSource>(Obj("shootSound", sounds));
            Add<AudioSource>(Obj("shrinkSound", sounds));

            // Something to shrink: a crate straight ahead of level 1's start, on the camera's line.
            Box(Obj("ShrinkTarget", null, new Vector3(0, 2.2f, 8)), new Vector3(1.5f, 1.5f, 1.5f));

            var pkg3 = Add<pkgCam3>(Obj("CMPKG3"));
            // The camera starts inactive under CMPKG3; pkgCam3.init activates it and then calls
            // surrenderW on the GameController.
            pkg3.cam = Obj("pkg3_cam", pkg3.transform, new Vector3(0, 5, -10), false);
            var portal = Add<proceed4>(Obj("PORTAL"));
            // The portal starts inactive at (60, 0, 20); proceed4.init is what activates it.
            portal.portal = Obj("portal", portal.transform, new Vector3(60, 0, 20), false);

            Atm(ui);
        }

        // The ATM, away from the levels: its keypad camera looks along +z at the cash slot.
        static void Atm(GamePlayUIController ui)
        {
            // The ATM stands at (-40, 0, -40), apart from the level starts at x 0 to 180 along z
            // 0.
            var atmGo = Obj("ATM", null, new Vector3(-40, 0, -40));
            var atm = Add<ATM_CONTROLLER>(atmGo);
            var t = atmGo.transform;
            atm.startBool = false;
            atm.ui_script = ui;

            // canvas_atm holds the idle, PIN, menu and loading panels, the wrong-PIN text and the
            // four inner panels.
            var canvasGo = Obj("canvas_atm", t);
            var c = canvasGo.transform;
            var idle = Obj("atm_idle", c);
            Txt("atm_welcome", idle.transform, "Insert your card");
            var pin = Obj("atm_pin", c);
            Txt("atm_pin_label", pin.transform, "Enter PIN");
            var pinField = Field("pinField", pin.transform);
            var menu = Obj("atm_menu", c);
            Txt("atm_menu_text", menu.transform, "Withdraw | Balance | Transfer | Deposit | Exit");
            var loading = Obj("atm_loading", c);
            Txt("atm_loading_text", loading.transform, "Please wait...");
            // The wrong-PIN text sits directly on the canvas, not inside the PIN panel.
            var wrong = Txt("wrongPinText", c, "wrong pin!");

            var withdraw = Obj("withdraw", c);
            // The withdraw amount field is nested one level deeper, under withdraw_input.
            Field("withdraw_amount", Obj("withdraw_input", withdraw.transform).transform);
            Txt("withdraw_info", withdraw.transform, "Enter amount (min 500)");
            var balance = Obj("balance", c);
            Field("balance_amount", balance.transform);
            var transfer = Obj("transfer", c);
            Field("transfer_account", Obj("transfer_step1", transfer.transform).transform);
            Field("transfer_amount", Obj("transfer_step2", transfer.transform).transform);
            Txt("transfer_done", transfer.transform, "Transfer complete");
            var deposit = Obj("deposit", c);
            Field("deposit_amount", Obj("deposit_input", deposit.transform).transform);
            Txt("deposit_done", deposit.transform, "Deposit complete");

            var screen = Add<canvas_atm>(canvasGo);
            screen.f_pincode = pinField;
            // The PIN field is both the PIN field and the field in use when the screen starts.
            screen.current_input_field = pinField;
            screen.wrongPinText = wrong.gameObject;

            atm.canvas_ = screen;
            // Outer panels are in the order idle, PIN, menu; the inner panels are withdraw,
            // balance, transfer, deposit.
            atm.panels = new[] { idle, pin, menu };
            atm.loadingPanel = loading;
            atm.innerPanel = new[] { withdraw, balance, transfer, deposit };
            atm.HINT_C = Obj("HINT_C", t);
            atm.HintPin = Txt("HintPin", atm.HINT_C.transform);
            var keypad = Obj("canvasKeypad", t);
            Img("keypad", keypad.transform);
            atm.canvasKeypad = keypad;
            atm.card = Obj("card", t, new Vector3(0.3f, 1.1f, 0));
            // The screen cameras are not tagged as main and are deactivated right after creation,
            // so Camera.main stays the player's camera.
            atm.camera_screen = Cam("camera_screen", t, new Vector3(0, 1.4f, -1), false).gameObject;
            atm.camera_screen.SetActive(false);
            atm.camera_screen_keypad = Cam("camera_screen_keypad", t, new Vector3(0, 1, -1), false).gameObject;
            atm.camera_screen_keypad.SetActive(false);
            // The cash stack starts inactive, tagged "cash" and given a flat box collider; the
            // second stack stands 0.6 to its side.
            atm.stackCash = Obj("stackCash", t, new Vector3(0, 1, 0.3f), false);
            atm.stackCash.tag = "cash";
            Box(atm.stackCash, new Vector3(0.4f, 0.1f, 0.25f));
            atm.stackCash_in = Obj("stackCash_in", t, new Vector3(0.6f, 1, 0.3f), false);
        }
    }
}
