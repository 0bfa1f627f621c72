/*
 * Runs whole scenes through the test engine and checks each player job by what ends up on screen:
 * the level briefing, garage car choice, unlocking and paint, level start, the win, fail and crash
 * panels, and the ATM keypad flows. Each test loads a scene, advances time with Engine.Step or
 * Engine.Run, calls the scene's handlers directly and inspects objects looked up by name through
 * F, On, Txt and Field. A handler added in the constructor and removed in Dispose gathers log
 * messages into log, so checks on Appodeal log lines see only the current test's output. The ATM
 * tests share one order: Atm opens the keypad, Keys enters and submits, then a wait before the
 * next panel.
 */
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Scenes = Example.Scenes;

namespace Game.Tests
{
    public class SceneJobsTests : GameTest, IDisposable
    {
        /// <summary>
        /// Holds the text of each Unity log message raised while this instance lives; xUnit creates
        /// a new instance for every test, so the list starts empty each time.
        /// </summary>
        readonly List<string> log = new List<string>();

        public SceneJobsTests() { Application.logMessageReceived += Log; }
        /// <summary>
        /// logMessageReceived is a static event, so without this removal a finished test's handler
        /// would keep collecting later tests' messages.
        /// </summary>
        public void Dispose() { Application.logMessageReceived -= Log; }
        /// <summary>
        /// Stack trace and log type are dropped, so tests match whole message strings exactly.
        /// </summary>
        void Log(string msg, string trace, LogType type) { log.Add(msg); }

        static GameObject F(string name) { return Scenes.Find(name); }
        /// <summary>
        /// Uses activeInHierarchy, so an object whose own flag is on still reads as off when any
        /// parent is inactive.
        /// </summary>
        static bool On(string name) { return F(name).activeInHierarchy; }
        static string Txt(string name) { return F(name).GetComponent<Text>().text; }
        static string Field(string name) { return F(name).GetComponent<InputField>().text; }

        /// <summary>
        /// Steps once after the load, so the returned Garage_setting is read after that first step
        /// rather than straight after the load.
        /// </summary>
        static Garage_setting Garage()
        {
            Scenes.Load("Garage");
            Engine.Step();
            return F("Garage").GetComponent<Garage_setting>();
        }

        static GamePlayController Play(int level)
        {
            // LevelNo has to be written before Scenes.Load; J06 shows that the active level child
            // and the player's start position follow it.
            PlayerPrefs.SetInt("LevelNo", level);
            Scenes.Load("Game_Play");
            Engine.Step();
            return F("GameController").GetComponent<GamePlayController>();
        }

        // The ATM of level N with its keypad up (1.75 s after showControls).
        static ATM_CONTROLLER Atm(int level)
        {
            Play(level);
            var atm = F("ATM").GetComponent<ATM_CONTROLLER>();
            atm.showControls();
            // 1.8 s clears the 1.75 s keypad delay; J09 finds canvasKeypad still off at 1.7 s and
            // on 0.1 s later.
            Engine.Run(1.8f);
            return atm;
        }

        // Keypad buttons: digits, then submit (101) unless told not to.
        static void Keys(string digits, bool submit = true)
        {
            // Each char becomes its digit by subtracting '0', so "1211" sends 1, 2, 1, 1. Besides
            // 101 for submit, the tests send 100 to delete the last digit, and Keys("") sends only
            // the submit.
            var pad = F("canvas_atm").GetComponent<canvas_atm>();
            foreach (char c in digits) pad.func_num(c - '0');
            if (submit) pad.func_num(101);
        }

        static int ShownCar()
        {
            // Only the first three children of CAR_ are checked; the count assertion fails the
            // test when no car or more than one car is shown, not only when the wrong car is.
            var cars = F("CAR_").transform;
            int shown = -1, count = 0;
            for (int i = 0; i < 3; i++)
                if (cars.GetChild(i).gameObject.activeSelf) { shown = i; count++; }
            Assert.Equal(1, count);
            return shown;
        }

        [Fact]
        public void J01_Briefing()
        {
            PlayerPrefs.SetInt("LevelNo", 3);
            Scenes.Load("Briefing");
            Engine.Step();
            // The first step after loading the briefing has already logged the Appodeal show call
            // for 8 with no ad loaded.
            Assert.Contains("Appodeal: show 8 -> no ad loaded", log);
            var text = F("MissionText").GetComponent<Text>();
            Engine.Run(1.1f);
            Assert.True(On("MissionPanel"));
            // The mission text types itself out: one second later it is exactly 10 characters
            // longer, and three seconds after that it holds the whole two-line message with a CRLF
            // break.
            int typed = text.text.Length;
            Engine.Run(1f);
            Assert.Equal(typed + 10, text.text.Length);
            Engine.Run(3f);
            Assert.Equal("Level 3\r\nDestroy all the enemies cars!", text.text);

            // OK swaps the mission panel for the loading panel and logs the matching Appodeal hide
            // call for 8.
            F("AnimSceneController").GetComponent<AnimSceneController>().OnButtonOK();
            Assert.False(On("MissionPanel"));
            Assert.True(On("LoadingPanel"));
            Assert.Contains("Appodeal: hide 8", log);
            Engine.Run(0.5f);
            // The fade-in stops adding 0.075 a frame once alpha reaches 1.
            float alpha = F("FadePanel").GetComponent<Image>().color.a;
            Assert.InRange(alpha, 1f, 1.075f);
            Engine.Run(1.1f);
            Assert.False(On("FadePanel"));
            // Counting from OnButtonOK: at 0.5 + 1.1 + 3.3 = 4.9 s the scene is still Briefing,
            // and by 5.1 s Game_Play is active, which pins the scene change between those two
            // times.
            Engine.Run(3.3f);
            Assert.Equal("Briefing", Engine.ActiveScene);
            Engine.Run(0.2f);
            Assert.Equal("Game_Play", Engine.ActiveScene);

            // Level 11 shows the mission panel after 3 s but leaves its text empty, unlike level
            // 3.
            PlayerPrefs.SetInt("LevelNo", 11);
            Scenes.Load("Briefing");
            Engine.Run(3f);
            Assert.True(On("MissionPanel"));
            Assert.Equal("", Txt("MissionText"));
        }

        [Fact]
        public void J02_GarageCarChoice()
        {
            var g = Garage();
            Assert.Equal(0, ShownCar());
            Assert.True(On("next_button"));
            // Left from car 0 wraps round to car 2, saves it as the chosen car and sets the three
            // stat bars from that car's values; car 2 shows video_button instead of next_button,
            // the state J03 shows for a car whose unlockCars entry is false.
            g.left();
            Assert.Equal(2, ShownCar());
            Assert.Equal(2, playerPrefz.getCar());
            Assert.Equal(0.8f, g.engine_.fillAmount);
            Assert.Equal(0.9f, g.speed_.fillAmount);
            Assert.Equal(0.7f, g.steering_.fillAmount);
            Assert.True(On("video_button"));
            Assert.False(On("next_button"));
            // Right from car 2 wraps to car 0, and one more step reaches car 1 with its own engine
            // value of 0.6.
            g.right();
            Assert.Equal(0, ShownCar());
            g.right();
            Assert.Equal(1, ShownCar());
            Assert.Equal(1, playerPrefz.getCar());
            Assert.Equal(0.6f, g.engine_.fillAmount);
        }

        [Fact]
        public void J03_CarUnlockByVideo()
        {
            var g = Garage();
            g.right();
            // ShowVideo on its own unlocks nothing, even after a second.
            g.ShowVideo();
            Engine.Run(1f);
            Assert.True(On("video_button"));
            Assert.False(playerPrefz.unlockCars[1]);

            ((IRewardedVideoAdListener)adsController.instance).onRewardedVideoFinished(1, "car");
            Assert.True(playerPrefz.unlockCars[1]);
            Assert.False(playerPrefz.unlockCars[2]);
            Assert.True(On("next_button"));
            Assert.False(On("video_button"));
            // Reloading the garage scene leaves unlockCars[1] set.
            Garage(); // back in the garage, the car stays unlocked
            Assert.True(playerPrefz.unlockCars[1]);
        }

        [Fact]
        public void J04_PaintAndRims()
        {
            var g = Garage();
            // next moves from the car page to the customisation page and hides setting1 and the
            // left arrow; its three paint swatches show red, blue and green in that order.
            g.next();
            Assert.True(On("setting2"));
            Assert.False(On("setting1"));
            Assert.False(On("leftB"));
            Color[] palette = { Color.red, Color.blue, Color.green };
            for (int i = 0; i < 3; i++)
                Assert.Equal(palette[i], F("paint" + i).GetComponent<Image>().color);

            // paint_j(1) gives the body material swatch 1's colour and saves 1 as the paint job.
            g.paint_j(1);
            Assert.Equal(Color.blue, F("_body").GetComponent<Renderer>().sharedMaterial.color);
            Assert.Equal(1, playerPrefz.getPaintJob());
            // tyre_j(3) saves rim 3 and, on every object tagged _wheel, leaves only child 3 of the
            // five rim children active.
            g.tyre_j(3);
            Assert.Equal(3, playerPrefz.getRIM());
            foreach (var w in GameObject.FindGameObjectsWithTag("_wheel"))
                for (int r = 0; r < 5; r++)
                    Assert.Equal(r == 3, w.transform.GetChild(r).gameObject.activeSelf);

            g.back();
            Assert.True(On("setting1"));
            Assert.False(On("setting2"));
            // Two nexts from the first page reach mainCanvas, and by then an Appodeal isLoaded
            // query for 3 has been logged with a false answer.
            g.next();
            g.next();
            Assert.True(On("mainCanvas"));
            Assert.Contains("Appodeal: isLoaded 3 -> false", log);
        }

        [Fact]
        public void J06_LevelStart()
        {
            // Loaded without a step and with LevelNo unset: the GameController component fetched
            // before the first step converts to false after it, yet an object named GameController
            // still exists and the current level reads 1.
            Scenes.Load("Game_Play");
            var first = F("GameController").GetComponent<GamePlayController>();
            Engine.Step();
            Assert.Equal(1, playerPrefz.getCurrentLevel());
            Assert.False(first);
            Assert.NotNull(F("GameController"));

            var gpc = Play(4);
            var levels = F("levelObjects").transform;
            // Level 4 turns on only child index 3 of the ten level objects, since levels count
            // from 1 and children from 0, and places the player at position4 in foot mode.
            for (int i = 0; i < 10; i++)
                Assert.Equal(i == 3, levels.GetChild(i).gameObject.activeSelf);
            Assert.Equal(F("position4").transform.position, F("Player").transform.position);
            Assert.True(On("FootControls"));
            Assert.False(On("CarControls"));
            Assert.False(On("AtmControls"));

            // 2.5 s started, then 2 s with the controls hidden: the win shows 2 s.
            Engine.Run(2.5f);
            gpc.gpuiScript.HideControls();
            Engine.Run(2f);
            gpc.Win();
            Assert.Equal("Time Elapsed: 2 sec", Txt("timeText"));
        }

        [Fact]
        public void J07_WinFailCrash()
        {
            PlayerPrefs.SetInt("LevelOpen", 2);
            PlayerPrefs.SetInt("TotalCash", 100);
            var gpc = Play(2);
            // An enemy wreck counts and checks: level 2 needs 4.
            for (int i = 0; i < 4; i++)
            {
                GamePlayController.ENEMIES_DEAD++;
                gpc.CheckWin();
            }
            // The win panel appears between 2.9 and 3.1 s after the fourth check. By then
            // TotalCash has gone from 100 to 300 and LevelOpen from 2 to 3, because level 2 was
            // the highest open level; timeScale is 0 and the foot controls are hidden.
            Engine.Run(2.9f);
            Assert.False(On("WinPanel"));
            Engine.Run(0.2f);
            Assert.True(On("WinPanel"));
            Assert.Equal(300, PlayerPrefs.GetInt("TotalCash"));
            Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
            Assert.Equal("Time Elapsed: 3 sec", Txt("timeText"));
            Assert.Equal(0f, Time.timeScale);
            Assert.False(On("FootControls"));

            // The win left timeScale at 0, so it is set back to 1 before each of the next two
            // outcomes; the fail panel waits between 0.9 and 1.1 s, while the crash panel shows at
            // once.
            Time.timeScale = 1;
            gpc.CallFail();
            Engine.Run(0.9f);
            Assert.False(On("FailPanel"));
            Engine.Run(0.2f);
            Assert.True(On("FailPanel"));
            Assert.Equal("Mission Failed", Txt("failText"));
            Assert.Equal(0f, Time.timeScale);

            Time.timeScale = 1;
            gpc.Crashed();
            Assert.True(On("CrashPanel"));
            Assert.Equal("You crashed!", Txt("crashText"));
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void J09_AtmPin()
        {
            Play(1);
            var atm = F("ATM").GetComponent<ATM_CONTROLLER>();
            atm.showControls();
            // showControls switches to player mode 3 and shows the ATM controls at once; the card
            // reaches local z 0.788 by 1.7 s, and the keypad follows within the next 0.1 s. Level
            // 1's hint PIN is 1211.
            Assert.Equal(3, GamePlayUIController.playerMode);
            Assert.True(On("AtmControls"));
            Engine.Run(1.7f);
            Assert.Equal(0.788f, atm.card.transform.localPosition.z, 3);
            Assert.True(On("atm_pin"));
            Assert.False(On("canvasKeypad"));
            Engine.Run(0.1f);
            Assert.True(On("canvasKeypad"));
            Assert.Equal("1211", Txt("HintPin"));

            // All five digits are accepted, and delete code 100 removes only the last one, leaving
            // 1211 for the submit.
            Keys("12113", false);
            F("canvas_atm").GetComponent<canvas_atm>().func_num(100);
            Assert.Equal("1211", Field("pinField"));
            Keys("");
            // The correct PIN opens atm_menu within 1.3 s and hides the PIN page, the keypad and
            // the error text.
            Engine.Run(1.3f);
            Assert.True(On("atm_menu"));
            Assert.False(On("atm_pin"));
            Assert.False(On("canvasKeypad"));
            Assert.False(On("wrongPinText"));
        }

        [Fact]
        public void J10_AtmWithdraw()
        {
            Atm(1);
            Keys("1211");
            Engine.Run(1.3f);
            // Panel 0 is the withdraw screen; after 2 s its keypad takes 500, the smallest amount
            // AtmWithdrawRefusals lets through, and the cash stack appears and slides to local z
            // 0.713.
            F("ATM").GetComponent<ATM_CONTROLLER>().InnerPanels(0);
            Assert.True(On("withdraw"));
            Engine.Run(2f);
            Keys("500");
            Assert.True(On("stackCash"));
            Engine.Run(2f);
            Assert.Equal(0.713f, F("stackCash").transform.localPosition.z, 3);

            Input.mousePosition = new Vector3(640, 360, 0);
            Time.timeScale = 0.5f; // this frame has no physics step
            // A click at screen point (640, 360) held for one step takes the cash: the stack
            // hides, BPwithdraw becomes 1 and the level is won, leaving TotalCash at 200 although
            // this test sets no cash.
            Input.SetMouseButton(0, true);
            Engine.Step();
            Input.SetMouseButton(0, false);
            Assert.False(On("stackCash"));
            Assert.Equal(1, F("GameController").GetComponent<GamePlayController>().BPwithdraw);
            Assert.True(On("WinPanel"));
            Assert.Equal(200, PlayerPrefs.GetInt("TotalCash"));
        }

        [Fact]
        public void J11_AtmBalanceTransferDepositExit()
        {
            // Level 3 accepts PIN 1111, the PIN that level 1 rejects, and its balance screen reads
            // 30000.
            var atm = Atm(3);
            Keys("1111");
            Engine.Run(1.3f);
            atm.InnerPanels(1);
            Assert.Equal("30000", Field("balance_amount"));

            // Transfer runs in two steps: a four-digit account moves step 1 on to step 2, then an
            // amount of 700 finishes it and hides the keypad.
            atm.InnerPanels(2);
            Assert.True(On("transfer_step1"));
            Assert.False(On("transfer_step2"));
            Engine.Run(2f);
            Keys("1234");
            Assert.Equal("1234", Field("transfer_account"));
            Assert.False(On("transfer_step1"));
            Assert.True(On("transfer_step2"));
            Engine.Run(2f);
            Keys("700");
            Assert.True(On("transfer_done"));
            Assert.False(On("canvasKeypad"));

            // Deposit panel 3 takes 600, shows the incoming cash stack and turns on deposit_done
            // between 1.9 and 2.1 s later.
            atm.InnerPanels(3);
            Engine.Run(2f);
            Keys("600");
            Assert.True(On("stackCash_in"));
            Engine.Run(1.9f);
            Assert.False(On("deposit_done"));
            Engine.Run(0.2f);
            Assert.True(On("deposit_done"));

            atm.InnerPanels(100);
            Assert.True(On("atm_menu"));
            Assert.False(On("deposit"));

            // Leaving the ATM restores player mode 1 and the foot controls, turns off the hint,
            // the camera screen and the ATM controls, and puts the ATM back to idle.
            atm.exitButton();
            Assert.Equal(1, GamePlayUIController.playerMode);
            Assert.True(On("FootControls"));
            Assert.False(On("AtmControls"));
            Assert.False(On("HINT_C"));
            Assert.False(On("camera_screen"));
            Assert.True(On("atm_idle"));
        }

        [Fact]
        public void AtmWrongPinAndEmptyDelete()
        {
            var pad = Atm(1).canvas_;
            // Delete on an empty PIN field leaves it empty.
            pad.func_num(100);
            Assert.Equal("", Field("pinField"));
            // A wrong PIN shows its message for between 1.4 and 1.6 s, and 3.1 s after the submit
            // the PIN page is still up with no menu.
            Keys("1111");
            Assert.True(On("wrongPinText"));
            Assert.Equal("wrong pin!", Txt("wrongPinText"));
            Engine.Run(1.4f);
            Assert.True(On("wrongPinText"));
            Engine.Run(0.2f);
            Assert.False(On("wrongPinText"));
            Engine.Run(1.5f);
            Assert.True(On("atm_pin"));
            Assert.False(On("atm_menu"));
        }

        [Fact]
        public void AtmWithdrawRefusals()
        {
            var atm = Atm(1);
            Keys("1211");
            Engine.Run(1.3f);
            atm.InnerPanels(0);
            Engine.Run(2f);
            // 499 is refused with the minimum-amount message, which hides again by 1.6 s.
            Keys("499");
            Assert.Equal("sorry ,enter value more than or equal to 500!", Txt("wrongPinText"));
            Assert.True(On("wrongPinText"));
            Engine.Run(1.6f);
            Assert.False(On("wrongPinText"));

            // Three deletes clear the three digits of 499 before the next amount is typed.
            for (int i = 0; i < 3; i++) atm.canvas_.func_num(100);
            // 50001 is refused for lack of balance; the message is gone after 2.5 s, and no cash
            // stack appears.
            Keys("50001");
            Assert.Equal("sorry , you do not have sufficient balance", Txt("wrongPinText"));
            Assert.True(On("wrongPinText"));
            Engine.Run(2.5f);
            Assert.False(On("wrongPinText"));
            Assert.False(On("stackCash"));
        }

        [Fact]
        public void WinUnlocksOnlyFromHighestLevel()
        {
            PlayerPrefs.SetInt("LevelOpen", 5);
            // With LevelOpen at 5, winning level 2 leaves it at 5 while still showing the win
            // panel, unlike J07, where winning the highest open level raised it.
            Play(2).Win();
            Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
            Assert.True(On("WinPanel"));
        }
    }
}
