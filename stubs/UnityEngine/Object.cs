// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        /// <summary>Set once the engine has destroyed the object; it then compares equal to null.</summary>
        internal bool destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// The type is shown here by its short name. Unity's ToString gives the full type name,
        /// such as UnityEngine.GameObject.
        /// </summary>
        public override string ToString() => $"{name} ({GetType().Name})";

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            EngineLoop.ScheduleDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
                obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // For an object that has a parent, this stub marks its root to be kept. Unity keeps
            // only root objects, or components on them, and logs a warning for any other object
            // without keeping it.
            if (go != null)
                go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>The active objects and enabled components of the type, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(go => !go.destroyed && go.activeInHierarchy)
                .SelectMany(go => go is T self ? new[] { self } : go.components.OfType<T>())
                .Where(found => !found.destroyed && (!(found is Behaviour b) || b.enabled)).ToArray();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, (position, rotation));

        private static T Clone<T>(T original, (Vector3 position, Quaternion rotation)? placement) where T : Object
        {
            if (original is null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.CloneHierarchy(map, null);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            }
            if (placement.HasValue)
            {
                clone.transform.position = placement.Value.position;
                clone.transform.rotation = placement.Value.rotation;
            }
            clone.SetActive(source.activeSelf);
            return (T)map[original];
        }

        /// <summary>
        /// This stub copies every instance field except those marked EngineState, including private
        /// fields that are not serialized. Unity's Instantiate copies only serialized fields and
        /// leaves the others at their defaults.
        /// </summary>
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(EngineStateAttribute)))
                        continue;
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // A list or array whose elements are not engine objects is returned as it is here, so
            // the clone shares it with the original. Unity's serialization gives the clone its own
            // copy.
            return value;
        }
    }

    /// <summary>Marks the engine's own bookkeeping, which Instantiate does not copy.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class EngineStateAttribute : Attribute
    {
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        private bool _activeSelf = true;

        public int layer { get; set; }
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, components.Any(t => typeof(RectTransform).IsAssignableFrom(t)))
        {
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            }
        }

        private GameObject(string name, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.Attach(this);
            components.Add(transform);
            all.Add(this);
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map, Transform parent)
        {
            var clone = new GameObject(name, transform is RectTransform) { layer = layer, _activeSelf = false };
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.CopyLocal(transform);
            if (parent != null)
                clone.transform.SetParent(parent, false);
            foreach (Component component in components.Where(c => !(c is Transform)))
                map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType(), true), false);
            foreach (Transform child in transform.children)
            {
                GameObject childClone = child.gameObject.CloneHierarchy(map, clone.transform);
                childClone._activeSelf = child.gameObject._activeSelf;
            }
            return clone;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true), true);

        private Component Attach(Component component, bool wake)
        {
            component.Attach(this);
            components.Add(component);
            if (wake && activeInHierarchy && component is Behaviour behaviour)
                behaviour.Wake();
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (destroyed || (!includeInactive && !activeInHierarchy))
                return;
            found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// This stub also searches inactive objects on the way up. Unity's GetComponentInParent
        /// skips inactive GameObjects unless it is told to include them.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (activeInHierarchy != wasActive)
                ActivationChanged(activeInHierarchy);
        }

        internal void ActivationChanged(bool active)
        {
            foreach (Component component in components.ToList())
            {
                if (component is Behaviour behaviour && !component.destroyed)
                {
                    if (active)
                        behaviour.Wake();
                    else
                        behaviour.Sleep();
                }
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject._activeSelf)
                    child.gameObject.ActivationChanged(active);
            }
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // This stub silently ignores a name that no MonoBehaviour here defines. Unity's
            // SendMessage logs an error for a missing receiver by default.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Send(methodName, value);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (activeInHierarchy)
                ActivationChanged(false);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyNow();
            foreach (Component component in components.ToList())
                component.DestroyNow();
            transform.SetParent(null, true);
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        [EngineState]
        private GameObject _gameObject;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;

        public override string name
        {
            get => _gameObject?.name;
            set => _gameObject.name = value;
        }

        internal virtual void Attach(GameObject owner) => _gameObject = owner;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => _gameObject.SendMessage(methodName, value);

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (this is Behaviour behaviour)
                behaviour.Sleep();
            if (this is MonoBehaviour mono && mono.awake)
                mono.Send("OnDestroy");
            destroyed = true;
            _gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        [EngineState]
        internal bool awake;
        [EngineState]
        private bool _live;
        [EngineState]
        internal bool started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (awake && gameObject.activeInHierarchy)
                    Live(value);
            }
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Woken();
            }
            if (_enabled && !destroyed)
                Live(true);
        }

        internal void Sleep() => Live(false);

        /// <summary>Delivers OnEnable or OnDisable once per change of state.</summary>
        private void Live(bool on)
        {
            if (_live == on)
                return;
            _live = on;
            Enabled(on);
        }

        internal virtual void Woken()
        {
        }

        internal virtual void Enabled(bool on)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        [EngineState]
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        [EngineState]
        internal readonly List<(string method, float next, float rate)> repeating = new List<(string, float, float)>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            lock (Messages)
            {
                if (Messages.TryGetValue((type, name), out MethodInfo found))
                    return found;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length)
                        .FirstOrDefault();
                return Messages[(type, name)] = found;
            }
        }

        /// <summary>Calls an engine message by name; an exception is logged, as the engine does, and does not stop the frame.</summary>
        internal object Send(string name, object argument = null)
        {
            MethodInfo method = FindMessage(GetType(), name);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal override void Woken() => Send("Awake");

        internal override void Enabled(bool on)
        {
            Send(on ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine, this);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return coroutine;
            }
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Send(methodName));

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.finished = true;
                coroutines.Remove(routine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines)
                coroutine.finished = true;
            coroutines.Clear();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            repeating.Add((methodName, Time.time + time, repeatRate));
        }

    }

    public class Transform : Component, IEnumerable
    {
        [EngineState]
        private Transform _parent;
        [EngineState]
        internal readonly List<Transform> children = new List<Transform>();
        [EngineState]
        private Vector3 _localPosition;
        [EngineState]
        private Quaternion _localRotation = Quaternion.identity;
        [EngineState]
        private Vector3 _localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public Transform root => _parent is null ? this : _parent.root;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        public Vector3 lossyScale => _parent is null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Vector3 position
        {
            get => _parent is null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent is null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent is null ? value : _parent.rotation.inverse * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => _localRotation.eulerAngles;
            set => _localRotation = Quaternion.Euler(value);
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 InverseTransformPoint(Vector3 point) => Divide(rotation.inverse * (point - position), lossyScale);

        private static Vector3 Divide(Vector3 value, Vector3 by) => new Vector3(Divide(value.x, by.x), Divide(value.y, by.y), Divide(value.z, by.z));

        private static float Divide(float value, float by) => by == 0f ? 0f : value / by;

        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.World)
                rotation = turn * rotation;
            else
                _localRotation = _localRotation * turn;
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, _parent))
                return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            _parent?.children.Remove(this);
            _parent = newParent;
            _parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                _localScale = Divide(worldScale, _parent is null ? Vector3.one : _parent.lossyScale);
            }
            if (wasActive != gameObject.activeInHierarchy)
                gameObject.ActivationChanged(!wasActive);
        }

        internal void CopyLocal(Transform other)
        {
            _localPosition = other._localPosition;
            _localRotation = other._localRotation;
            _localScale = other._localScale;
        }

        /// <summary>
        /// Only direct children are matched, and only by exact name. Unity's Find also accepts a
        /// path such as a/b that reaches grandchildren.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here the anchored position is simply the x and y of the local position, whatever the
        /// anchors and pivot are. Unity measures it from the anchor reference point, so in most
        /// layouts the two differ.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    }

    public enum Space
    {
        World,
        Self
    }
}
