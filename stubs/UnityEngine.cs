// Stand-in for the few parts of Unity's engine (UnityEngine) that GameScript and the example host call.
// Unity is not rebuilt: there is no scene, renderer or sound device here.
using System;
using System.Collections.Generic;

namespace UnityEngine{
    // An engine object with a name
    public class Object{
        public string name;
    }

    // An object of the scene, holding components
    public class GameObject : Object{
        private readonly List<Component> components = new List<Component>();

        public bool activeSelf{ get; private set; } = true;

        public GameObject(string name){
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new(){
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component{
            foreach (Component component in components){
                if (component is T found) return found;
            }
            return null;
        }

        public void SetActive(bool value){
            activeSelf = value;
        }
    }

    // A part of a GameObject
    public class Component : Object{
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component{
            return gameObject.GetComponent<T>();
        }
    }

    // A script on a GameObject
    public class MonoBehaviour : Component{
        // Unity's log, written to standard error
        public static void print(object message){
            Console.Error.WriteLine(message);
        }
    }

    // A sound: a blank placeholder, there are no sound files here
    public class AudioClip : Object{
    }

    // The sound device's stand-in: names each clip it plays on standard output
    public class AudioSource : Component{
        public void PlayOneShot(AudioClip clip){
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    // The frame clock, set by the host each frame
    public static class Time{
        public static float deltaTime;
    }

    // Names a component that a script's GameObject must hold
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute{
        /// <summary>
        /// The type is ignored here, so AddComponent never adds the named component, unlike Unity,
        /// which adds it along with the script.
        /// </summary>
        public RequireComponent(Type type){
        }
    }
}

namespace UnityEngine.UI{
    // A text on screen
    public class Text : Component{
        public string text;
    }
}
