/*
 * Drives one store entry for a marshmallow, plus the default entry named "Toggle_default", which
 * skips all setup in Awake. A normal entry maps its sibling index to data entry marshI, which is
 * the index plus one, so child 0 shows entry 1 and entry 0 belongs to the default. Awake shows the
 * price and name, then either marks the entry as owned or blacks out its image and disables buying
 * if coins are short. Buying spends coins, selects and saves the new marshmallow, and rechecks
 * every sibling's affordability and the start-distance button. hasthis syncs the sibling toggles
 * so only the selected one is on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class SellUnit : MyMonoBehaviour
{
	public GameObject toggleObj;
	public GameObject btnBuyObj;
	public GameObject nameObj;
	public GameObject imgMarshObj;
	public GameObject textCoinObj;
	public GameObject imgCoinFrameObj;
	public GameObject defalutToogle;
	public GameObject btnInitScore;
	private int listI;
	private int marshI;
	private int thisCoin;
	private Transform parentTra;
	private string objName;

	public SellUnit()
	{
	}

	public override void Awake()
	{
		objName = CachedTransform().name;

		if (objName != "Toggle_default")
		{
			parentTra = CachedTransform().parent;
			listI = CachedTransform().GetSiblingIndex();
			marshI = listI + 1;
			thisCoin = RuntimeServices.UnboxInt32(GlobalValues.marshmallowDatas[marshI]["data_store_coin"]);
			textCoinObj.GetComponent<Text>().text = (thisCoin + string.Empty);
			Text nameText = nameObj.GetComponent<Text>();
			object textName = GlobalValues.marshmallowDatas[marshI]["text_name"];

			// When the stored name is some other type, it is converted to a string through the Boo
			// runtime.
			if (!(textName is string))
			{
				textName = RuntimeServices.Coerce(textName, typeof(string));
			}

			nameText.text = ((string)textName);

			if (GlobalValues.playerMarshmallow[marshI])
			{
				hasthis();
			}
			else
			{
				imgMarshObj.GetComponent<Image>().color = GlobalValues.BLACK_COLOR;

				if (GlobalValues.coin < thisCoin)
				{
					btnBuyObj.GetComponent<Button>().interactable = false;
				}
			}
		}
	}

	public virtual void onBtnbuy()
	{
		// Awake disables the buy button when coins are short, so this branch only logs an error.
		if (GlobalValues.coin < thisCoin)
		{
			Debug.LogError("must has enough coin and then this button could be touched.");
		}
		else
		{
			// Coins are deducted before the loop below, so affordability is checked against the
			// new balance.
			GlobalFuncs.AddCoin(-thisCoin);
			GlobalValues.playerMarshIndex = marshI;
			PlayerPrefs.SetInt("playerMarshIndex", GlobalValues.playerMarshIndex);
			GlobalFuncs.SwitchMCMarsh(GlobalValues.playerMarshIndex);
			GlobalValues.playerMarshmallow[marshI] = true;
			PlayerPrefsX.SetBoolArray("playerMarshmallow", GlobalValues.playerMarshmallow);
			PlayerPrefs.Save();
			toggleObj.GetComponent<Toggle>().interactable = true;
			toggleObj.GetComponent<Toggle>().isOn = true;

			// c from 1 to 6 pairs data entries 1 to 6 with children 0 to 5 of parentTra. Buttons
			// are only disabled here and never re-enabled.
			for (int c = 1; c < 7; c++)
			{
				int storeCoin = RuntimeServices.UnboxInt32(GlobalValues.marshmallowDatas[c]["data_store_coin"]);

				if (GlobalValues.coin < storeCoin)
				{
					parentTra.GetChild(c - 1).GetComponent<SellUnit>().btnBuyObj.GetComponent<Button>().interactable = false;
				}
			}

			if (GlobalValues.coin < GlobalValues.INIT_SCORE_COIN)
			{
				btnInitScore.GetComponent<Button>().interactable = false;
			}
			else
			{
				btnInitScore.GetComponent<Button>().interactable = true;
			}

			hasthis();
		}
	}

	public virtual void onBtnChoose()
	{
		if (objName == "Toggle_default")
		{
			if (CachedTransform().GetComponent<Toggle>().isOn)
			{
				GlobalValues.playerMarshIndex = 0;
				PlayerPrefs.SetInt("playerMarshIndex", GlobalValues.playerMarshIndex);
				PlayerPrefs.Save();
				GlobalFuncs.SwitchMCMarsh(GlobalValues.playerMarshIndex);
			}
		}
		else
		{
			if (toggleObj.GetComponent<Toggle>().isOn)
			{
				// Recomputes the index from the sibling index, giving the same value as marshI.
				GlobalValues.playerMarshIndex = CachedTransform().GetSiblingIndex() + 1;
				PlayerPrefs.SetInt("playerMarshIndex", GlobalValues.playerMarshIndex);
				PlayerPrefs.Save();
				GlobalFuncs.SwitchMCMarsh(GlobalValues.playerMarshIndex);
			}
		}
	}

	public virtual void hasthis()
	{
		btnBuyObj.SetActive(false);
		textCoinObj.SetActive(false);
		imgCoinFrameObj.SetActive(false);
		imgMarshObj.GetComponent<Image>().color = GlobalValues.WHITE_COLOR;

		// i covers indices 0 to 6. The selected index gets its toggle turned on. Every other owned
		// index gets an enabled toggle that is off. Unowned indices are left untouched.
		for (int i = 0; i < 7; i++)
		{
			if (i == GlobalValues.playerMarshIndex)
			{
				if (i == 0)
				{
					defalutToogle.GetComponent<Toggle>().isOn = true;
				}
				else
				{
					parentTra.GetChild(i - 1).GetComponent<SellUnit>().toggleObj.GetComponent<Toggle>().interactable = true;
					parentTra.GetChild(i - 1).GetComponent<SellUnit>().toggleObj.GetComponent<Toggle>().isOn = true;
				}

				continue;
			}

			if (GlobalValues.playerMarshmallow[i])
			{
				if (i == 0)
				{
					defalutToogle.GetComponent<Toggle>().isOn = false;
					continue;
				}

				parentTra.GetChild(i - 1).GetComponent<SellUnit>().toggleObj.GetComponent<Toggle>().interactable = true;
				parentTra.GetChild(i - 1).GetComponent<SellUnit>().toggleObj.GetComponent<Toggle>().isOn = false;
			}
		}
	}
}
