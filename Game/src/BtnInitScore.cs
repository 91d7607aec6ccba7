/*
 * Lets the player spend INIT_SCORE_COIN coins to raise GlobalValues.initScore by INIT_SCORE_ADD,
 * but never past the high score. Awake and every press show the current value with an M suffix,
 * and enable the button only while coins cover the cost. A successful purchase also disables each
 * buy button in listTra whose price is now above the coin balance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnInitScore : MyMonoBehaviour
{
	public GameObject initScoreText;
	public Transform listTra;

	public BtnInitScore()
	{
	}

	/// <summary>
	/// Shows the start distance, and disables the button whenever coins are below the cost.
	/// </summary>
	public override void Awake()
	{
		initScoreText.GetComponent<Text>().text = (GlobalValues.initScore + "M");
		if (GlobalValues.coin < GlobalValues.INIT_SCORE_COIN)
		{
			CachedGameObject().GetComponent<Button>().interactable = false;
		}
		else
		{
			CachedGameObject().GetComponent<Button>().interactable = true;
		}
	}

	public virtual void onBtn()
	{
		int thisCoin = default(int);

		// Both limits must hold. For example, with initScore 100, a step of 100 and a high score
		// of 250, the first press passes because 200 ≤ 250. The next press fails at 300 and plays
		// the text's "start" animation instead.
		if ((GlobalValues.initScore + GlobalValues.INIT_SCORE_ADD <= GlobalValues.highScore) && (GlobalValues.coin >= GlobalValues.INIT_SCORE_COIN))
		{
			GlobalFuncs.AddCoin(-GlobalValues.INIT_SCORE_COIN);
			GlobalValues.initScore += GlobalValues.INIT_SCORE_ADD;
			initScoreText.GetComponent<Text>().text = (GlobalValues.initScore + "M");

			for (int c = 1; c < 7; c++)
			{
				thisCoin = RuntimeServices.UnboxInt32(GlobalValues.marshmallowDatas[c]["data_store_coin"]);

				if (GlobalValues.coin < thisCoin)
				{
					listTra.GetChild(c - 1).GetComponent<SellUnit>().btnBuyObj.GetComponent<Button>().interactable = false;
				}
			}
		}
		else
		{
			initScoreText.GetComponent<Animator>().SetTrigger("start");
		}

		if (GlobalValues.coin < GlobalValues.INIT_SCORE_COIN)
		{
			CachedGameObject().GetComponent<Button>().interactable = false;
		}
		else
		{
			CachedGameObject().GetComponent<Button>().interactable = true;
		}
	}
}
