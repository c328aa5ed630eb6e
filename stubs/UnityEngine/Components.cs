// Stand-ins for the engine's built-in components and assets: Animator (keeps its parameters; no
// clips play), legacy Animation, audio, colliders, CharacterController (the floor is y = 0),
// Rigidbody, and the plain asset types.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Avatar : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public Avatar avatar;
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0; }

        /// <summary>Back to the defaults: every parameter cleared.</summary>
        public void Rebind()
        {
            parameters.Clear();
        }

        /// <summary>No clips play, so the state has no name and no progress.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;

        public bool IsName(string name)
        {
            return false;
        }
    }

    /// <summary>The legacy animation component: remembers the clip it was last told to blend in.</summary>
    public class Animation : Behaviour
    {
        string playing;

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            playing = animation;
        }

        public void Stop()
        {
            playing = null;
        }

        public bool IsPlaying(string animation)
        {
            return playing == animation;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
    }

    public class CharacterController : Collider
    {
        public Vector3 velocity;
        public bool isGrounded;

        /// <summary>Moves the transform, stopping on the floor at y = 0; does nothing while disabled.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled)
            {
                return;
            }
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            isGrounded = end.y <= 0;
            if (isGrounded)
            {
                end.y = 0;
            }
            transform.position = end;
            velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
        }
    }
}
