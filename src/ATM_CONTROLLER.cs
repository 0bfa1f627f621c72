/*
 * Runs an ATM minigame. Start resets the panels and shows the PIN hint for the current level.
 * showControls slides the card in, and changePanel moves from panel 0 to the PIN panel 1, then
 * afterPin moves on to the menu panel 2. InnerPanels opens the withdraw, balance, transfer or
 * deposit screens, and useKey1 points the shared canvas_ at an input field before reopening the
 * keypad. A withdrawal finishes when a mouse raycast hits the cash stack, and TASKCOMP then bumps
 * a counter on the GamePlayController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ATM_CONTROLLER : MonoBehaviour
{

    public bool startBool;
    public static bool sb_useKeypad;
    public static bool sb_usePanel;

    public canvas_atm canvas_;
    public GameObject HINT_C;
    public Text HintPin;

    public GameObject card;
    Vector3 init_card;

    public GameObject camera_screen;
    public GameObject camera_screen_keypad;

    public GameObject[] panels;
    public GameObject loadingPanel;
    public GameObject canvasKeypad;

    public GameObject stackCash,stackCash_in;

    Vector3 init_stackCash, init_stackCash_in;

    public GamePlayUIController  ui_script;


    public GameObject[] innerPanel;

    /// <summary>
    /// Both arrays are indexed by current level minus one, so level 1 uses "1211" and 50000, and
    /// only levels 1 to 5 have entries.
    /// </summary>
    public string[] PINCODES_O = { "1211", "1111","1111","1111","1111"};
    public int[] BankMoney_O = { 50000, 40000, 30000, 60000, 10000 };

    GamePlayController GPC;

    void Start()
    {


        // Clamping the level to at least 1 keeps the level-minus-one index used below from going
        // negative.
        if (playerPrefz.getCurrentLevel() < 1) { playerPrefz.setCurrentLevel(1); }

        if (!GPC) { GPC = FindObjectOfType<GamePlayController>(); }
        if (!GPC) { Debug.LogError("---------"); }
        sb_useKeypad = true;

        sb_usePanel = false;
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(false);
        }
        offAllPanels();
        panels[0].SetActive(true);

        HINT_C.SetActive(true);
        HintPin.text = PINCODES_O[playerPrefz.getCurrentLevel()-1];


        canvasKeypad.SetActive(false);

        // The starting positions are saved so each animation can restart from the same spot when
        // it replays.
        init_stackCash = stackCash.transform.localPosition;
        init_stackCash_in = stackCash_in.transform.localPosition;

        init_card = card.transform.localPosition;


        if (startBool)
            showControls();
    }

    public void exitButton() {

        print(100);
        camera_screen_keypad.SetActive(false);
        camera_screen.SetActive(false);

        HINT_C.SetActive(false);

        // playerMode 1 here and 3 in showControls choose which control set ui_script.ShowControls
        // displays.
        GamePlayUIController.playerMode = 1;
        ui_script.ShowControls();
        offAllPanels();
        panels[0].SetActive(true);
    }

    void Update()
    {

        if (Input.GetMouseButtonDown(0)) {
            detectCashClick();
        }
    }

    /// <summary>
    /// Hides the keypad camera, keypad canvas and hint, but keeps the main screen camera on.
    /// </summary>
    void falseKeypad() {
        camera_screen_keypad.SetActive(false);
        canvasKeypad.SetActive(false);
        HINT_C.SetActive(false);
        camera_screen.SetActive(true);
    }


    public void showControls()
    {
        GamePlayUIController.playerMode = 3;
        ui_script.ShowControls();
        card.SetActive(true);
        card.transform.localPosition = init_card;
        // Tweens the card's local z to 0.788 over 1.35 seconds at constant speed, starting from
        // init_card.
        iTween.MoveTo(card, iTween.Hash("z", 0.788f, "time", 1.35f, "easetype", iTween.EaseType.linear, "islocal", true));
        camera_screen.SetActive(true);
        StartCoroutine(changePanel(1));

    }

    /// <summary>
    /// Hides panel i-1 and shows the loading panel for 1.25 seconds before showing panel i, so i
    /// must be at least 1.
    /// </summary>
    IEnumerator changePanel(int i)
    {


        panels[i - 1].SetActive(false);
        loadingPanel.SetActive(true);

        yield return new WaitForSeconds(1.25f);


        panels[i].SetActive(true);
        loadingPanel.SetActive(false);

        if (i == 1)
        {
            // An extra half-second delay comes before the keypad and PIN hint appear on the PIN
            // panel.
            yield return new WaitForSeconds(0.5f);
            camera_screen_keypad.SetActive(true);
            canvasKeypad.SetActive(true);
            HINT_C.SetActive(true);
        }
        if (i == 2)
        {
            camera_screen_keypad.SetActive(false);

            canvasKeypad.SetActive(false);
            HINT_C.SetActive(false);
        }
    }


    public void afterPin()
    {
        // Clears the keypad flag until useKey1 sets it again for the next input screen.
        sb_useKeypad = false;

        camera_screen_keypad.SetActive(false);
        StartCoroutine(changePanel(2));
    }

    void offAllPanels()
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(false);
        }
        for (int i = 0; i < innerPanel.Length; i++)
        {
            innerPanel[i].SetActive(false);
        }
        loadingPanel.SetActive(false);
    }

    public void InnerPanels(int i)
    {
        offAllPanels();
        // Indices 0 to 3 are inner panels, and 100 returns to menu panel 2. Any other value just
        // clears every panel.
        if (i < 4) { innerPanel[i].SetActive(true); }

        if (i == 0)//withdraw
        {
            innerPanel[i].transform.GetChild(0).gameObject.SetActive(true);
            innerPanel[i].transform.GetChild(1).gameObject.SetActive(true);

            // The codes given to canvas_.f_value are 1 for withdraw, 2 and 3 for the two transfer
            // fields, and 4 for deposit.
            StartCoroutine(useKey1(1, innerPanel[i].GetComponentInChildren<InputField>()));
        }
        else if (i == 1)//Balalnce
        { innerPanel[i].GetComponentInChildren<InputField>().text = BankMoney_O[playerPrefz.getCurrentLevel() - 1].ToString(); }
        else if (i == 2)//tranfer
        {
            innerPanel[i].transform.GetChild(0).gameObject.SetActive(true);
            innerPanel[i].transform.GetChild(1).gameObject.SetActive(false);
            innerPanel[i].transform.GetChild(2).gameObject.SetActive(false);
            StartCoroutine(useKey1(2, innerPanel[i].transform.GetChild(0).GetComponentInChildren<InputField>()));

        }
        else if (i == 3)//deposit
        {
            innerPanel[i].transform.GetChild(0).gameObject.SetActive(true);
            innerPanel[i].transform.GetChild(1).gameObject.SetActive(false);
            StartCoroutine(useKey1(4, innerPanel[i].transform.GetChild(0).GetComponentInChildren<InputField>()));
        }
        else if (i == 100)
        {
            offAllPanels();
            panels[2].SetActive(true);
        }
    }

    /// <summary>
    /// The field is cleared and bound at once, but the keypad is re-enabled only after a 2-second
    /// wait.
    /// </summary>
    IEnumerator useKey1(int val, InputField field)
    {
        canvas_.f_value = val;
        field.text = string.Empty;
        canvas_.current_input_field = field;
        yield return new WaitForSeconds(2);
        camera_screen_keypad.SetActive(true);
        sb_useKeypad = true;
        canvasKeypad.SetActive(true);
    }

    public void afterWithdraw()
    {
        print(1);
        stackCash.SetActive(true);
        stackCash.transform.localPosition = init_stackCash;
        // The cash slides out to local z 0.713 over 2 seconds. Clicking it in detectCashClick
        // finishes the withdrawal.
        iTween.MoveTo(stackCash, iTween.Hash("z", 0.713f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true));

    }


    void afterWithdraw2()
    {
        falseKeypad();
        innerPanel[0].transform.GetChild(0).gameObject.SetActive(false);
        innerPanel[0].transform.GetChild(1).gameObject.SetActive(false);
        TASKCOMP("W");

    }

    /// <summary>
    /// "W", "D", "T" and "M" each increment the matching counter on GPC. Any string then calls
    /// comp_it. Only "W" is passed here.
    /// </summary>
    void TASKCOMP(string task) {

        //withdraw
        if (task == "W") { GPC.BPwithdraw = GPC.BPwithdraw + 1; }
        if (task == "D") { GPC.BPdeposit = GPC.BPdeposit + 1; }
        if (task == "T") { GPC.BPtransfer = GPC.BPtransfer + 1; }
        if (task == "M") { GPC.BPmeeting = GPC.BPmeeting + 1; }

        comp_it();

    }

    public void afterTransfer1()
    {
        innerPanel[2].transform.GetChild(0).gameObject.SetActive(false);
        innerPanel[2].transform.GetChild(1).gameObject.SetActive(true);
        // Opens the second transfer field with code 3 after the first field is hidden.
        StartCoroutine(useKey1(3, innerPanel[2].transform.GetChild(1).gameObject.GetComponentInChildren<InputField>()));
    }

    public void afterTransfer2()
    {

        innerPanel[2].transform.GetChild(0).gameObject.SetActive(false);
        innerPanel[2].transform.GetChild(1).gameObject.SetActive(false);
        innerPanel[2].transform.GetChild(2).gameObject.SetActive(true);
        falseKeypad();
    }

    public void afterDeposit()
    {

        Debug.Log("afterDeposit");
        
        innerPanel[3].transform.GetChild(0).gameObject.SetActive(false);
        falseKeypad();
        stackCash_in.SetActive(true);
        stackCash_in.transform.localPosition = init_stackCash_in;
        iTween.MoveTo(stackCash_in, iTween.Hash("z", 0.793f, "time", 2f, "easetype", iTween.EaseType.linear, "islocal", true));

         // The 2-second delay matches the deposit tween, so the confirmation child appears once
         // the cash is in.
         Invoke("afterDeposit2", 2);
    }

    void afterDeposit2()
    {

        innerPanel[3].transform.GetChild(1).gameObject.SetActive(true);

    }

    public void balanceInquiry()
    {

    }




    void detectCashClick()
    {
        // The ray is cast through the keypad camera, so clicks are judged against that camera's
        // view.
        Ray ray = camera_screen_keypad.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

        RaycastHit hitInfo;


        // The last argument is a layer bitmask, so 11 selects layers 0, 1 and 3.
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity,11))
        {
            print(hitInfo.collider.gameObject);

            if (hitInfo.collider.tag == "cash")
            {
                stackCash.SetActive(false);
                afterWithdraw2();
            }

        }

    }

    public void comp_it() {

        int val = playerPrefz.getCurrentLevel();


      
        // GPC is looked up again if it is still null.
        if (!GPC) { GPC = FindObjectOfType<GamePlayController>(); }
        
        

        // Only level 1 awards a point.
        if (val == 1) { GPC.GOT_POINT(); }
     

    }

}
