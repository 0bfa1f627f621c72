/*
 * Runs a keypad for an in-game ATM screen: digit buttons append to the active input field, code
 * 100 deletes the last character, and higher codes submit. On submit, f_value picks the check: 0
 * is PIN, 1 and 2 are withdraw, 3 is transfer and 4 is deposit. Checks compare against per-level
 * arrays on the parent's ATM_CONTROLLER and call back into it on success, while failures show
 * wrongPinText for 1.5 seconds.
 */
using UnityEngine;

using UnityEngine.UI;

 

public class canvas_atm : MonoBehaviour {

 

	public int f_value;

 

	public InputField current_input_field;

	public InputField f_pincode ;

 

	

	ATM_CONTROLLER cont;

 

	bool pin_excep;

 

	public GameObject wrongPinText;

	Text wtxt;

 

	void Start () {

	

		wtxt = wrongPinText.GetComponent<Text>();

		wrongPinText.SetActive (true);

 

		current_input_field = f_pincode;

 

		cont = transform.parent.GetComponent<ATM_CONTROLLER>();

		 

		f_pincode.inputType = InputField.InputType.Password;

 

		// Hides the message that was just activated, so the text starts hidden.
		f_pin ();

 

	}

 

	/// <summary>
	/// Input is ignored unless the static ATM_CONTROLLER.sb_useKeypad is set. For example, i = 7
	/// appends "7", i = 100 turns "123" into "12", and i = 101 submits.
	/// </summary>
	public void func_num(int i)

	{

		if (ATM_CONTROLLER.sb_useKeypad) {

 

				if (i < 100) {

					current_input_field.text = current_input_field.text + i;

				} else if (i == 100) {

					int len = current_input_field.text.Length;

 

					if (len > 0) {

						current_input_field.text = current_input_field.text.Substring (0, len - 1);

 

					}

				} else {

 

				print("now1 : "+f_value);

					if (f_value == 0) {

						checkPin ();

					} else if (f_value == 1) {

						checkWithdraw ();

					}

					else if (f_value == 2) {

						checkWithdraw ();

					}

					else if (f_value == 3) {

						checkTransfer ();

					}

                    else if(f_value == 4)

                    {

                        checkDEPO();

                    }

				}

			 

		}

	}

 

 

	void checkPin()

	{

 

		wtxt.text = "wrong pin!";

		// Levels count from 1, so level 1 reads PINCODES_O[0].
		int levelIndex = playerPrefz.getCurrentLevel() - 1;

 

 

		if (string.Compare (f_pincode.text, cont.PINCODES_O [levelIndex]) == 0) {

				cont.afterPin ();

				wrongPinText.SetActive (false);

 

		} else {

			wrongPinText.SetActive (true);

 

			Invoke("f_pin",1.5f);

 

		}

 

	}

	void f_pin()

	{

		wrongPinText.SetActive (false);

	}

 

		void Update(){

		}

 

	void checkWithdraw()

	{

		int levelIndex = playerPrefz.getCurrentLevel() - 1;

 

		int val;

		// TryParse leaves val at 0 on empty or non-numeric text, and the 500 minimum then rejects
		// it.
		int.TryParse( current_input_field.text, out val);

 

 

		// Accepts amounts from 500 up to the level's BankMoney_O balance; for example, 1200
		// against a balance of 1000 is refused.
		if (val < 500) {

			wtxt.text = "sorry ,enter value more than or equal to 500!";

 

			wrongPinText.SetActive (true);

 

			Invoke ("f_pin", 1.5f);

 

		} else if (val > cont.BankMoney_O [levelIndex]) {

 

			wtxt.text = "sorry , you do not have sufficient balance";

 

			wrongPinText.SetActive (true);

 

			Invoke ("f_pin", 1.5f);

 

		}

		else {

			if (f_value == 1) {

				cont.afterWithdraw ();

			}

 

			else if (f_value == 2) {

				cont.afterTransfer1 ();

			}

 

            else if(f_value == 4)

            {

                cont.afterDeposit();

            }

		}

 

	}

 

    void checkDEPO()

    {

        int val;

        int.TryParse(current_input_field.text, out val);

        if (val < 500)

        {

            wtxt.text = "sorry ,enter value more than or equal to 500!";

 

            wrongPinText.SetActive(true);

 

            Invoke("f_pin", 1.5f);

        }

        else

        {

            cont.afterDeposit();

        }

    }

 

 

	/// <summary>
	/// No amount check is made here; it goes straight to afterTransfer2.
	/// </summary>
	void checkTransfer()

	{

		cont.afterTransfer2 ();

	}

 

 

}
