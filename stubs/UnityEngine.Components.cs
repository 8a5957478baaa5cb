// Stand-in for the Unity engine's plain components and assets (physics bodies hold values only,
// nothing is simulated, drawn or heard) and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// Velocity changes at once and as if the mass were 1. Unity applies the force at the next
        /// physics step and divides it by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    /// <summary>What the physics engine would hand to OnCollision*: the host builds it.</summary>
    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        /// <summary>
        /// Unless the host replaces it, this holds one contact at the origin with a zero normal. In
        /// Unity the contacts come from the physics step.
        /// </summary>
        public ContactPoint[] contacts = { new ContactPoint() };

        public Collision(Collider collider, Vector3 relativeVelocity = default)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider other => collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;

        /// <summary>The state last played.</summary>
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
        }

        public void Play(int stateNameHash)
        {
            state = stateNameHash.ToString();
        }
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        public bool enableEmission = true;

        public void Emit(int count)
        {
            emitted += count;
        }
    }

    public class HingeJoint : Component
    {
        public bool useMotor;
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();

        public int positionCount
        {
            get => positions.Count;
            set
            {
                positions.Clear();
                positions.AddRange(new Vector3[value]);
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
    }

    public static class RenderSettings
    {
        public static Color fogColor;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Remembers the clip it last played; there is no sound output.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip oneShot)
        {
            lastPlayed = oneShot;
        }

        public AudioClip lastPlayed { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is discarded here, while in Unity it draws a label above the field in the
        /// inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
