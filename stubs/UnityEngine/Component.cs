// Stand-in for Unity's Component and Behaviour: a part of a GameObject.
using System;
using StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public Animation animation
        {
            get { return go.GetComponent<Animation>(); }
        }

        public AudioSource audio
        {
            get { return go.GetComponent<AudioSource>(); }
        }

        public Camera camera
        {
            get { return go.GetComponent<Camera>(); }
        }

        public Collider collider
        {
            get { return go.GetComponent<Collider>(); }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        /// <summary>
        /// Compares the strings only, so a tag that is not defined simply gives false here; Unity
        /// reports an error for it instead.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return go.tag == tag;
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return go.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName)
        {
            go.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            go.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            go.SendMessage(methodName, value, options);
        }

        public ParticleSystem particleSystem
        {
            get { return go.GetComponent<ParticleSystem>(); }
        }
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value != enabledValue)
                {
                    enabledValue = value;
                    Engine.EnabledChanged(this);
                }
            }
        }
    }
}
