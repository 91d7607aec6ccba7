/*
 * Frame settings; frameCtrl applies them through image_default_func alone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]

public class MsgFrame : MsgUnitParent
{
}
