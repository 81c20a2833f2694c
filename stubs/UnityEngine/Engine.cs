// Stand-in for the rest of Unity's engine API that the scripts call: time, coroutines, logging,
// attributes, input, screen, application settings, assets, audio, physics settings and the
// handheld activity indicator. The host (Player) sets what the engine would read from the device.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeTime;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Runs the routine up to its next yield; a routine that yields is resumed by Player.
        internal void Step()
        {
            Player.coroutines.Remove(this);
            if (routine.MoveNext())
            {
                // Only WaitForSeconds delays resumption here, so any other yielded value resumes
                // on the next frame, including a nested Coroutine, which Unity would wait on until
                // it finishes.
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                resumeTime = Player.time + (wait == null ? 0f : wait.seconds);
                yieldFrame = Player.frameCount;
                Player.coroutines.Add(this);
            }
        }

        /// <summary>
        /// Unity stops a coroutine when its object is deactivated; here it only pauses while the
        /// object is inactive and carries on once the object is active again.
        /// </summary>
        internal void Resume()
        {
            if (!owner)
            {
                Player.coroutines.Remove(this);
            }
            else if (owner.gameObject.activeInHierarchy && Player.frameCount > yieldFrame && Player.time >= resumeTime)
            {
                Step();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This is fixed at 0.02 with no setter, whereas Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here; Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad = 0, BeforeSceneLoad = 1 }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad) { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
        public RuntimeInitializeLoadType loadType { get; private set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static bool mouseHeld, mouseWasHeld, mouseDown, mouseUp;
        internal static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 ever reports as held, pressed or released; Unity also reports the right
        /// and middle buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxEditor = 16 }

    public enum SystemLanguage { English = 10, Japanese = 22 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static string persistentDataPath { get; set; }
        public static int targetFrameRate { get; set; }

        public static bool isEditor
        {
            get
            {
                return platform == RuntimePlatform.LinuxEditor || platform == RuntimePlatform.WindowsEditor
                    || platform == RuntimePlatform.OSXEditor;
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        // Read-only views of the device's indicator, for tests.
        public static AndroidActivityIndicatorStyle activityIndicatorStyle { get; private set; }
        public static bool activityIndicatorShown { get; private set; }

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { activityIndicatorStyle = style; }
        public static void StartActivityIndicator() { activityIndicatorShown = true; }
        public static void StopActivityIndicator() { activityIndicatorShown = false; }

        internal static void Reset()
        {
            activityIndicatorStyle = AndroidActivityIndicatorStyle.DontShow;
            activityIndicatorShown = false;
        }
    }

    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        readonly List<AudioClip> played = new List<AudioClip>();

        // Read-only view of what the speaker played, for tests.
        public IReadOnlyList<AudioClip> playedClips { get { return played; } }

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>
        /// isPlaying turns false only through Stop, whereas Unity clears it once a clip that does
        /// not loop has ended.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip != null)
            {
                isPlaying = true;
                played.Add(clip);
            }
        }

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; }
    }

    public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
        public float bounciness { get; set; }
        public PhysicMaterialCombine frictionCombine { get; set; }
        public PhysicMaterialCombine bounceCombine { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
