using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class MenuInit : MyMonoBehaviour
{
	public Transform mcBodyTra;
	public Transform mcMarshTra;
	public Transform mcAfroTra;
	public GameObject coinText;
	public GameObject highScoreText;
	public GameObject highScoreText2;

	public MenuInit()
	{
	}

	/// <summary>
	/// Global references are set before SwitchMCMarsh, which may read them. Coming back from the
	/// tutorial, coins are the saved ones again and the menu animation runs.
	/// </summary>
	public override void Awake()
	{
		GlobalValues.isNowInTutorial = false;
		GlobalValues.isMenuAnime = true;
		GlobalValues.coinText = coinText;
		GlobalValues.mcAfroTra = mcAfroTra;
		GlobalValues.mcMarshTra = mcMarshTra;
		GlobalValues.mcBodyTra = mcBodyTra;
		GlobalFuncs.SwitchMCMarsh(GlobalValues.playerMarshIndex);
		GlobalValues.coinText.GetComponent<Text>().text = (GlobalValues.coin + string.Empty);
		highScoreText.GetComponent<Text>().text = (GlobalValues.highScore + "<size=35>M</size>");
		highScoreText2.GetComponent<Text>().text = ("<size=25>BEST SCORE:</size>" + "\n" + GlobalValues.highScore + "M");
	}
}
