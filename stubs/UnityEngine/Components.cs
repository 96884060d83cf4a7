// Stand-in for the Unity engine's Camera, Canvas, Material and ParticleSystem. Nothing is rendered or simulated:
// the camera projects points onto Screen's pixels, and a particle system only keeps its playing state and colour.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>
        /// The first running camera.
        /// </summary>
        public static Camera main => Host.Find<Camera>();

        /// <summary>
        /// A perspective projection: the centre of the screen is straight ahead, and the vertical field of view
        /// spans the screen's height. z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var pixelsPerUnit = Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f) / local.z;
            return new Vector3(Screen.width / 2f + local.x * pixelsPerUnit, Screen.height / 2f + local.y * pixelsPerUnit, local.z);
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public class Material : Object
    {
    }

    public class ParticleSystem : Component
    {
        [SerializeField] private Color startColour = Color.white;

        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get => new MinMaxGradient(system.startColour);
                set => system.startColour = value.color;
            }
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public Color color { get; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0,
        EmailAddress = 7
    }

    /// <summary>
    /// The on-screen keyboard is a device: Open records the options it was given, and the host types into the
    /// open keyboard and finishes it.
    /// </summary>
    public class TouchScreenKeyboard
    {
        public enum Status
        {
            Visible,
            Done
        }

        private TouchScreenKeyboard()
        {
        }

        /// <summary>
        /// The keyboard opened last, as the host sees it.
        /// </summary>
        public static TouchScreenKeyboard opened { get; internal set; }

        public string text { get; set; }
        public Status status { get; private set; }
        public TouchScreenKeyboardType type { get; private set; }
        public bool autocorrection { get; private set; }
        public bool multiline { get; private set; }
        public int characterLimit { get; private set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, int characterLimit)
        {
            return opened = new TouchScreenKeyboard
            {
                text = text,
                type = keyboardType,
                autocorrection = autocorrection,
                multiline = multiline,
                characterLimit = characterLimit
            };
        }

        /// <summary>
        /// The user presses done.
        /// </summary>
        public void Finish() => status = Status.Done;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
