/*
 * Fills the score and high-score texts every time the panel is enabled, shrinking the M suffix
 * with rich-text size tags. It shows or hides newRecord explicitly, so no visibility carries over
 * from an earlier showing.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class Result : MonoBehaviour
{
	public GameObject scoreText;
	public GameObject newRecord;
	public GameObject highScoreText;

	public Result()
	{
	}

	public virtual void OnEnable()
	{
		scoreText.GetComponent<Text>().text = (GlobalValues.score + "<size=45>M</size>");
		highScoreText.GetComponent<Text>().text = (GlobalValues.highScore + "<size=35>M</size>");
		
		if (GlobalValues.isShowNewRecord)
		{
			newRecord.SetActive(true);
		}
		else
		{
			newRecord.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
