// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// Instantiate, with only the members the game's scripts call. Not the engine: no rendering and no
// physics; Player.cs holds the frame loop that calls the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal virtual bool IsDestroyed => destroyed;

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));

        public static bool operator !=(Object a, Object b) => !(a == b);

        static Object Alive(Object o) => ReferenceEquals(o, null) || o.IsDestroyed ? null : o;

        /// <summary>A game object goes at the frame's end; any other object (a texture) at once.</summary>
        public static void Destroy(Object obj)
        {
            // Only a game object is removed; a component passed here gets its own flag set, but a
            // component's IsDestroyed reads its game object's flag, so it stays in place and
            // non-null, unlike Unity, which removes the component at the frame's end.
            if (obj is GameObject g) Player.destroyQueue.Add(g);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var t = target as GameObject ?? ((Component) target).gameObject;
            while (t.transform.parent != null) t = t.transform.parent.gameObject;
            t.dontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Player.objects.Where(g => !g.IsDestroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>
        /// Copies the whole hierarchy with the serialized fields of its components; references
        /// inside the copy point at the copy. Awake and OnEnable run if the copy is active.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            foreach (var pair in map.Where(p => p.Key is Component))
                CopyFields(pair.Key, pair.Value, map, typeof(Component));
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent);
            Player.Activate(copy);
            return original is GameObject ? (T) (Object) copy : (T) map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => c != source.transform))
            {
                var n = (Component) Activator.CreateInstance(c.GetType());
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }

            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields, not [NonSerialized].</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, Type stop)
        {
            for (var t = from.GetType(); t != null && t != stop && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                              BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly ||
                        !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    if (TryCopy(f.GetValue(from), f.FieldType, map, out var value)) f.SetValue(to, value);
                }
            }
        }

        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value is Object o) copy = map.TryGetValue(o, out var m) ? m : o;
            else if (value == null || type.IsValueType || value is string) return true;
            else if (value is IList list)
            {
                var element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (var item in list)
                    if (TryCopy(item, element, map, out var c)) items.Add(c);
                var result = type.IsArray
                    ? Array.CreateInstance(element, items.Count)
                    : (IList) Activator.CreateInstance(type);
                for (var i = 0; i < items.Count; i++)
                    if (type.IsArray) result[i] = items[i];
                    else result.Add(items[i]);
                copy = result;
            }
            else if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                copy = Activator.CreateInstance(value.GetType());
                CopyFields(value, copy, map, typeof(object));
            }
            else return false;

            return true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy, prefab, live;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        /// <summary>Every object carries a RectTransform, as the UI objects of this game do.</summary>
        public GameObject(string name)
        {
            this.name = name;
            live = !Player.building;
            transform = AddComponent<RectTransform>();
            Player.objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var was = activeInHierarchy;
            activeSelf = value;
            if (was && !activeInHierarchy) Player.Deactivate(this);
            else if (!was && activeInHierarchy) Player.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy) Player.Activate(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        internal override bool IsDestroyed => go.destroyed;

        public T GetComponent<T>() => go.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }

    /// <summary>Local values only; rotation is not carried into world positions.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Transform parent => parentTransform;

        /// <summary>
        /// Both read and write the local angles, so under a rotated parent this differs from Unity,
        /// where eulerAngles is the world rotation.
        /// </summary>
        public Vector3 eulerAngles
        {
            get => localEulerAngles;
            set => localEulerAngles = value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position => parent == null
            ? localPosition
            : parent.position + Vector3.Scale(parent.lossyScale, localPosition);

        /// <summary>Keeps the local position, scale and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>Centred on the pivot, as Unity's default pivot of 0.5, 0.5.</summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, enabledNow;

        /// <summary>Runs the routine at once up to its first yield, then each frame as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts even on an inactive object, where Unity refuses with an error;
            // here it runs up to its first yield and is then dropped at the next coroutine step.
            var c = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }
    }
}
