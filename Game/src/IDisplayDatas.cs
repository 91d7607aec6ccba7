/*
 * Declares three methods: getData and updateNewDatas take a string array, and setAllDatas takes no
 * arguments.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public interface IDisplayDatas
{
	void getData(string[] update_arr);
	void setAllDatas();
	void updateNewDatas(string[] update_arr);
}
