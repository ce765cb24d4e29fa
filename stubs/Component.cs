// Stand-in of the engine's Component and MonoBehaviour: written from what src/ calls, not the
// engine itself. The frame loop (Engine) runs the scripts and their coroutines.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the coroutine at once up to its first yield; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.Start(this, routine);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            Coroutine coroutine = StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, new[] { value }));
            coroutine.methodName = methodName;
            return coroutine;
        }

        /// <summary>Ends the coroutines of this script that were started under that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            Engine.Stop(c => c.owner == this && c.methodName == methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.Stop(c => c == routine);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal int frame;
        internal float due;
        internal bool endOfFrame, done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
