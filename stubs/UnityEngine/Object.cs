// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only the members this project calls, doing plainly
// what the engine does. The frame loop and scene loading live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Engine.Clone(original);

        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        /// <summary>
        /// The flag is ignored in this stub, so both overloads go to the same call; in Unity,
        /// DestroyImmediate on an asset is refused unless allowDestroyingAssets is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, asset;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Engine.Propagate(this, activeInHierarchy);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className) => AddComponent(Engine.FindType(className));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (!(transform is RectTransform)) transform.ReplaceWith(new RectTransform());
                return transform;
            }
            var component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (activeInHierarchy) Engine.Activate(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
        }

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Send(this, methodName, value, true, options);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                received |= Engine.Send(t.gameObject, methodName, value, true, SendMessageOptions.DontRequireReceiver);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Find(string name) => Engine.Find(name);
        /// <summary>Every active object with that tag (empty when none).</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.All().Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public virtual Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Renderer renderer => GetComponent<Renderer>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal bool awoken, onEnableCalled, started;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!awoken || !gameObject.activeInHierarchy) return;
                if (value) Engine.Activate(this); else Engine.Deactivate(this);
            }
        }
        public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            var routine = (IEnumerator)method.Invoke(this, value == null ? null : new[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public override Transform transform => this;
        /// <summary>
        /// Read-only in this stub; in Unity, parent can also be assigned, besides SetParent.
        /// </summary>
        public Transform parent => parentTransform;
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        /// <summary>
        /// Points are only scaled and offset, since transforms in this stub have no rotation,
        /// unlike Unity, whose TransformPoint and InverseTransformPoint also apply the rotation.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + Vector3.Scale(lossyScale, point);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale, d = point - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            bool before = gameObject.activeInHierarchy;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                Vector3 s = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(s.x == 0 ? 0 : worldScale.x / s.x, s.y == 0 ? 0 : worldScale.y / s.y, s.z == 0 ? 0 : worldScale.z / s.z);
            }
            if (before != gameObject.activeInHierarchy) Engine.Propagate(gameObject, !before);
        }

        public int GetSiblingIndex() => parentTransform == null ? Engine.Roots().IndexOf(this) : parentTransform.children.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place in this stub, while Unity also reorders root objects
            // within the scene.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(Math.Max(index, 0), parentTransform.children.Count), this);
        }
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        internal IEnumerable<Transform> Walk()
        {
            yield return this;
            foreach (Transform child in children.ToList())
                foreach (Transform t in child.Walk()) yield return t;
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
        }

        internal void ReplaceWith(Transform replacement)
        {
            replacement.gameObject = gameObject;
            replacement.CopyFrom(this);
            replacement.parentTransform = parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = replacement;
            replacement.children = children;
            foreach (Transform child in children) child.parentTransform = replacement;
            gameObject.components[gameObject.components.IndexOf(this)] = replacement;
            gameObject.transform = replacement;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Get-only in this stub and equal to the x and y of localPosition; in Unity,
        /// anchoredPosition can also be set.
        /// </summary>
        public Vector2 anchoredPosition => new Vector2(localPosition.x, localPosition.y);
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r) { sizeDelta = r.sizeDelta; anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; }
        }
    }
}
