// A stand-in for the Unity engine: the members these scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z);

    public class Object
    {
        public static readonly List<GameObject> scene = new();

        public virtual string name { get; set; }

        public static T[] FindObjectsOfType<T>(bool includeInactive) => scene.Where(g => includeInactive || g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            this.components = components.Prepend(typeof(Transform)).Select(t => (Component)Activator.CreateInstance(t)).ToList();
            this.components.ForEach(c => c.gameObject = this);
            scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        /// <summary>
        /// Setting name on a component changes nothing visible here, whereas Unity renames the
        /// GameObject.
        /// </summary>
        public override string name => gameObject.name;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Behaviour { }

    public class Transform : Component
    {
        /// <summary>
        /// The stub keeps raw angles, so -720 reads back as -720, whereas Unity derives
        /// localEulerAngles from the rotation and returns values from 0 to 360.
        /// </summary>
        public Vector3 localPosition, localEulerAngles;
    }

    public enum ParticleSystemScalingMode { Hierarchy, Local }

    public class ParticleSystem : Component
    {
        public ParticleSystemScalingMode scalingMode = ParticleSystemScalingMode.Local;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}
