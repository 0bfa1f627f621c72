/*
 * Runs one level of the game: on Start it resets the shared static flags, reads the current and
 * highest unlocked level from PlayerPrefs, enables only that level's object under levelObjects and
 * moves PLAYER to that level's spawn point. Other scripts then report progress through public
 * methods (enemyKilledInfo, CheckWin, GOT_POINT, evadeTextShow), which end in Win, Failed, Crashed
 * or END_CHECKPOINTS_LEVEL_COMPLETE. Each ending plays a sound, opens one child of allPanels and
 * hides the controls; most also freeze time. Win and a rank-1 checkpoint finish add 200 to both
 * cash keys and unlock the next level only when the highest unlocked level was played.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Spawn points indexed by lvlNo - 1, so level 3 uses positions[2]; there must be one per
    /// level.
    /// </summary>
    public GameObject[] positions;
    public GameObject PLAYER;
    public Text remainiingEnemies;
    /// <summary>
    /// 1-based level number read from PlayerPrefs "LevelNo"; it also indexes levelObjects children
    /// and positions.
    /// </summary>
    int lvlNo;
    int unLockedLvl;
    /// <summary>
    /// Result panels are chosen by child index: 1 fail, 2 win, 4 checkpoint end, 5 crash; the evade
    /// panel is found by its name.
    /// </summary>
    public GameObject allPanels;
    public GameObject levelObjects;
    public GamePlayUIController gpuiScript;
    public AudioClip failSound;
    public AudioClip winSound;
    public AudioSource mainCamAudio;
    public Text pointsText;
    public Text timeText;
    public Text failText;
    public Image starsEarned;
    public static float distance;
    int ntime;
    float myTime;
    int coin;
    public static int transformToRobo = 0;
    public static int carobotsTransported = 0;
    public static int noOfTimesTruckDestroyed = 0;
    public static bool attackersBIKE = false;
    public static bool attackersCAR = false;
    public static bool attackersBUS = false;
    public static bool FLYMODE = false;
    public static int ENEMIES_DEAD = 0;
    /// <summary>
    /// Stays 100 until levelsSet replaces it with lvlNo * 2.
    /// </summary>
    int totalEnemies = 100;
    public static bool cannotReverse = false;

    public static int RINGS_COLLECTED = 0;

    public GameObject key;
    public static bool gotKey = false;
    public static int attackCount = 0;
    public GameObject WATERO;
    public static bool AI_CONTROL = false;
    public static bool PRO_CONTROL = false;
    public static float percentHealth;
    public static float percentStars;
    /// <summary>
    /// Static fields keep their values across scene loads, so these are reset on every Start;
    /// transformToRobo, AI_CONTROL and the other unlisted statics are left as they were.
    /// </summary>
    void staticAllZero()
    {
        attackersBIKE = false;
        attackersCAR = false;
        attackersBUS = false;
        FLYMODE = false;
        ENEMIES_DEAD = 0;
        totalEnemies = 100;
        cannotReverse = false;
        gotKey = false;
        attackCount = 0;
        RINGS_COLLECTED = 0;
        statics_.objective_complete = false;
        statics_.effected_main = false;
    }


    public void setNewCar(Transform car)
    {
        print("setNewCar");
        // FindObjectOfType returns null when no MapCanvasController exists, and the next line
        // would then throw.
        MapCanvasController scr = (MapCanvasController)GameObject.FindObjectOfType(typeof(MapCanvasController));
        scr.playerTransform = car;
    }

    void Awake()
    {
        AdsManagerZ.loadInterstitialGpEnd();
        // Awake runs before Start, so playerPos can rely on PLAYER being set, found by the
        // "Player" tag if not assigned.
        if (!PLAYER)
        {
            PLAYER = GameObject.FindGameObjectWithTag("Player");
        }
    }

    void Start()
    {
        print("start");
        AdsManagerZ.HideBanner();
        // Order matters: statics are reset first, Starter sets lvlNo, and playerPos and levelsSet
        // both read lvlNo.
        staticAllZero();
        Starter();

        playerPos();
        levelsSet();
    }

    public void Starter()
    {
        // GetInt returns 0 for a missing key.
        lvlNo = PlayerPrefs.GetInt("LevelNo");
        unLockedLvl = PlayerPrefs.GetInt("LevelOpen");

        // A missing LevelNo reads as 0; it is saved and taken as 1, and the scene reloads so this
        // start runs again from the saved level.
        if (lvlNo <= 0)
        {
            PlayerPrefs.SetInt("LevelNo", 1);
            lvlNo = 1;
            Application.LoadLevel(Application.loadedLevel);
        }

        // Every level object is switched off, then only child lvlNo - 1 is switched on; lvlNo must
        // not exceed childCount or GetChild throws.
        for (int i = 0; i < levelObjects.transform.childCount; i++)
        {
            levelObjects.transform.GetChild(i).gameObject.SetActive(false);
        }

        levelObjects.transform.GetChild(lvlNo - 1).gameObject.SetActive(true);
        // The result screens leave timeScale at 0, and it persists across scene loads, so it is
        // restored here.
        Time.timeScale = 1;
    }

    void offit1()
    {
        GameObject.Find("GamePlayUIController").GetComponent<GamePlayUIController>().HideControls();
    }


    public static bool miniMapLevel = true;
    public void LEVEL1_after()
    {
        LEVEL1_After.SetActive(true);
        gpuiScript.ShowControls();

    }

    /// <summary>
    /// Serializable so the box list of CURRENT_GAME can be filled in the Inspector.
    /// </summary>
    [System.Serializable]
    public class jigsaw
    {
        public Transform[] boxes;
    }
    public jigsaw CURRENT_GAME;
    /// <summary>
    /// Shows the first totalNUM boxes and marks exactly one as holding the map: with totalNUM 4 and
    /// r 2, box 2 gets true and boxes 0, 1 and 3 get false; each box needs a mapInBox on its first
    /// child.
    /// </summary>
    void JIGSAW_INIT(int totalNUM)
    {
        // Random.Range with int bounds excludes the upper bound, so any of the totalNUM boxes can
        // get the map.
        int r = Random.Range(0, totalNUM);
        for (int i = 0; i < totalNUM; i++)
        {
            CURRENT_GAME.boxes[i].gameObject.SetActive(true);
            if (i == r)
            {
                CURRENT_GAME.boxes[i].GetChild(0).GetComponent<mapInBox>().consistMap = true;
            }
            else
            {
                CURRENT_GAME.boxes[i].GetChild(0).GetComponent<mapInBox>().consistMap = false;
            }
        }
    }


    public GameObject LEVEL1_ANIM;
    public GameObject LEVEL1_After;
    public GameObject PKG_AERO;
    public GameObject MAIN_CAMERA;
    public GameObject second;
    bool rem_level = false;

    void levelsSet()
    {
        miniMapLevel = true;
        GamePlayUIController.playerMode = 1;
        gpuiScript.ShowControls();
        // Kill target grows with the level: level 3 needs 6 kills for CheckWin.
        totalEnemies = lvlNo * 2;
    }


    void Update()
    {
        if (GamePlayUIController.isStart)
        {
            // Scaled time only accumulates after the UI sets isStart, and stops once a result
            // screen sets timeScale to 0; ntime truncates, so 12.8 s shows as 12.
            myTime = myTime + Time.deltaTime;
            ntime = (int)myTime;
        }

        if (rem_level)
        {
            remainiingEnemies.text = "CheckPoints : " + RINGS_COLLECTED + "/ " + checkPoint.number_of_checkpoints;
        }

    }


    /// <summary>
    /// Finishing place for checkpoint levels; only 1 counts as a pass.
    /// </summary>
    public static int rank = 5;

    public void CheckWin()
    {
        if (ENEMIES_DEAD >= totalEnemies)
        {
            // Invoke runs on scaled time; the counter is reset so a repeated call cannot schedule
            // a second Win before the target is reached again.
            Invoke("Win", 3.0f);
            ENEMIES_DEAD = 0;
        }
    }

    public void playerPos()
    {
        PLAYER.transform.position = positions[lvlNo - 1].transform.position;
        PLAYER.transform.rotation = positions[lvlNo - 1].transform.rotation;
    }

    public void HIDEE()
    {
        gpuiScript.HideControls();
    }

    public void Win()
    {
        Debug.Log("in win");
        mainCamAudio.Stop();
        mainCamAudio.PlayOneShot(winSound);

        // Both cash totals get the same 200 points that the panel reports.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 200);
        PlayerPrefs.SetInt("LevelCash", PlayerPrefs.GetInt("LevelCash") + 200);

        allPanels.transform.GetChild(2).gameObject.SetActive(true);
        pointsText.text = "Points Earned: 200";
        timeText.text = "Time Elapsed: " + ntime.ToString() + " sec";
        gpuiScript.HideControls();
        Time.timeScale = 0;

        // Unlocks only when playing the highest open level: with LevelOpen 3, winning level 3 sets
        // it to 4, replaying level 2 changes nothing.
        if (lvlNo == unLockedLvl)
        {
            PlayerPrefs.SetInt("LevelOpen", PlayerPrefs.GetInt("LevelOpen") + 1);
        }

        // Any exception from the ad call is swallowed, so the win screen is already set up
        // regardless.
        try
        {
            AdsManagerZ.showAdSelectionId();
        }
        catch
        {
        }
    }

    public void CallFail()
    {
        // Failed runs after one second of scaled time with the generic message.
        StartCoroutine(WaitFail());
    }

    IEnumerator WaitFail()
    {
        yield return new WaitForSeconds(1.0f);
        Failed("Mission Failed");
    }

    public void Failed(string msg)
    {
        Debug.Log("in Fail");
        mainCamAudio.Stop();
        mainCamAudio.PlayOneShot(failSound);
        failText.text = msg;
        allPanels.transform.GetChild(1).gameObject.SetActive(true);
        gpuiScript.HideControls();
        AdsManagerZ.showAdSelectionId();
        // Set last, after the panel and ad calls.
        Time.timeScale = 0;
    }

    public void Crashed()
    {
        Debug.Log("in Crash");
        mainCamAudio.Stop();
        mainCamAudio.PlayOneShot(failSound);
        // Crash panel carries no message, unlike Failed.
        allPanels.transform.GetChild(5).gameObject.SetActive(true);
        gpuiScript.HideControls();
        AdsManagerZ.showAdSelectionId();
        Time.timeScale = 0;
    }

    public void showKey(Vector3 pos)
    {
        // Key appears 0.6 units above the given point.
        key.transform.position = pos + Vector3.up * 0.6f;
        key.SetActive(true);
    }

    public void surrenderW()
    {
        Invoke("Win", 6.0f);
    }

    //called by every  robot killed thing
    public void enemyKilledInfo()
    {
        // Level rules use playerPrefz.getCurrentLevel(), not lvlNo; because the checks use >=,
        // every later kill repeats the action, e.g. each kill after the third on level 3 calls
        // init again.
        ENEMIES_DEAD++;

        if (playerPrefz.getCurrentLevel() == 1 && ENEMIES_DEAD >= 1)
        {
            Failed("You were not supposed to kill any police officer NOW !");
        }

        if (playerPrefz.getCurrentLevel() == 3 && ENEMIES_DEAD >= 3)
        {
            GameObject.Find("CMPKG3").GetComponent<pkgCam3>().init();
        }

        if (playerPrefz.getCurrentLevel() == 4 && ENEMIES_DEAD >= 1)
        {
            GameObject.Find("PORTAL").GetComponent<proceed4>().init();
        }

    }

    public void NEXTXXX5()
    {
        // Forwards straight to Win.
        Win();
    }

    // status rank
    public static string checkPS = "Your rank is : 2\n\n Level FAILED !";

    public GameObject E_nextButton;
    public Text E_textPoints;
    public Text E_textEnd;
    public GameObject E_mainCamera;
    public void END_CHECKPOINTS_LEVEL_COMPLETE()
    {
        mainCamAudio.Stop();
        mainCamAudio.PlayOneShot(winSound);
        gpuiScript.HideControls();
        // Hidden first so the next button shows only on a pass.
        E_nextButton.SetActive(false);

        if (rank == 1)
        {
            E_nextButton.SetActive(true);
            E_textPoints.gameObject.SetActive(true);

            checkPS = "Your rank is : 1\n\n Level PASSED !";
            E_textEnd.text = checkPS;

            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 200);
            PlayerPrefs.SetInt("LevelCash", PlayerPrefs.GetInt("LevelCash") + 200);
            pointsText.text = "Points Earned: 200";
            if (lvlNo == unLockedLvl)
            {
                PlayerPrefs.SetInt("LevelOpen", PlayerPrefs.GetInt("LevelOpen") + 1);
            }
        }
        else
        {
            E_textPoints.gameObject.SetActive(false);

            // For rank 3 this reads "Your rank is : 3" then "You Lose !"; no cash or unlock is
            // given and timeScale is left unchanged.
            checkPS = "Your rank is : " + rank + "\n\n You Lose !";
            E_textEnd.text = checkPS;
        }


        allPanels.transform.GetChild(4).gameObject.SetActive(true);


        // Clearing the target stops the camera following the vehicle.
        E_mainCamera.GetComponent<VehicleCamera>().target = null;
        try
        {
            AdsManagerZ.ShowBanner();
            AdsManagerZ.showInterstitialGpEnd();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Only BPwithdraw is read here, by GOT_POINT, as a flag that a point has been reached.
    /// </summary>
    public int BPwithdraw;
    public int BPdeposit;
    public int BPtransfer;
    public int BPmeeting;

    public void evadeTextShow()
    {
        // Level 4 treats evading as winning; other levels show the Evade panel briefly.
        if (playerPrefz.getCurrentLevel() == 4)
        {
            Win();
        }
        else
        {
            gpuiScript.HideControls();
            evadePanel = allPanels.transform.Find("Evade").gameObject;
            if (playerPrefz.getCurrentLevel() == 3)
            {
                evadePanel.transform.GetChild(0).GetComponent<Text>().text = "Reach to the safe destination shown in map!";

                GameObject.Find("level3").transform.GetChild(0).gameObject.SetActive(true);
            }

            iTween.ScaleTo(evadePanel, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBounce, "isLocal", true));

            // WaitForSeconds runs on scaled time, so the 0.3 s wait lasts about 3 real seconds at
            // this speed.
            Time.timeScale = 0.1f;
            StartCoroutine(nextEvadeC());

        }
    }

    GameObject evadePanel;
    IEnumerator nextEvadeC()
    {
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 1;
        // Restores normal speed and controls, marks the objective done, then shrinks the panel
        // away.
        statics_.objective_complete = true;
        gpuiScript.ShowControls();
        iTween.ScaleTo(evadePanel, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "isLocal", true));
    }

    public void GOT_POINT()
    {
        int cl = playerPrefz.getCurrentLevel();
        // Level 1 ends with a win; level 2 instead enables the first child of its own level
        // object, index cl - 1 = 1.
        if (cl == 1 && BPwithdraw > 0)
        {
            //LEVEL 1  CLEAR
            Win();
        }

        if (cl == 2 && BPwithdraw > 0)
        {
            //STEP 2 START
            levelObjects.transform.GetChild(cl - 1).GetChild(0).gameObject.SetActive(true);
        }

       
    }
}
