/*
 * Activates resultPanel whenever this component's GameObject is enabled, and again on each later
 * re-enable.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ASEnabalResultPanel : MonoBehaviour
{
	public GameObject resultPanel;

	public ASEnabalResultPanel()
	{
	}

	public virtual void OnEnable()
	{
		resultPanel.SetActive(true);
	}

	public virtual void Main()
	{
	}
}
