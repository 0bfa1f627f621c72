/*
 * Builds small worlds from bare GameObjects instead of scenes and checks gameplay components one
 * job at a time: foot soldiers and guards, the melee villain, enemy car health, the hammer truck,
 * vehicle hurdles, traffic, player and AI swimmers, bullets, input controllers, effects, saved
 * progress and ad calls. Helpers create and place objects (At, Box, Add) and wire the fields a
 * component needs: GC builds a minimal GamePlayController, Hero a player with health, Car an enemy
 * car. Contacts come from Touch, which moves one object onto another for one Step and back for one
 * more. Time is advanced with Step and Run, and input through the harness's Input setters. Several
 * components read static state such as ENEMIES_DEAD, AI_CONTROL, PRO_CONTROL, JET and
 * HurdleDetection.health, which tests set before building objects.
 */
using System.Collections.Generic;
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Copy._2D;
using Xunit;
using static UnityEngine.Engine;
using static Xunit.Assert;

namespace Game.Tests
{
    public class WorldJobsTests : GameTest
    {
        /// <summary>
        /// One material shared by the Swimmer renderers and J30's painted renderer; J30 ends by
        /// checking that its colour is still white after colorChange has recoloured its own
        /// material.
        /// </summary>
        static Material paint = new Material(Shader.Find("s"));
        static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
        /// <summary>
        /// Treats points within 0.001 units of each other as equal.
        /// </summary>
        static void Near(Vector3 a, Vector3 b) => True(Vector3.Distance(a, b) < 1e-3f);
        static T Add<T>(string n, Transform p = null) where T : Component => Obj(n, p).AddComponent<T>();
        /// <summary>
        /// Reads the active flag of child number panel of allPanels; the tests expect panel 1 after
        /// a level 1 kill and panel 2 after a win.
        /// </summary>
        static bool Shown(GamePlayController c, int panel) => c.allPanels.transform.GetChild(panel).gameObject.activeSelf;
        static GameObject Off(GameObject g) { g.SetActive(false); return g; }

        static GameObject At(string n, float x, float z, Transform p = null)
        {
            var g = Obj(n, p);
            g.transform.position = V(x, 0, z);
            return g;
        }

        /// <summary>
        /// The trigger flag decides whether the object meets others as a trigger or as a solid
        /// collider.
        /// </summary>
        static GameObject Box(GameObject g, bool trigger = false, string tag = "Untagged")
        {
            g.AddComponent<BoxCollider>().isTrigger = trigger;
            g.tag = tag;
            return g;
        }

        // a at o's place for a frame, then back for one
        static void Touch(GameObject a, GameObject o)
        {
            // Moving the object back on the second step ends the overlap, so the next Touch
            // between the same pair begins a fresh contact.
            var p = a.transform.position;
            a.transform.position = o.transform.position;
            Step();
            a.transform.position = p;
            Step();
        }

        /// <summary>
        /// Distance the transform covers during exactly one Step.
        /// </summary>
        static float StepLength(Transform t)
        {
            var p = t.position;
            Step();
            return Vector3.Distance(p, t.position);
        }

        /// <summary>
        /// Builds the smallest GamePlayController the tests need: level 1, one object serving as
        /// both PLAYER and levelObjects with a single start position, six inactive panels, no
        /// controls and a hidden key.
        /// </summary>
        static GamePlayController GC()
        {
            playerPrefz.setCurrentLevel(1);
            var c = Add<GamePlayController>("GameController");
            var g = c.gameObject; g.tag = "GameController";
            c.PLAYER = c.levelObjects = Obj("levels");
            c.positions = new[] { Obj("level1", c.PLAYER.transform) };
            c.allPanels = Obj("panels");
            for (int i = 0; i < 6; i++) Off(Obj("panel", c.allPanels.transform));
            // One Text backs failText, pointsText and timeText, so failText.text shows whichever
            // of them was written last.
            c.failText = c.pointsText = c.timeText = g.AddComponent<Text>(); c.mainCamAudio = g.AddComponent<AudioSource>();
            (c.gpuiScript = g.AddComponent<GamePlayUIController>()).controls = new GameObject[0];
            c.key = Off(Obj("key"));
            return c;
        }

        /// <summary>
        /// A player tagged Player at (0, 0, z) under a Hero parent, with a solid box, a rigidbody
        /// and 100 health; tests read its HEALTH_BAR fill as current over total, so 92 health reads
        /// 0.92.
        /// </summary>
        static health_script Hero(float z)
        {
            var p = Box(At("Player", 0, z, Obj("Hero").transform), false, "Player");
            p.AddComponent<Rigidbody>();
            p.AddComponent<heroStates>().soundManager = Add<AudioSource>("sounds").gameObject;
            var h = p.AddComponent<health_script>();
            h.Protagonist = true;
            h.total_health = 100; h.decrease_rate = 1;
            h.HEALTH_BAR = Add<Image>("bar");
            return h;
        }

        [Fact]
        public void J19_SoldierEnemies()
        {
            // Level 5, with a room of two enemies whose machine starts hidden; the soldier starts
            // 12 units from the hero, and its agent moves at 10.
            playerPrefz.setCurrentLevel(5);
            var room = Add<finalRoom>("final_room_1");
            room.enemies = new[] { Obj("e1"), Obj("e2") }; room.machine = Off(Obj("machine"));
            var hero = Hero(0);
            var e = At("soldier", 0, 12, Obj("group").transform);
            var an = e.AddComponent<Animator>();
            var ag = e.AddComponent<NavMeshAgent>(); ag.speed = 10;
            var ec = e.AddComponent<enemy_controller>();
            ec.ENEMY_TYPE = enemy_controller.etypes.armyMan; ec.checkDistance = 2;
            ec.BC = Box(At("BC", 0, 12, e.transform), true);
            ec.bullet_origin = ec.BC.transform; ec.muzzleFlash = Off(Obj("flash"));
            var bc = ec.BC.GetComponent<BoxCollider>();
            // Within 0.5 s it runs toward the hero, and by 1.5 s it has stopped and attacks with
            // the muzzle flash on.
            Run(0.5f); True(e.transform.position.z < 11 && an.GetBool("run"));
            Run(1f); True(ag.isStopped && an.GetBool("attack") && ec.muzzleFlash.activeSelf);
            Equal(0.92f, hero.HEALTH_BAR.fillAmount, 4); // two shots of 4, 0.4 s apart
            // Tagged effected and with the hero moved away, it stays put, stops firing and deals
            // no more damage.
            e.tag = "effected"; hero.transform.position = V(0, 0, -30);
            var at = e.transform.position;
            Run(1f); True(at == e.transform.position && hero.current_health == 92 && !ec.muzzleFlash.activeSelf);
            // BC_OFF disables the collider for about a second: it is off at 0.9 s and back on by
            // 1.1 s.
            ec.BC_OFF();
            Run(0.9f); False(bc.enabled);
            Run(0.2f); True(bc.enabled);
            // After BC_OFF followed by DEAD, the collider stays off past 1.1 s. Two DEAD calls
            // still leave the machine hidden, and one checkEnemy call then shows it, so the two
            // calls count as only one of the room's two enemies.
            ec.BC_OFF(); ec.DEAD(); ec.DEAD(); Run(1.1f);
            True(!bc.enabled && an.currentState == "death" && !room.machine.activeSelf);
            room.checkEnemy(); // the room's other enemy
            True(room.machine.activeSelf);
        }

        [Fact]
        public void J20_GuardEnemies()
        {
            playerPrefz.setCurrentLevel(1);
            // With the hero 15 units away, the guard stays at the origin and does not attack for a
            // second.
            var hero = Hero(15).transform;
            var g = Obj("group").transform;
            var box = Add<mapInBox>("box", g);
            box.lid = Obj("lid"); box.map = Off(Obj("map")); box.consistMap = true;
            var e = Obj("guard", g);
            var an = e.AddComponent<Animator>();
            var ag = e.AddComponent<NavMeshAgent>(); ag.speed = 10;
            var ec = e.AddComponent<enemy_controller1>();
            ec.BC = Box(Obj("BC", e.transform), true);
            ec.checkDistance = ec.stoppingDistance1 = 2;
            Run(1f); True(e.transform.position == Vector3.zero && !an.GetBool("attack"));
            // At 8 units the guard closes to within 2.1 and attacks from a standstill; once the
            // hero is at 30, it goes back to within 3 of its start and idles.
            hero.position = V(0, 0, 8); Run(1f);
            True(Vector3.Distance(e.transform.position, hero.position) < 2.1f && an.GetBool("attack") && ag.isStopped);
            hero.position = V(0, 0, 30); Run(1.5f);
            True(e.transform.position.magnitude < 3 && ag.isStopped && !an.GetBool("run") && !an.GetBool("attack"));
            // Killing the guard opens the box in its group: the lid hides and the map shows.
            ec.DEAD(); True(!box.lid.activeSelf && box.map.activeSelf);
        }

        kickPunch_vil_AI Melee(out GameObject fist)
        {
            // Hero at the origin, villain 10 units away with three children, the third holding its
            // bar image, and a punch-tagged trigger fist parked at z -50 until Touch moves it.
            GC(); Hero(0);
            var e = At("villain", 0, 10);
            Obj("c0", e.transform); Obj("c1", e.transform);
            Add<Image>("bar", Obj("c2", e.transform).transform);
            e.AddComponent<Animator>(); e.AddComponent<NavMeshAgent>(); e.AddComponent<CharacterController>();
            fist = Box(At("fist", 0, -50), true, "punch");
            return e.AddComponent<kickPunch_vil_AI>();
        }

        [Fact]
        public void J21_MeleeEnemy()
        {
            var ai = Melee(out var fist);
            var an = ai.GetComponent<Animator>();
            var gc = Find<GamePlayController>("GameController");
            // The villain runs in, stands still by 1.5 s and attacks with punch1 or kick1.
            Run(0.5f); True(ai.transform.position.z < 9.5f && an.currentState == "run");
            Run(1f); var at = ai.transform.position;
            Run(0.5f); Equal(at, ai.transform.position);
            Contains(an.currentState, new[] { "punch1", "kick1" });
            for (int i = 1; i <= 7; i++)
            {
                Touch(fist, ai.gameObject);
                // 1.3 s between hits, plus Touch's own two steps, keeps each hit outside the
                // freeze window tested below; every hit takes 0.1 off the bar, and the key stays
                // hidden.
                Run(1.3f); Equal(1 - i * 0.1f, ai.bar.fillAmount, 3);
                False(gc.key.activeSelf);
            }
            Touch(fist, ai.gameObject); // the eighth brings the bar to 0.2
            // Reaching 0.2 finishes the villain: the bar drops to 0, the key appears, it plays
            // dead, its CharacterController is turned off and one kill is counted.
            True(gc.key.activeSelf);
            True(ai.bar.fillAmount == 0 && an.currentState == "dead" && !ai.GetComponent<CharacterController>().enabled);
            Equal(1, GamePlayController.ENEMIES_DEAD);
            True(Shown(gc, 1)); // level 1 fails on a kill
        }

        [Fact]
        public void MeleeEnemyIgnoresHitsInItsFreezeWindow()
        {
            var ai = Melee(out var fist);
            // Only the first and last of these four hits count: the second lands 0.5 s after the
            // first, and the last about 1.34 s after it, by the same count as the 1.1 s noted
            // below.
            Run(1.5f); Touch(fist, ai.gameObject);
            Run(0.5f); Touch(fist, ai.gameObject);
            Run(0.52f); Touch(fist, ai.gameObject); // 1.1 s after the first
            Equal(0.9f, ai.bar.fillAmount, 4);
            Run(0.2f); Touch(fist, ai.gameObject);
            Equal(0.8f, ai.bar.fillAmount, 4);
        }

        // An enemy car under its path mover.
        static health_script Car(bool path = true)
        {
            // The path container's single waypoint is its own transform.
            var p = At("carPath", 0, 100);
            if (path)
            {
                var ho = p.AddComponent<hoMove>();
                (ho.pathContainer = p.AddComponent<PathManager>()).waypoints = new[] { p.transform };
                ho.StartMove();
            }
            // The car is a child of the path object, and J22 reads the mover through
            // transform.parent; it has 3 health, loses 1 per hit and starts with two empty
            // material slots.
            var car = Box(At("car", 0, 100, p.transform));
            car.AddComponent<Rigidbody>();
            var h = car.AddComponent<health_script>();
            h.total_health = 3; h.decrease_rate = h.index_mat = 1;
            h.dead_parts = Off(Obj("parts")); h.HEALTH_Cube = Obj("cube");
            (h.rend = car.AddComponent<MeshRenderer>()).sharedMaterials = new Material[2];
            return h;
        }

        [Fact]
        public void J22_CarHealth()
        {
            player_controller.FORCE_MULTIPLIER = 1;
            var gc = GC();
            var room = Add<finalRoom>("final_room_1");
            // The room holds one hidden enemy, and its machine is a trigger carrying a
            // health_script marked as machine.
            room.enemies = new[] { Off(Obj("e1")) };
            var m = room.machine = Off(Box(Obj("machine", room.transform), true));
            m.AddComponent<health_script>().machine = true;
            var car = Car();
            var ph = Hero(-20); var pc = ph.gameObject;
            // The hero ramming the car costs the car 1 and the hero 1; a second ram within the
            // same second costs nothing.
            Run(0.1f); Touch(pc, car.gameObject);
            True(car.current_health == 2 && ph.current_health == 99);
            Touch(pc, car.gameObject); // within the second
            Equal(2, car.current_health);
            // A Player-tagged trigger still takes the car down to 1 inside that second, so the
            // limit on the previous ram does not stop it.
            var t = Box(At("trigger", -40, 0), true, "Player");
            Touch(t, car.gameObject);
            Equal(1, car.current_health);

            // Hammer contact wrecks the car: it is marked dead, its parts show, its parent's mover
            // stops, and timeScale drops to 0.3 until it is back at 1 within 3.4 s.
            GamePlayController.ENEMIES_DEAD = 1;
            t.tag = "hammer";
            Touch(t, car.gameObject);
            True(car.isDead && car.dead_parts.activeSelf && !car.transform.parent.GetComponent<hoMove>().moving);
            Equal(0.3f, Time.timeScale);
            Run(3.4f); Equal(1, Time.timeScale);
            Touch(t, car.gameObject); // wrecks only once
            Equal(1, Time.timeScale);
            Run(2f); True(Shown(gc, 2)); // CheckWin: 2 kills on level 1 win 3 s later
            // The win adds 200 cash.
            Equal(200, PlayerPrefs.GetInt("TotalCash"));

            // A trigger tagged final1 touching the hero turns on the room's enemy and hides
            // itself; the hero touching the machine then adds another 200.
            Time.timeScale = 1; t.tag = "final1";
            Touch(t, pc);
            True(room.enemies[0].activeSelf && !t.activeSelf);
            m.SetActive(true); Touch(pc, m);
            Equal(400, PlayerPrefs.GetInt("TotalCash"));
        }

        [Fact]
        public void J23_HammerTruck()
        {
            GC();
            // The detector is a 20-unit trigger cube at the origin; the hammer trigger sits at z
            // -500, so it touches nothing until Touch moves it.
            var d = Box(Obj("detector"), true).AddComponent<detect_enemy>();
            d.GetComponent<BoxCollider>().size = Vector3.one * 20;
            d.rotObj = Obj("rotObj").transform; d.base1 = Obj("base", d.transform).transform;
            d.hammer = Box(At("hammer", 0, -500), true, "hammer");
            var swing = d.hammer.AddComponent<Animation>();
            var car = Car(false); // its parent has no hoMove
            // A rigid body inside the detector with no parent, present before any target exists.
            var stray = Box(At("stray", 1, 1)); // no parent, and no target yet
            stray.AddComponent<Rigidbody>();
            Run(0.1f); Input.SetKey(KeyCode.I, true); Run(0.04f);
            True(swing.isPlaying);
            swing.Stop(); stray.SetActive(false);
            var target = Box(At("target", 5, 5, car.transform));
            // A box under the car at (5, 0, 5) becomes current_target, and base1 turns to 45
            // degrees, the yaw of that point measured from +z toward +x.
            Run(0.1f); Equal(target.transform, d.current_target);
            Equal(45, d.base1.localEulerAngles.y, 1);
            // At x 50, outside the 20-unit box, base1 reads 0 rather than the 90 degrees that
            // direction would give.
            target.transform.position = V(50, 0, 0);
            Run(0.1f); Equal(0, d.base1.localEulerAngles.y, 1);
            Run(0.5f); Input.SetButton("b1", true); Run(0.04f);
            False(swing.isPlaying); // once per second
            Input.SetButton("b1", false);
            Run(0.5f); Input.SetButton("b1", true); Run(0.04f);
            True(swing.isPlaying);
            // Hammer contact with a child of the car wrecks the car itself and counts the kill.
            Touch(d.hammer, target);
            True(car.isDead && car.dead_parts.activeSelf && GamePlayController.ENEMIES_DEAD == 1);
        }

        HurdleDetection Bike()
        {
            // health is static, so it is reset before each bike is built.
            HurdleDetection.health = 100;
            GC();
            Add<VehicleCamera>("cam").tag = "MainCamera";
            var v = Box(Obj("bike"));
            v.AddComponent<Rigidbody>(); v.AddComponent<AudioSource>();
            var hd = v.AddComponent<HurdleDetection>();
            // spark is a prefab; the wall hit in J24 spawns a clone of it.
            hd.healthBar = Add<Image>("bar"); hd.spark = Prefab(Obj("spark"));
            Run(0.1f);
            return hd;
        }

        [Fact]
        public void J24_VehicleHurdles()
        {
            var hd = Bike(); var v = hd.gameObject;
            var gc = Find<GamePlayController>("GameController");
            var wall = Box(At("wall", 10, 0));
            // A wall hit costs 2 health, spawns a spark clone and vibrates once.
            Touch(v, wall);
            Equal(0.98f, hd.healthBar.fillAmount, 4); // health 98
            True(GameObject.Find("spark(Clone)") && Handheld.vibrateCount == 1);
            var lamp = Box(At("lamp", 20, 0), false, "Lights");
            lamp.AddComponent<Rigidbody>().isKinematic = true;
            // A hit on a Lights-tagged object makes its rigidbody non-kinematic.
            Touch(v, lamp);
            False(lamp.GetComponent<Rigidbody>().isKinematic);
            hd.OnRefreshBtn();
            Equal(V(0, 3, 0), v.transform.position);

            // The second before each hit keeps it clear of the once-a-second limit. At 2 health a
            // wall hit fails the level with the damage message; after timeScale and health are
            // reset, Water disables the VehicleCamera, and the drown message follows 0.1 s later.
            Run(1f); HurdleDetection.health = 2;
            Touch(v, wall); StartsWith("Plane Robot Bike is critically damaged!", gc.failText.text);
            Time.timeScale = 1; HurdleDetection.health = 100;
            Run(1f); Touch(v, Box(At("pond", 30, 0), false, "Water"));
            False(GameObject.Find("cam").GetComponent<VehicleCamera>().enabled);
            Run(0.1f); StartsWith("You're Drown!", gc.failText.text);
        }

        [Fact]
        public void HurdleHitsCostHealthOnceASecond()
        {
            var v = Bike().gameObject;
            var wall = Box(At("wall", 10, 0));
            // The hit 0.5 s after the first is ignored; the one about 1.1 s after the first costs
            // another 2.
            Touch(v, wall);
            Run(0.5f); Touch(v, wall);
            Equal(98, HurdleDetection.health);
            Run(0.5f); Touch(v, wall);
            Equal(96, HurdleDetection.health);
        }

        [Fact]
        public void J25_Traffic()
        {
            playerPrefz.setCurrentLevel(3);
            var traffic = Obj("traffic");
            var paths = new PathManager[5];
            for (int k = 0; k < 5; k++)
                (paths[k] = Add<PathManager>("path")).waypoints = new[] { At("a", k * 20, 0).transform, At("b", k * 20, 100).transform };
            var cars = new hoMove[8];
            for (int i = 0; i < 8; i++) (cars[i] = Off(Obj("car", traffic.transform)).AddComponent<hoMove>()).speed = 5;
            cars[0].gameObject.AddComponent<vehicle_i>().ho = cars[0];
            traffic.AddComponent<enemyCarCount>().paths = paths;
            // After one step on level 3, cars 0 to 5 are active, cars 0 to 4 move, and car i is on
            // path i % 5, so car 5 shares path 0 with car 0 and starts moving within 2.1 s.
            Step();
            for (int i = 0; i < 8; i++)
            {
                Equal(i < 6, cars[i].gameObject.activeSelf);
                Equal(i < 5, cars[i].moving);
                if (i < 6) Equal(paths[i % 5], cars[i].pathContainer);
            }
            Run(2.1f); True(cars[5].random_z2 && cars[5].moving);

            var car = cars[0].transform;
            // A solid block 7 units ahead pauses car 0 in place; once the block is removed, the
            // car is still paused at 0.28 s and moving again by 0.42 s.
            var block = Box(At("block", 0, car.position.z + 7));
            Run(0.5f); var z = car.position.z;
            Run(0.3f); True(cars[0].paused && z == car.position.z);
            block.SetActive(false);
            Run(0.28f); True(cars[0].paused);
            Run(0.14f); True(!cars[0].paused && car.position.z > z);

            // Hit by the player, a tilted car with detect_collision_car turns level within 2.4 s,
            // to within a degree of identity.
            var hit = Box(At("hit", 50, 0));
            hit.AddComponent<Rigidbody>(); hit.transform.rotation = Quaternion.Euler(-5, 30, 0);
            hit.AddComponent<detect_collision_car>();
            Touch(Box(At("Player", 70, 0), false, "Player"), hit);
            Run(2.4f); True(Quaternion.Angle(hit.transform.rotation, Quaternion.identity) <= 1);
            hit.transform.rotation = Quaternion.Euler(0, 90, 0); // straightening has stopped
            Step(); Equal(90, hit.transform.eulerAngles.y, 3);
        }

        [Fact]
        public void J26_Swimming()
        {
            // The swim statics are reset because they outlive a test; JET is 1 for this swimmer
            // and 0 for the jet built at the end.
            LevelSelection.JET = 1;
            swim_controller.boast = swim_controller.acc = false; swim_controller.STATE = 0;
            var gc = GC();
            var s = Obj("swimmer");
            var an = Add<Animator>("model", s.transform);
            var sc = s.AddComponent<swim_controller>();
            var bar = sc.BREATH_BAR = Add<Image>("breath");
            sc.run_speed = 0.2f; sc.sprint_speed = 0.3f; sc.Horizontal_speed = sc.Vertical_speed = 2;
            Run(0.1f);
            var t = s.transform;
            // Plain swimming covers 0.1 per step, run_speed 0.2 with run held and sprint_speed 0.3
            // with boast held as well; with PRO_CONTROL off it makes no forward progress.
            Equal(0.1f, StepLength(t), 4); // per fixed step
            Equal("swim", an.currentState);
            Input.SetButton("run", true);
            Equal(0.2f, StepLength(t), 4);
            Input.SetButton("boast", true);
            Equal(0.3f, StepLength(t), 4);
            GamePlayController.PRO_CONTROL = false;
            Equal(0, StepLength(t));
            Input.SetAxis("Horizontal", 1);
            // Horizontal 1 for 0.2 s (10 steps) turns it 20 degrees, 2 a step like
            // Horizontal_speed. Vertical 1 for a second pitches it only to 70 to 72 degrees, not
            // the 100 that 50 steps of 2 would reach, and Vertical -1 for 2 s brings it to 318 to
            // 320.
            Run(0.2f); Equal(20, t.eulerAngles.y, 2);
            Input.SetAxis("Horizontal", 0); Input.SetAxis("Vertical", 1);
            Run(1f); InRange(t.eulerAngles.x, 70, 72);
            Input.SetAxis("Vertical", -1); Run(2f);
            InRange(t.eulerAngles.x, 318, 320);

            var f = bar.fillAmount;
            Run(1f); InRange(f - bar.fillAmount, 0.035f, 0.055f); // 0.01 a tick, 0.2 s and a frame apart
            sc.IN_WATER = false;
            // Out of water the bar refills to at least 0.99 within a second; back in water from
            // 0.07, the drown failure appears within a second.
            Run(1f); True(bar.fillAmount >= 0.99f);
            sc.IN_WATER = true; bar.fillAmount = 0.07f;
            Run(1f); StartsWith("Player is drowned", gc.failText.text);

            Time.timeScale = bar.fillAmount = 1; LevelSelection.JET = 0;
            var jet = Add<swim_controller>("jet");
            jet.sprint_speed = 0.3f; jet.BREATH_BAR = bar;
            Step(); GamePlayController.PRO_CONTROL = true;
            // The jet with PRO_CONTROL on covers 0.42 per step, 1.4 times its sprint_speed of 0.3.
            Equal(0.42f, StepLength(jet.transform), 4);
        }

        static swim_controller_AI Swimmer(Transform[] pts)
        {
            // The body has two children: c0, and c1, a MeshRenderer with its own renderer child
            // c2; c1 and c2 both start on the shared paint material.
            var s = Obj("ai"); Obj("c0", s.transform);
            var r = Add<MeshRenderer>("c1", s.transform);
            r.sharedMaterial = Add<MeshRenderer>("c2", r.transform).sharedMaterial = paint;
            var ai = s.AddComponent<swim_controller_AI>();
            ai.clr = new swim_controller_AI.COLR(); ai.BREATH_BAR = 1; ai.points_list = pts;
            return ai;
        }

        static Transform[] Points(params float[] xz)
        {
            // Takes x, z pairs, so Points(0, 40, 40, 40) gives points at (0, 0, 40) and (40, 0,
            // 40); an odd last value is dropped.
            var a = Add<AI_POINTS>("AI_POINTS");
            a.points_list = new Transform[xz.Length / 2];
            for (int i = 0; i < a.points_list.Length; i++) a.points_list[i] = At("p", xz[2 * i], xz[2 * i + 1]).transform;
            return a.points_list;
        }

        // Waypoints passed within 5 units, in order.
        static List<int> Visits(Transform s, Transform[] pts, float seconds)
        {
            // Runs seconds × 50 steps and skips a repeat of the last recorded index, so lingering
            // near one point records it once.
            var v = new List<int>();
            for (int i = 0; i < seconds * 50; i++)
            {
                Step();
                for (int k = 0; k < pts.Length; k++)
                    if (Vector3.Distance(s.position, pts[k].position) < 5 && (v.Count == 0 || v[^1] != k)) v.Add(k);
            }
            return v;
        }

        [Fact]
        public void J27_AiSwimmers()
        {
            GamePlayController.AI_CONTROL = false;
            playerPrefz.setCurrentLevel(1);
            var pts = Points(0, 40, 40, 40, 40, 0);
            var ai = Swimmer(null);
            ai.clr.basic = paint;
            // With AI_CONTROL off the swimmer stays at the origin, yet it already gives both
            // renderers non-white, differing colours, with c1 taking clr.basicNew, and loses
            // breath in ticks of 0.01.
            Run(1.1f); Equal(Vector3.zero, ai.transform.position);
            var r = ai.transform.GetChild(1);
            Same(ai.clr.basicNew, r.GetComponent<MeshRenderer>().material);
            Color c1 = r.GetComponent<MeshRenderer>().material.color, c2 = r.GetChild(0).GetComponent<MeshRenderer>().material.color;
            True(c1 != Color.white && c2 != Color.white && c1 != c2);
            InRange(ai.BREATH_BAR, 0.95f, 0.985f); // 2 to 4 ticks of 0.01
            ai.IN_WATER = false;
            // Out of water the breath refills to 1 within 0.5 s.
            Run(0.5f); Equal(1, ai.BREATH_BAR);
            GamePlayController.AI_CONTROL = true;
            // Under AI control a level 1 swimmer covers 0.23 to 0.28 per step and visits the three
            // AI_POINTS waypoints in order within 12 s, though it was built with a null
            // points_list; a level 8 swimmer covers 0.28 to 0.392.
            InRange(StepLength(ai.transform), 0.23f, 0.28f);
            Equal(new[] { 0, 1, 2 }, Visits(ai.transform, pts, 12));
            playerPrefz.setCurrentLevel(8);
            var fast = Swimmer(pts); Step();
            InRange(StepLength(fast.transform), 0.28f, 0.392f);
        }

        [Fact]
        public void AiSwimmerWrapsToTheFirstWaypoint()
        {
            GamePlayController.AI_CONTROL = false;
            var pts = Points(0, 30, 0, -10);
            var ai = Swimmer(null);
            ai.IN_WATER = false; // full breath: it never climbs for air
            Run(1.1f); GamePlayController.AI_CONTROL = true;
            // After the last of two waypoints, 40 apart, the swimmer returns to waypoint 0 and
            // repeats.
            Equal(new[] { 0, 1, 0, 1 }, Visits(ai.transform, pts, 12));
        }

        [Fact]
        public void J28_Bullets()
        {
            var b = Add<BulletController>("controller");
            var audio = b.mainCamAudio = b.gameObject.AddComponent<AudioSource>();
            (b.bulletPrefab = Prefab(Obj("bullet"))).AddComponent<Rigidbody>();
            b.bulletSpawn1 = b.RobobulletSpawn = At("gun", 1, 0).transform;
            b.bulletSpawnFLY = At("flygun", 3, 0).transform;
            b.bulletSpawnFLY.rotation = Quaternion.Euler(0, 90, 0);
            b.RoboFireBtn = Obj("fireBtn");
            var an = (b.PlayerRobot = Obj("robot")).AddComponent<Animator>();
            // Bullets are counted as Rigidbody instances; the prefab is not among them, since the
            // count is 1 after the first shot.
            Step(); int Bullets() => Object.FindObjectsOfType<Rigidbody>().Length;
            // A second FireDown without a FireUp fires nothing and plays no sound.
            b.FireDown(); b.FireDown();
            True(Bullets() == 1 && audio.oneShotCount == 1);
            // The robot shot fires a bullet, plays shoot and hides the fire button, which returns
            // within 0.1 s.
            b.FireUp(); b.RoboFireDown();
            True(Bullets() == 2 && an.currentState == "shoot" && !b.RoboFireBtn.activeSelf);
            Run(0.1f); True(b.RoboFireBtn.activeSelf);
            // FLY fire likewise ignores a second press until it is released.
            b.FLYFireDownFLY(); b.FLYFireDownFLY();
            Equal(3, Bullets());
            b.FLYFireUpFLY(); b.FLYFireDownFLY();
            var shot = Object.FindObjectsOfType<Rigidbody>()[3].transform;
            Run(0.1f); Near(V(8, 0, 0), shot.position); // 50/s along the spawner's forward (+x)
        }

        [Fact]
        public void J29_TouchAndKeyboardControls()
        {
            var cam = Add<Camera>("cam");
            cam.tag = "MainCamera"; cam.transform.rotation = Quaternion.Euler(30, 90, 0);
            var four = Add<FourWayController>("four").transform;
            var origin = Add<RotateCamera>("rotator").OriginTransform = Obj("origin").transform;
            var pl = Add<Platformer2DUserControl>("platformer").GetComponent<PlatformerCharacter2D>();
            var kb = Add<keyboardControl>("keys"); kb.awi = Obj("shared");
            // On start, the instance's awi is copied into the static awi1.
            Run(0.1f); Equal(kb.awi, keyboardControl.awi1);
            Input.SetAxis("Horizontal", 0.9f); Input.SetAxis("Vertical", 0.4f);
            // With Horizontal 0.9 and Vertical 0.4, only the horizontal move shows: exactly one
            // unit along -z and nothing along +x.
            Run(1f); Near(V(0, 0, -1), four.position); // this camera's right, flattened: -z
            // The same second turns origin to 13.5 degrees of yaw and moves the platformer to x 9.
            Equal(13.5f, origin.eulerAngles.y, 3);
            Equal(9, pl.transform.position.x, 3);
            Input.SetButton("Jump", true);
            int jumps = 0;
            // Counts take-offs, meaning steps from grounded to airborne; holding Jump for 100
            // steps gives one jump, and it ends back on y 0.
            for (int i = 0; i < 100; i++) { bool was = pl.m_Grounded; Step(); if (was && !pl.m_Grounded) jumps++; }
            True(jumps == 1 && pl.transform.position.y == 0);
            Input.SetAxis("Horizontal", 0); Input.SetAxis("Vertical", 1);
            var at = four.position; Run(1f); Near(at + V(1, 0, 0), four.position); // forward, flattened: +x
        }

        [Fact]
        public void J30_Effects()
        {
            CFX_Demo_RotateCamera.rotating = true;
            var cam = At("cam", 10, 0);
            cam.tag = "MainCamera"; cam.AddComponent<Camera>();
            cam.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = Obj("center").transform;
            // The effect stops after 0.5 s; its translator moves it 2 units a second, so it is at
            // z 0.8 after 0.4 s.
            var fx = Add<CFX_AutoStopLoopedEffect>("fx"); fx.effectDuration = 0.5f;
            var ps = fx.GetComponent<ParticleSystem>();
            var tr = fx.gameObject.AddComponent<CFX_Demo_Translate>(); tr.speed = 2;
            var rd = Add<CFX_Demo_RandomDir>("dir");
            rd.min = V(10, 20, 30); rd.max = V(20, 40, 60);
            var bb = Add<CameraFacingBillBoard>("board");
            var rend = Add<MeshRenderer>("painted");
            rend.sharedMaterials = new[] { paint, paint };
            var cc = rend.gameObject.AddComponent<colorChange>(); cc.index = 1;
            Run(0.4f); var e = rd.transform.eulerAngles;
            True(e.x >= 10 && e.x <= 20 && e.y >= 20 && e.y <= 40 && e.z >= 30 && e.z <= 60);
            True(ps.isPlaying);
            Equal(0.8f, fx.transform.position.z, 3);
            Run(0.2f); False(ps.isPlaying || tr.enabled);
            // 0.6 s at 30 degrees a second: 10 cos 18° ≈ 9.5106 and −10 sin 18° ≈ −3.0902.
            Near(V(9.5106f, 0, -3.0902f), cam.transform.position); // 18 degrees around the center
            // With rotating off the camera holds still, and the stopped effect no longer moves
            // either.
            CFX_Demo_RotateCamera.rotating = false;
            var at = cam.transform.position; var z = fx.transform.position.z;
            Step(); True(at == cam.transform.position && z == fx.transform.position.z);
            // The billboard copies the camera's rotation, and colorChange recolours its own copy
            // of material slot 1.
            True(cam.transform.rotation == bb.transform.rotation);
            True(cc.newMat == rend.materials[1] && cc.newMat.color != Color.white && paint.color == Color.white);

            var gz = At("gizmo", 1, 3).AddComponent<GizmoObject>();
            gz.GColor = Color.red; gz.GSize = 2;
            // OnDrawGizmos draws, in GColor, a ray from the object's position along (0, 0, 0.5)
            // and a cube with side GSize at that position.
            gz.SendMessage("OnDrawGizmos");
            True(Gizmos.lastRayFrom == V(1, 0, 3) && Gizmos.lastRayDirection == V(0, 0, 0.5f) && Gizmos.lastRayColor == Color.red);
            True(Gizmos.lastCubeCenter == V(1, 0, 3) && Gizmos.lastCubeSize == V(2, 2, 2));
        }

        [Fact]
        public void J31_SavedProgress()
        {
            // All four saved values start at 0 and read back as written.
            Equal(0, playerPrefz.getCurrentLevel() + playerPrefz.getCar() + playerPrefz.getRIM() + playerPrefz.getPaintJob());
            playerPrefz.setCurrentLevel(3); playerPrefz.setCar(2); playerPrefz.setRIM(1); playerPrefz.setPaintJob(4);
            Equal(new[] { 3, 2, 1, 4 }, new[] { playerPrefz.getCurrentLevel(), playerPrefz.getCar(), playerPrefz.getRIM(), playerPrefz.getPaintJob() });
        }

        [Fact]
        public void J32_Ads()
        {
            var logs = new List<string>();
            Application.LogCallback log = (c, st, t) => logs.Add(c);
            Application.logMessageReceived += log;
            var gc = GC();
            // ShowBanner, showInterstitialGpEnd and a win together log hide and show calls for 8
            // and two isLoaded checks for 3 answered false, but no show call for 3.
            Step(); AdsManagerZ.ShowBanner(); AdsManagerZ.showInterstitialGpEnd();
            gc.Win();
            Application.logMessageReceived -= log;
            Contains("Appodeal: hide 8", logs); Contains("Appodeal: show 8 -> no ad loaded", logs);
            Equal(2, logs.FindAll(l => l == "Appodeal: isLoaded 3 -> false").Count);
            DoesNotContain("Appodeal: show 3 -> no ad loaded", logs);
            True(Shown(gc, 2));
        }
    }
}
