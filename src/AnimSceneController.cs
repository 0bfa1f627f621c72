/*
 * Runs the intro scene before gameplay. Awake sets the ambient light from the serialized colors
 * and points the follow camera at camRef1. About a second after Start, a per-level mission message
 * is typed one character at a time, with a sound on each step. Pressing OK clears the message,
 * starts a fade, shows the loading panel and loads the Game_Play scene five seconds later. Update
 * moves the fade panel's alpha toward opaque while isFade is set and back toward clear otherwise,
 * and StartFade switches that flag on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimSceneController : MonoBehaviour
{

    /// <summary>
    /// Serialized so the day and night RGBA values can be set in the Inspector. The fields are
    /// declared r, b, g, a, but Awake passes them to Color by name in r, g, b, a order.
    /// </summary>
    [System.Serializable]
    public class AmbientColors
    {
        [System.Serializable]
        public class ColorDay
        {
            public float r1, b1, g1, a1;
        }
        [System.Serializable]
        public class ColorNight
        {
            public float r2, b2, g2, a2;
        }

        public ColorDay colorDay;
        public ColorNight colorNight;
    }
    public AmbientColors ambientColors;

    public GameObject mainCamera;
    public Transform camRef1, camRef2, camRef3;
    public GameObject missionPanel, fadePanel, loadingPanel;
    public Text missionText;
    public string mission1;
    public AudioClip clip;
    public AudioClip btnPress;
    public bool isMissionTyping;
    public bool isFade;

    /// <summary>
    /// Level number. Awake and Start read it from the "LevelNo" pref, and Starter replaces it with
    /// playerPrefz.getCurrentLevel().
    /// </summary>
    int lvlNo;


    void Awake()
    {
        PlayerPrefs.SetInt("Mode", 0);
        lvlNo = PlayerPrefs.GetInt("LevelNo");
        if (PlayerPrefs.GetInt("Mode") == 1)
        {
            RenderSettings.ambientLight = new Color(ambientColors.colorNight.r2,
           ambientColors.colorNight.g2, ambientColors.colorNight.b2, ambientColors.colorNight.a2);
        }
        else if (PlayerPrefs.GetInt("Mode") == 0)
        {
            // Both branches only log the level number; the day color below is applied either way.
            if (lvlNo == 3 || lvlNo == 4 || lvlNo == 7 || lvlNo == 8)
            {
                Debug.Log("Day1 :" + lvlNo);
            }
            else
            {
                Debug.Log("Day2 :" + lvlNo);
            }

            RenderSettings.ambientLight = new Color(ambientColors.colorDay.r1, ambientColors.colorDay.g1,
       ambientColors.colorDay.b1, ambientColors.colorDay.a1);
        }
        // Set in Awake so the camera frames camRef1 from the first frame.
        mainCamera.transform.GetComponent<SmoothFollow>().SetTarget(camRef1);

    }
    // Use this for initialization
    void Start()
    {
        AdsManagerZ.ShowBanner();
        lvlNo = PlayerPrefs.GetInt("LevelNo");
        
        // WaitForSeconds and Invoke run on scaled time, so a time scale of 0 left over here would
        // stall the intro and the scene load.
        Time.timeScale = 1f;
        StartCoroutine(CamSwitch());

    }

    IEnumerator CamSwitch()
    {
        // The mission panel appears about 1.05 s after Start: 0.75 s from this wait plus 0.3 s
        // from the Invoke.
        yield return new WaitForSeconds(0.75f);
        Invoke("Starter", 0.3f);
    }

    /// <summary>
    /// Picks the text for levels 1 to 10 and starts typing it. For any other level the panel and
    /// text object are still shown, but nothing is typed.
    /// </summary>
    public void Starter()
    {
        missionPanel.SetActive(true);
        missionText.gameObject.SetActive(true);
        lvlNo = playerPrefz.getCurrentLevel();
        if (lvlNo == 1)
        {
            mission1 = "Level 1\r\nDestroy all the enemies cars!";
            // At 0.1 s per character, the 38-character level 1 message takes about 3.8 s to type.
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 2)
        {
            mission1 = "Level 2\r\nDestroy all the enemies cars!";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 3)
        {
            mission1 = "Level 3\r\nDestroy all the enemies cars!";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 4)
        {
            mission1 = "Level 4\r\nDestroy all the enemies cars!";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 5)
        {
            mission1 = "Level 5\r\nDestroy all the enemies cars!";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 6)
        {
            mission1 = "Level 6\r\nDestroy six enemy Drone Bikes or robots to win the level.";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 7)
        {
            mission1 = "Level 7\r\nDestroy seven enemy Drone Bikes or robots to win the level.";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 8)
        {
            mission1 = "Level 8\r\nDestroy seven enemy Drone Bikes or robots to win the level.";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 9)
        {
            mission1 = "Level 9\r\nDestroy seven enemy Drone Bikes or robots to win the level.";
            StartMissionMessage(0.1f, mission1);
        }
        if (lvlNo == 10)
        {
            mission1 = "Level 10\r\nDestroy eight enemy Drone Bikes or robots to win the level.";
            StartMissionMessage(0.1f, mission1);
        }
    }

    /// <summary>
    /// Stops any running typing and starts over; letterIndex is not reset, so a second call
    /// continues from the old position.
    /// </summary>
    public void StartMissionMessage(float showtime, string str)
    {
        // Stops every coroutine on this component, including a running StartFade or CamSwitch, not
        // only an earlier typing chain.
        StopAllCoroutines();
        isMissionTyping = false;
        StartCoroutine(MissionCorutine(showtime, str));
    }

    /// <summary>
    /// Each pass waits t, plays the clip, adds one character, then starts a fresh copy of itself.
    /// The copy started after isMissionTyping turns true skips its body, which ends the chain.
    /// </summary>
    IEnumerator MissionCorutine(float t, string str)
    {
        if (isMissionTyping == false)
        {
            yield return new WaitForSeconds(t);
            // Requires an AudioSource on this same GameObject.
            this.GetComponent<AudioSource>().PlayOneShot(clip);
            missionOne(str);
            StartCoroutine(MissionCorutine(t, str));
        }
    }

    int letterIndex;
    /// <summary>
    /// Adds one character from mission1 per call and advances letterIndex. Once the index reaches
    /// the string's length it raises isMissionTyping, which ends MissionCorutine's chain.
    /// </summary>
    public void missionOne(string st)
    {
        if (letterIndex < st.Length)
        {
            missionText.text = missionText.text + mission1[letterIndex];
            letterIndex++;
        }
        else
        {
            isMissionTyping = true;
        }

    }

    public void OnButtonOK()
    {
        this.GetComponent<AudioSource>().PlayOneShot(btnPress);
        Time.timeScale = 1f;
        // Typing is stopped before OnFade, so the fade coroutine started next is not cut off.
        StopAllCoroutines();
        missionText.text = string.Empty;
        missionPanel.SetActive(false);
        missionText.gameObject.SetActive(false);
        OnFade();

        loadingPanel.SetActive(true);
        AdsManagerZ.HideBanner();
        // Invoke uses scaled time, which is why the time scale is reset to 1 just above.
        Invoke("loadLevel1", 5f);

    }

    void loadLevel1()
    {
        Application.LoadLevel("Game_Play");
    }
    /// <summary>
    /// Alpha changes per frame, not per second, so fade speed depends on frame rate. At 60 fps,
    /// fading in by 0.075 reaches 1 in about 14 frames, and fading out by 0.05 takes about 20.
    /// </summary>
    void Update()
    {
        if (isFade)
        {
            // Image alpha is 0 to 1, so the fade-in stops adding once alpha reaches 1.
            if (fadePanel.transform.GetComponent<Image>().color.a < 1)
            {
                fadePanel.transform.GetComponent<Image>().color += new Color(0, 0, 0, 0.075f);
            }

        }
        else
        {
            if (fadePanel.transform.GetComponent<Image>().color.a > 0)
            {
                fadePanel.transform.GetComponent<Image>().color -= new Color(0, 0, 0, 0.05f);
            }
        }
    }
    public void OnFade()
    {
        StartCoroutine(StartFade());
    }

    /// <summary>
    /// Fades in for 0.55 s, fades out for 0.9 s, then hides the panel.
    /// </summary>
    IEnumerator StartFade()
    {
        fadePanel.gameObject.SetActive(true);
        isFade = true;
        yield return new WaitForSeconds(0.55f);
        isFade = false;
        yield return new WaitForSeconds(0.9f);
        fadePanel.gameObject.SetActive(false);
    }

}
