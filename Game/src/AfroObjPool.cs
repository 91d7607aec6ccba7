using UnityEngine;

/// <summary>
/// Empty component; all methods are no-ops.
/// </summary>
[System.Serializable]
public class AfroObjPool : MonoBehaviour {


	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void Main(){
	}
}
