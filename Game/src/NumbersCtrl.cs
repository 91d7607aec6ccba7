/*
 * Shows an integer as a row of digit images. Child 0 of groupObj shows the last digit, child 1 the
 * one before it, and so on. Awake draws inputNumber when isInit is set, and because of
 * ExecuteInEditMode this also runs in the editor. Children past the number's length are hidden or
 * show zero, according to noNumberDisplayType.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

	[Serializable]
	[ExecuteInEditMode]
	public class NumbersCtrl : MonoBehaviour {

		public int inputNumber;
		public bool isInit;
		public GameObject groupObj;
		public int noNumberDisplayType;
		public Sprite[] numbers;

		/// <summary>
		/// numbers must hold ten sprites, indexed by digit value 0 to 9.
		/// </summary>
		public NumbersCtrl(){

			isInit = true;
			noNumberDisplayType = 1;
			numbers = new Sprite[10];

		}

		public virtual void Awake(){

			if (isInit) {

				setNumber (inputNumber);

			}
		}

		public virtual void setNumber(int number){


			string numStr = number.ToString ();

			int numLen = numStr.Length;

			int childLen = groupObj.transform.childCount;

			for (int i = 0; i < childLen; i++) {

				if (i < numLen) {

					// For 42 on four children, i=0 gives '2', i=1 gives '4', and i=2 and 3 take
					// the else branch. Digits beyond childCount are dropped, and the '-' of a
					// negative number makes int.Parse throw FormatException.
					int showNum = int.Parse (numStr [numStr.Length - 1 - i] + "");

					groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().sprite = numbers [showNum];
					groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().color = GlobalValues.WHITE_COLOR;

				} else {

					// Type 1 makes the child fully transparent. Type 2 shows the 0 sprite but
					// keeps the child's current color. Any other value leaves the child unchanged.
					if (noNumberDisplayType == 1) {

						groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().color = new Color (0, 0, 0, 0);

					} else if (noNumberDisplayType == 2) {

						groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().sprite = numbers [0];

					}

				}

			}


		}

		/// <summary>
		/// Works like setNumber(int) but tints the digits with color and, in type 2, the padding
		/// zeros as well.
		/// </summary>
		public virtual void setNumber(int number, Color color){


			string numStr = number.ToString ();

			int numLen = numStr.Length;

			int childLen = groupObj.transform.childCount;

			for (int i = 0; i < childLen; i++) {

				if (i < numLen) {

					int showNum = int.Parse (numStr [numStr.Length - 1 - i] + "");

					groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().sprite = numbers [showNum];
					groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().color = color;

				} else {

					if (noNumberDisplayType == 1) {

						groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().color = new Color (0, 0, 0, 0);

					} else if (noNumberDisplayType == 2) {

						groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().sprite = numbers [0];
						groupObj.transform.GetChild (i).gameObject.GetComponent<Image>().color = color;

					}

				}

			}


		}


	}
