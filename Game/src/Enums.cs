/*
 * Declares four serializable enums: four directions, a choice between finding objects by tag or by
 * name, and two lists of UI element names, one for a main menu panel and one for a status panel.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public enum Direct_ENUM
{
	up,
	down,
	left,
	right,
}

[System.Serializable]
public enum FindObjMethod_ENUM
{
	FIND_TAG,
	FIND_NAME,
}

[System.Serializable]
public enum MainMenuPanelTagNames_ENUM
{
	image_mainMenuPanel_btnEvent1,
	image_mainMenuPanel_btnGacha1,
}

[System.Serializable]
public enum StatusPanelTagNames_ENUM
{
	text_statusPanel_playerName,
	imageNumber_statusPanel_playerLv,
	text_statusPanel_playerApNow,
	text_statusPanel_playerApMax,
	text_statusPanel_playerNeedExp,
	text_statusPanel_playerGameMoney,
	text_statusPanel_playerRealMoney,
}
