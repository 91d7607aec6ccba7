/*
 * At Start, records this button's sibling index, its parent's sibling index and the parent and
 * grandparent transforms. It also stores marshI as the parent's index plus one, and the
 * grandparent's child count. Finally it reads and logs the coin cost of marshmallow data entry 1.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class BtnStoreBuy : MyMonoBehaviour
{
	private int btnI;
	private int listI;
	private int marshI;
	private Transform parentTra;
	private Transform grandParentTra;
	private int runCount;
	private int thisCoin;

	public BtnStoreBuy()
	{
	}

	public override void Start()
	{
		parentTra = CachedTransform().parent;
		grandParentTra = parentTra.parent;
		btnI = CachedTransform().GetSiblingIndex();
		listI = parentTra.GetSiblingIndex();
		marshI = listI + 1;
		thisCoin = RuntimeServices.UnboxInt32(GlobalValues.marshmallowDatas[1]["data_store_coin"]);
		Debug.Log(thisCoin);
		runCount = grandParentTra.childCount;
	}

	public virtual void onBtn()
	{
	}
}
