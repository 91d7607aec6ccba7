/*
 * Reports GlobalValues.highScore to the Google Play Games leaderboard leaderboardID, then shows
 * that leaderboard. Start activates the platform and sets the ID, and onBtn depends on both.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnSocial : MonoBehaviour
{
	public string leaderboardID;

	public BtnSocial()
	{
	}

	public virtual void Start()
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		leaderboardID = GlobalValues.ANDROID_LEABOARD_ID;
	}

	public virtual void onBtn()
	{
		if (Social.localUser.authenticated)
		{
			enterLeaderboard();
		}
		else
		{
			// If sign-in fails, nothing happens, so the player must press again.
			Social.localUser.Authenticate(
				delegate (bool success)
				{
					if (success)
					{
						enterLeaderboard();
					}
				}
			);
		}
	}

	public virtual void enterLeaderboard()
	{
		// The leaderboard UI opens whether or not the score report succeeded.
		Social.ReportScore(GlobalValues.highScore, leaderboardID, delegate (bool success)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
		});
	}

	public virtual void Main()
	{
	}
}
