// Stand-in for the Unity engine: time, the application, settings storage, logging and the plain
// components (light, animation, sound, rigidbody, navigation agent) that hold what the scripts set.
// Nothing is rendered or heard; each component keeps its state for the scripts and the start.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Returns the raw deltaTime, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        // Loads at the end of the frame.
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        public static void Quit() => Host.QuitRequested = true;
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
    }

    public class Sprite : Object { }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    // Holds its parameters; every state lasts stateLength seconds.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float stateLength = 1;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    // Plays a clip for clipLength seconds of game time.
    public class Animation : Behaviour
    {
        public float clipLength = 1;
        float playingUntil = -1;
        public bool isPlaying => Time.time < playingUntil;
        public void Play() => playingUntil = Time.time + clipLength;
        public void Play(string animation) => Play();
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public float volume = 1, pitch = 1;
        public bool isPlaying => playing && enabled && !AudioListener.pause;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public enum RigidbodyConstraints { None }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
    }
}
