/*
 * Image settings; imageCtrl applies them through image_default_func alone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]

public class MsgImage : MsgUnitParent
{
}
