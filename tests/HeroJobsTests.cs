using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Ex = Example.Scenes;

namespace Game.Tests
{
    public class HeroJobsTests : GameTest
    {
        /// <summary>
        /// LevelNo has to be saved before Load. One Step then runs the new scene once before the
        /// controller on the object named GameController is looked up and returned.
        /// </summary>
        static GamePlayController Play(int level)
        {
            PlayerPrefs.SetInt("LevelNo", level);
            Ex.Load("Game_Play");
            Engine.Step();
            return Find<GamePlayController>("GameController");
        }

        /// <summary>
        /// Holds the button through exactly one Step and then releases it, so the game sees a
        /// single frame of press. A test that needs a held button calls Input.SetButton itself, as
        /// HeldB1TogglesOncePerButtonTime does.
        /// </summary>
        static void Press(string button)
        {
            Input.SetButton(button, true);
            Engine.Step();
            Input.SetButton(button, false);
        }

        /// <summary>
        /// Reports activeSelf, the object's own flag, so a child of an inactive parent can still
        /// read true.
        /// </summary>
        static bool On(string name) { return Ex.Find(name).activeSelf; }

        /// <summary>
        /// The hero assertions compare this with names such as run, walk, idle, pickup and attack3.
        /// </summary>
        static string State() { return Find<Animator>("model").currentState; }

        [Fact]
        public void J12_HeroOnFoot()
        {
            Play(1);
            var hero = GameObject.Find("Player").transform;
            var cam = Camera.main;
            // Full forward stick for 0.2 s ends at z = 1 to three decimals, which is 1 / 0.2 = 5
            // units per second on foot.
            Input.SetAxis("Vertical", 1);
            Engine.Run(0.2f);
            Assert.Equal(1f, hero.position.z, 3);
            Assert.Equal("run", State());
            // Stick 0.3 gives walk, full stick gives run and zero gives idle, each after one Step.
            Input.SetAxis("Vertical", 0.3f);
            Engine.Step();
            Assert.Equal("walk", State());
            Input.SetAxis("Vertical", 0);
            Engine.Step();
            Assert.Equal("idle", State());
            // Mouse X of 2 for 0.1 s, then one Step at zero, leaves both the camera's static
            // Y_ROTZ and the hero's yaw at 75 degrees, so the hero turns with the camera.
            Input.SetAxis("Mouse X", 2);
            Engine.Run(0.1f);
            Input.SetAxis("Mouse X", 0);
            Engine.Step();
            Assert.Equal(75f, ThirdPersonOrbitCamBasic.Y_ROTZ, 3);
            Assert.Equal(75f, hero.eulerAngles.y, 3);

            // The first b1 press aims: field of view 45, input speeds 2.8 and 2, crosshair on and
            // full look-at weight. The next b1 press restores 60, 7.5 and 3, hides the crosshair
            // and sets the weight to zero.
            Press("b1");
            Assert.Equal(45f, cam.fieldOfView);
            Assert.Equal(2.8f, statics_.INPUT_X);
            Assert.Equal(2f, statics_.INPUT_Y);
            Assert.True(On("cross_Hair"));
            Assert.Equal(1f, Find<Animator>("model").lookAtWeight);
            // Locked for buttonTime: the stick does not move the hero.
            Vector3 at = hero.position;
            Input.SetAxis("Vertical", 1);
            // 0.9 s stays inside the lock. The 0.2 s wait after it takes the total to 1.1 s, past
            // the lock, so the second b1 press is taken. HeldB1TogglesOncePerButtonTime checks the
            // same window.
            Engine.Run(0.9f);
            Assert.Equal(at, hero.position);
            Input.SetAxis("Vertical", 0);
            Engine.Run(0.2f);
            Press("b1");
            Assert.Equal(60f, cam.fieldOfView);
            Assert.Equal(7.5f, statics_.INPUT_X);
            Assert.Equal(3f, statics_.INPUT_Y);
            Assert.False(On("cross_Hair"));
            Assert.Equal(0f, Find<Animator>("model").lookAtWeight);
        }

        [Fact]
        public void J13_ShrinkRay()
        {
            Play(1);
            var target = GameObject.Find("ShrinkTarget").transform;
            // b4 without aiming first leaves the target alone: after 0.6 s its scale is still one.
            Press("b4");
            Engine.Run(0.6f);
            Assert.Equal(Vector3.one, target.localScale);
            // Aims with b1, fires with b4 and waits 0.3 s before the next shot.
            Press("b1");
            Press("b4");
            Engine.Run(0.3f);
            // Layer 2 is bit 4, the one bit cleared from DefaultRaycastLayers (~4), so a raycast
            // with the default mask skips the target during that shot.
            target.gameObject.layer = 2; // a miss before the hit shrinks
            Press("b4");
            Engine.Step();
            target.gameObject.layer = 0;
            Assert.Equal("Untagged", target.tag);
            // The tag is still Untagged right after the shot and becomes effected within 0.2 s, so
            // the effect lands after a short delay.
            Engine.Run(0.2f);
            Assert.Equal("effected", target.tag);
            // After 2 s more the x scale is down to 0.1. After a further 10 s it is back to 1 with
            // the tag notEffected, so the shrink undoes itself.
            Engine.Run(2f);
            Assert.Equal(0.1f, target.localScale.x, 3);
            Engine.Run(10f);
            Assert.Equal(1f, target.localScale.x, 3);
            Assert.Equal("notEffected", target.tag);
            // Shrinkable again, this time by LeftControl.
            Input.SetKey(KeyCode.LeftControl, true);
            Engine.Step();
            Input.SetKey(KeyCode.LeftControl, false);
            // One Step with LeftControl held, then 1 s: the tag is effected again and x is already
            // below 1.
            Engine.Run(1f);
            Assert.Equal("effected", target.tag);
            Assert.True(target.localScale.x < 1f);
        }

        [Fact]
        public void J14_Pickup()
        {
            Play(1);
            var hero = GameObject.Find("Player").transform;
            var pickObj = GameObject.Find("pickObj1");
            // One b2 press snaps the hero onto the pick1 marker and starts pickup. By 1.1 s the
            // state is pickup2, pickObj1 is hidden with its map marker off, and chasers1 is
            // active.
            Press("b2");
            Assert.Equal(GameObject.Find("pick1").transform.position, hero.position);
            Assert.Equal("pickup", State());
            Engine.Run(1.1f);
            Assert.Equal("pickup2", State());
            Assert.False(pickObj.activeSelf);
            Assert.False(pickObj.GetComponent<MapMarker>().isActive);
            Assert.True(On("chasers1"));
            // After a further 2.2 s the Evade object is at full x scale.
            Engine.Run(2.2f);
            Assert.Equal(1f, Ex.Find("Evade").transform.localScale.x, 3);
        }

        [Fact]
        public void J15_HeroHit()
        {
            var gpc = Play(1);
            var hp = Find<health_script>("Player");
            // b3 starts attack3. Four hits of 1 bring health to 6, so it began at 10, and the bar
            // reads 6 / 10 = 0.6.
            Press("b3");
            for (int i = 0; i < 4; i++) hp.DECREASE_PROCEDURE(1f);
            Assert.Equal(6f, hp.current_health);
            Assert.Equal(0.6f, Find<Image>("HEALTH_BAR").fillAmount, 3);
            Assert.Equal("attack3", State());
            // The fifth hit, at health 5, changes the state to getDamage1.
            hp.DECREASE_PROCEDURE(1f);
            Assert.Equal("getDamage1", State());
            // Five more hits bring the bar to 0. By then two playerDest(Clone) objects exist,
            // counted by name over every Transform.
            for (int i = 0; i < 5; i++) hp.DECREASE_PROCEDURE(1f);
            Assert.Equal(0f, Find<Image>("HEALTH_BAR").fillAmount);
            Assert.Equal(2, Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "playerDest(Clone)").Length);
            // FailPanel is still hidden at 3.9 s and shown by 4.1 s, so it comes about 4 s after
            // death, with the car-destroyed text.
            Engine.Run(3.9f);
            Assert.False(On("FailPanel"));
            Engine.Run(0.2f);
            Assert.True(On("FailPanel"));
            Assert.Equal("Player Car Destroyed!", gpc.failText.text);
        }

        [Fact]
        public void J08_LevelRules()
        {
            // On level 1 a kill opens FailPanel, and GOT_POINT with BPwithdraw set to 1 opens
            // WinPanel.
            var gpc = Play(1);
            gpc.enemyKilledInfo();
            Assert.True(On("FailPanel"));
            gpc.BPwithdraw = 1;
            gpc.GOT_POINT();
            Assert.True(On("WinPanel"));

            // On level 2 the same point opens level2_step2 instead of winning.
            gpc = Play(2);
            gpc.BPwithdraw = 1;
            gpc.GOT_POINT();
            Assert.True(On("level2_step2"));
            Assert.False(On("WinPanel"));
            // showKey places the key 0.6 above the given point: (1,0,2) becomes (1,0.6,2).
            gpc.showKey(new Vector3(1, 0, 2));
            Assert.True(On("key"));
            Assert.Equal(new Vector3(1, 0.6f, 2), gpc.key.transform.position);
            // evadeTextShow slows time to 0.1. At 2.8 s the objective is not yet complete. By 3.2
            // s time is back to 1 and the objective is done.
            gpc.evadeTextShow();
            Assert.Equal(0.1f, Time.timeScale);
            Engine.Run(2.8f);
            Assert.False(statics_.objective_complete);
            Engine.Run(0.4f);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(statics_.objective_complete);
            // Rank 1 passes, shows the next button and adds 200 to TotalCash.
            int cash = PlayerPrefs.GetInt("TotalCash");
            GamePlayController.rank = 1;
            gpc.END_CHECKPOINTS_LEVEL_COMPLETE();
            Assert.True(On("CheckpointEndPanel") && On("E_nextButton"));
            Assert.Equal("Your rank is : 1\n\n Level PASSED !", gpc.E_textEnd.text);
            Assert.Equal(cash + 200, PlayerPrefs.GetInt("TotalCash"));
            // Rank 3 loses, hides the next button and the points, and cash stays at the earlier
            // +200, so a loss pays nothing.
            GamePlayController.rank = 3;
            gpc.END_CHECKPOINTS_LEVEL_COMPLETE();
            Assert.False(On("E_nextButton") || On("E_textPoints"));
            Assert.Equal("Your rank is : 3\n\n You Lose !", gpc.E_textEnd.text);
            Assert.Equal(cash + 200, PlayerPrefs.GetInt("TotalCash"));
            // A guard's death opens the box beside it.
            var lid = Obj("lid");
            var map = Obj("map");
            map.SetActive(false);
            var box = Obj("box");
            var inBox = Obj("inBox", box.transform).AddComponent<mapInBox>();
            inBox.lid = lid;
            inBox.map = map;
            inBox.consistMap = true;
            // The guard is built as a child of box, a sibling of inBox. Its DEAD hides the lid and
            // shows the map, with consistMap set on inBox.
            Enemy(box.transform).DEAD();
            Assert.False(lid.activeSelf);
            Assert.True(map.activeSelf);

            // On level 3, three kills show pkg3_cam, and WinPanel follows between 5.9 and 6.1 s
            // later.
            gpc = Play(3);
            for (int i = 0; i < 3; i++) gpc.enemyKilledInfo();
            Assert.True(On("pkg3_cam"));
            Engine.Run(5.9f);
            Assert.False(On("WinPanel"));
            Engine.Run(0.2f);
            Assert.True(On("WinPanel"));

            // On level 4 a single kill shows the portal.
            gpc = Play(4);
            gpc.enemyKilledInfo();
            Assert.True(On("portal"));

            // On level 5, killing the same guard twice leaves machine hidden, and a second,
            // different guard's death shows it. A repeated DEAD on one guard therefore counts
            // once.
            Play(5);
            var guard = Enemy(null);
            guard.DEAD();
            guard.DEAD();
            Assert.False(On("machine"));
            Enemy(null).DEAD();
            Assert.True(On("machine"));
        }

        /// <summary>
        /// Builds a minimal guard: an Animator, and an enemy_controller with a child BC carrying a
        /// BoxCollider, NOT_NAVMESH_ set and a target at (1000,1000,1000). One Step runs it once
        /// before it is returned.
        /// </summary>
        static enemy_controller Enemy(Transform parent)
        {
            var go = Obj("enemy", parent);
            go.AddComponent<Animator>();
            var e = go.AddComponent<enemy_controller>();
            e.BC = Obj("BC", go.transform);
            e.BC.AddComponent<BoxCollider>();
            e.NOT_NAVMESH_ = true;
            e.target = Obj("far").transform;
            e.target.position = Vector3.one * 1000;
            Engine.Step();
            return e;
        }

        [Fact]
        public void J05_SavedCarInARace()
        {
            // The saved choices CARS=1, RIMS=2 and PAINT=1 pick the second car, its third rim and
            // the second of red, green and blue, that is green.
            PlayerPrefs.SetInt("CARS", 1);
            PlayerPrefs.SetInt("RIMS", 2);
            PlayerPrefs.SetInt("PAINT", 1);
            Obj("GameController").AddComponent<GamePlayController>().enabled = false;
            var map = Obj("MapCanvas").AddComponent<MapCanvasController>();
            var cam = Obj("cam").AddComponent<RCC_Camera>();
            var cars = Obj("cars");
            var set = cars.AddComponent<custom_options_prefs>();
            set.select_type = custom_options_prefs.type.car;
            set.carCam = cam.gameObject;
            // Each car gets wheel, holding rim0 to rim4, as child 0 and body as child 1. The
            // GetChild indexes in the assertions rely on this order.
            for (int c = 0; c < 3; c++)
            {
                var car = Obj("car" + c, cars.transform);
                var wheel = Obj("wheel", car.transform).AddComponent<custom_options_prefs>();
                for (int r = 0; r < 5; r++) Obj("rim" + r, wheel.transform);
                var body = Obj("body", car.transform);
                body.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
                var paint = body.AddComponent<custom_options_prefs>();
                paint.select_type = custom_options_prefs.type.paintJob;
                paint.p_color = new[] { Color.red, Color.green, Color.blue };
            }
            // One Step applies the saved choices. Only car1 stays active, its rim2 is on and rim0
            // off, its body material is green, and both the camera and the map follow it.
            Engine.Step();
            var shown = cars.transform.GetChild(1);
            Assert.False(cars.transform.GetChild(0).gameObject.activeSelf || cars.transform.GetChild(2).gameObject.activeSelf);
            Assert.True(shown.gameObject.activeSelf);
            var rims = shown.GetChild(0);
            Assert.True(rims.GetChild(2).gameObject.activeSelf);
            Assert.False(rims.GetChild(0).gameObject.activeSelf);
            Assert.Equal(Color.green, shown.GetChild(1).GetComponent<MeshRenderer>().materials[0].color);
            Assert.Equal(shown, cam.playerCar);
            Assert.Equal(shown, map.playerTransform);
        }

        [Fact]
        public void J16_PickupButton()
        {
            // With STATE true the button shows only while the two boxes overlap. The trigger spans
            // -0.5 to 0.5 on each axis. The player's 1×2×1 controller box at (5,5,5) spans 4.5 to
            // 5.5 on x, so they are apart there and overlap at the origin.
            pickupButton.STATE = true;
            var pb = Obj("pickSpot").AddComponent<pickupButton>();
            // pickSpot has no body of its own. In the stub's Physics.Simulate a pair needs at
            // least one body, and the player's CharacterController counts as one.
            pb.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            pb.button = Obj("button");
            var player = Obj("player");
            player.tag = "Player";
            player.AddComponent<CharacterController>();
            player.transform.position = Vector3.one * 5;
            Engine.Step();
            Assert.False(pb.button.activeSelf);
            player.transform.position = Vector3.zero;
            Engine.Step();
            Assert.True(pb.button.activeSelf);
            player.transform.position = Vector3.one * 5;
            Engine.Step();
            Assert.False(pb.button.activeSelf);
            // With STATE false, entering and then leaving leaves the button shown, so leaving
            // hides it only while STATE is true.
            pickupButton.STATE = false;
            player.transform.position = Vector3.zero;
            Engine.Step();
            player.transform.position = Vector3.one * 5;
            Engine.Step();
            Assert.True(pb.button.activeSelf);
        }

        /// <summary>
        /// Builds a walker with a CharacterController, GenericIks and player_multiples. Its
        /// children model0 onward each carry an Animator and geneIkchild and are listed in LIST in
        /// child order.
        /// </summary>
        static player_multiples Walker(GameObject go, int models)
        {
            go.AddComponent<CharacterController>();
            go.AddComponent<GenericIks>();
            var pm = go.AddComponent<player_multiples>();
            pm.canRun = true;
            pm.LIST = new GameObject[models];
            for (int i = 0; i < models; i++) pm.LIST[i] = Obj("model" + i, go.transform);
            foreach (var m in pm.LIST)
            {
                m.AddComponent<Animator>();
                m.AddComponent<geneIkchild>();
            }
            return pm;
        }

        [Fact]
        public void J17_WalkerAndCharacters()
        {
            Obj("cam").AddComponent<Camera>().tag = "MainCamera";
            var pm = Walker(Obj("walker"), 3);
            // currentPlayer 2 shows LIST[1] and hides the other two, so the index is counted from
            // one.
            pm.currentPlayer = 2;
            // doNow is what brings the shown model's look-at weight to 1 after the Step.
            pm.GetComponent<GenericIks>().doNow = true;
            Engine.Step();
            var anim = pm.LIST[1].GetComponent<Animator>();
            Assert.True(pm.LIST[1].activeSelf);
            Assert.False(pm.LIST[0].activeSelf || pm.LIST[2].activeSelf);
            Assert.Equal(1f, anim.lookAtWeight);
            // Both axes at 1 for 0.2 s turn the walker to a yaw of 50 degrees and carry it more
            // than 0.9 units from the origin.
            Input.SetAxis("Vertical", 1);
            Input.SetAxis("Horizontal", 1);
            Engine.Run(0.2f);
            Assert.Equal("run", anim.currentState);
            Assert.Equal(50f, pm.transform.eulerAngles.y, 3);
            Assert.True(pm.transform.position.magnitude > 0.9f);
            Input.SetAxis("Horizontal", 0);
            Input.SetAxis("Vertical", 0.3f);
            Engine.Step();
            Assert.Equal("walk", anim.currentState);
            Input.SetAxis("Vertical", 0);
            Engine.Step();
            Assert.Equal("idle", anim.currentState);
            // PLAY_A and card each change the animator state after one Step.
            pm.PLAY_A("wave");
            Engine.Step();
            Assert.Equal("wave", anim.currentState);
            pm.card();
            Engine.Step();
            Assert.Equal("card", anim.currentState);
        }

        [Fact]
        public void J18_EnterAndLeaveTheCar()
        {
            // Starts in mode 1, on foot. Mode 2 with controls[1] active means in the car, and mode
            // 1 with controls[0] active means back on foot.
            GamePlayUIController.playerMode = 1;
            var ui = Obj("ui").AddComponent<GamePlayUIController>();
            ui.controls = new[] { Obj("foot"), Obj("car"), Obj("atm") };
            var gpc = Obj("gc").AddComponent<GamePlayController>();
            gpc.enabled = false;
            gpc.gpuiScript = ui;
            var mps = Obj("manager").AddComponent<managerPlayerState>();
            mps.gpc = gpc;
            mps.mcc = Obj("map").AddComponent<MapCanvasController>();
            mps.vc = Obj("vcam").AddComponent<VehicleCamera>();
            mps.doorCamera = Obj("doorCam");
            mps.carRefPos = Obj("seat").transform;
            mps.carRefPos.position = new Vector3(3, 0, 0);
            // The two settings differ in distance, 7 against 2, so vc.distance shows which one is
            // in use.
            mps.carSetting = new managerPlayerState.alpha { distance = 7, height = 3, xAngle = 12 };
            mps.humanSetting = new managerPlayerState.alpha { distance = 2, height = 1, xAngle = 5 };
            var car = Obj("carBody");
            car.AddComponent<Rigidbody>().isKinematic = true;
            car.AddComponent<RCC_CarControllerV3>().canControl = false;
            mps.car = car;
            var pm = Walker(Obj("human"), 1);
            pm.o_door = Obj("door");
            mps.human = pm.gameObject;
            Engine.Step();

            // F on foot moves the human onto the seat at (3,0,0) and turns off its
            // CharacterController. It also plays carEnter and points the vehicle camera at the car
            // with distance 7.
            Input.SetKey(KeyCode.F, true);
            Engine.Step();
            Input.SetKey(KeyCode.F, false);
            Assert.Equal(mps.carRefPos.position, pm.transform.position);
            Assert.False(pm.GetComponent<CharacterController>().enabled);
            Assert.Equal("carEnter", pm.LIST[0].GetComponent<Animator>().currentState);
            Assert.Equal(car.transform, mps.vc.target);
            Assert.Equal(7f, mps.vc.distance);
            // A b4 press half a second in keeps the camera on the car and opens the door to 60
            // degrees. At about 1 s the car is still kinematic. By about 2 s it is drivable, the
            // human is hidden and the map follows the car.
            Engine.Run(0.5f);
            Press("b4");
            Engine.Run(0.5f);
            Assert.Equal(car.transform, mps.vc.target);
            Assert.Equal(60f, pm.o_door.transform.localEulerAngles.y, 3);
            Assert.True(car.GetComponent<Rigidbody>().isKinematic);
            Engine.Run(1f);
            Assert.False(car.GetComponent<Rigidbody>().isKinematic);
            Assert.True(car.GetComponent<RCC_CarControllerV3>().canControl);
            Assert.False(pm.gameObject.activeSelf);
            Assert.Equal(car.transform, mps.mcc.playerTransform);
            Assert.Equal(2, GamePlayUIController.playerMode);
            Assert.True(ui.controls[1].activeSelf);

            // b4 in the car gets out at once: the human is shown, the car is kinematic and
            // uncontrollable, and the camera is back on the human at distance 2. The map and mode
            // switch within 1.5 s.
            Press("b4");
            Assert.True(pm.gameObject.activeSelf);
            Assert.True(car.GetComponent<Rigidbody>().isKinematic);
            Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);
            Assert.Equal(pm.transform, mps.vc.target);
            Assert.Equal(2f, mps.vc.distance);
            Engine.Run(1.5f);
            Assert.Equal(pm.transform, mps.mcc.playerTransform);
            Assert.Equal(1, GamePlayUIController.playerMode);
            Assert.True(ui.controls[0].activeSelf);
            // Leaving 1.2 s after entering: the entry's 2 s hand-over does not come.
            Press("b4");
            // Leaving at 1.2 s and waiting 1 s passes the entry's 2 s mark, yet the human stays
            // shown and the car uncontrollable.
            Engine.Run(1.2f);
            Press("b4");
            Engine.Run(1f);
            Assert.True(pm.gameObject.activeSelf);
            Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);
        }

        [Fact]
        public void ObjectsListWrapsAfterFortySlots()
        {
            // 41 adds into 40 slots: thing40 takes slot 0 and currentIndex moves on to 1, so the
            // index wraps as 40 mod 40 = 0, then 1.
            var list = Shrinker();
            for (int i = 0; i < 41; i++) list.ADD(Obj("thing" + i));
            Assert.Equal("thing40", list.LIST[0].name);
            Assert.Equal("thing39", list.LIST[39].name);
            Assert.Equal(1, list.currentIndex);
        }

        /// <summary>
        /// Builds SOUNDS with shoot and shrink AudioSource children before ObjectsList is added.
        /// One Step then runs the list once before it is used.
        /// </summary>
        static ObjectsList Shrinker()
        {
            var sounds = Obj("SOUNDS").transform;
            Obj("shoot", sounds).AddComponent<AudioSource>();
            Obj("shrink", sounds).AddComponent<AudioSource>();
            var list = Obj("hero").AddComponent<ObjectsList>();
            Engine.Step();
            return list;
        }

        [Fact]
        public void ObjectsListSkipsShrunkAndRunsPickupRules()
        {
            // An object tagged effected, and the same object tagged PICKUP, are both refused:
            // currentIndex stays 0 and no iTween is added.
            var list = Shrinker();
            var done = Obj("done");
            done.tag = "effected";
            list.ADD(done);
            done.tag = "PICKUP";
            list.ADD(done);
            Assert.Equal(0, list.currentIndex);
            Assert.Null(done.GetComponent<iTween>());

            // pickObj1 is retagged PICKUP on ADD. The shrink lands on its parent holder, which
            // reaches x 0.2 by 3.1 s with its iTween gone.
            var holder = Obj("holder");
            var pick = Obj("pickObj1", holder.transform);
            list.ADD(pick);
            Assert.Equal("PICKUP", pick.tag);
            // An army object's enemy is told to cease fire, and its muzzle flash and map marker
            // are turned off. It shrinks to 0.1, and the two accepted objects leave currentIndex
            // at 2.
            var army = Obj("soldier");
            army.tag = "army";
            var marker = army.AddComponent<MapMarker>();
            var enemy = army.AddComponent<enemy_controller>();
            enemy.enabled = false;
            enemy.muzzleFlash = Obj("flash");
            list.ADD(army);
            Assert.True(enemy.SIEZE_FIRE);
            Assert.False(enemy.muzzleFlash.activeSelf || marker.isActive);
            Engine.Run(3.1f);
            Assert.Equal(0.2f, holder.transform.localScale.x, 3);
            Assert.Null(holder.GetComponent<iTween>());
            Assert.Equal(0.1f, army.transform.localScale.x, 3);
            Assert.Equal(2, list.currentIndex);
        }

        [Fact]
        public void HeldB1TogglesOncePerButtonTime()
        {
            // Holding b1 aims once. It is still aimed at 0.9 s and back to none by 1.1 s, so a
            // held button toggles again once buttonTime, somewhere between those, has passed.
            Play(1);
            var pc = Find<player_controller>("Player");
            Input.SetButton("b1", true);
            Engine.Run(0.9f);
            Assert.Equal(player_controller.wea.weapon, pc.weaponState);
            Engine.Run(0.2f);
            Assert.Equal(player_controller.wea.none, pc.weaponState);
        }
    }
}
