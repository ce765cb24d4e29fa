// Stand-in of the engine's animator, physics, renderer and audio components: written from what
// src/ calls, not the engine itself. Art and sound are blank: a clip only has a name, and a clip
// that starts on a source that is not muted is printed.
using System;

namespace UnityEngine
{
    public class Animator : Component
    {
        public float speed = 1;
        string state = "";

        /// <summary>The trigger's name becomes the current state.</summary>
        public void SetTrigger(string name)
        {
            state = name;
        }

        /// <summary>Blend values only drive the art, which is blank here.</summary>
        public void SetFloat(string name, float value)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    /// <summary>A box centred on the object's world position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
    }

    /// <summary>Moves on a ground at y = 0.</summary>
    public class CharacterController : Collider
    {
        public bool detectCollisions = true;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            isGrounded = to.y < 0;
            if (isGrounded)
                to.y = 0;
            velocity = (to - from) * (1 / Time.deltaTime);
            transform.position = to;
        }
    }

    public class MeshRenderer : Component
    {
        /// <summary>Active and not behind the main camera.</summary>
        public bool isVisible
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return gameObject.activeInHierarchy && (camera == null || transform.position.z >= camera.transform.position.z);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public bool mute, loop;
        public float volume = 1, pitch = 1, time;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Started(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            Started(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        void Started(AudioClip started)
        {
            isPlaying = true;
            if (!mute)
                Console.WriteLine(gameObject.name + " plays " + (started == null ? "nothing" : started.name));
        }
    }
}
