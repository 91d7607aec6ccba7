/*
 * Sets this object's RectTransform size from the width and height fields on Awake.
 */
using UnityEngine;

[System.Serializable]
public class InitRectTransform : MonoBehaviour
{
	public float width;
	public float height;
	
	public virtual void Awake()
	{
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width,height);
	}
	
	public virtual void Main()
	{
	
	}	
}
