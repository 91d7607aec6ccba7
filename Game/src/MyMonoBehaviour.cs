using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base class that keeps the GameObject and Transform lookups in fields so subclasses don't fetch
/// them again.
/// </summary>
[System.Serializable]
public class MyMonoBehaviour : MonoBehaviour {
	
	protected GameObject _cachedGo;
    protected Transform _cachedTransform;

	/// <summary>
	/// Falls back to lazy filling when called before Awake has run.
	/// </summary>
	public virtual GameObject CachedGameObject()
    {
        // 이전에 캐쉬 했으면 리턴 안하면 만들어서 리턴
        if (_cachedGo == null) _cachedGo = gameObject;
        return _cachedGo;
    }
    public virtual Transform CachedTransform()
    {
        // 이전에 캐쉬 했으면 리턴 안하면 만들어서 리턴
        if (_cachedTransform == null) _cachedTransform = transform;
        return _cachedTransform;
    }
	// 초기화요소(캐쉬에 오브젝트를 넣어놓는다.)
	public virtual void Awake()
    {
        _cachedGo = gameObject;
        _cachedTransform = transform;
    }

	// Messages that subclasses override; empty here.
	public virtual void OnEnable() {}
	public virtual void Start() {}
	public virtual void FixedUpdate() {}
	public virtual void Update() {}
	public virtual void OnDisable() {}
	public virtual void OnTriggerEnter2D(Collider2D other) {}
}
