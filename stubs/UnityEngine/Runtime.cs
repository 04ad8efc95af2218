// Stand-in for the rest of the Unity API that the scripts call: time, scenes, logging, audio,
// rendering, resources and the immediate-mode GUI. Nothing is drawn or heard here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Clears the scene, but for the objects kept on load, and builds scene index at
        /// the start of the next frame.</summary>
        public static void LoadLevel(int index) => Engine.Load(index);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The asset of that name in the Resources folder beside the program, or null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!loaded.ContainsKey(path) && Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Any())
            {
                loaded[path] = (Object)Activator.CreateInstance(systemTypeInstance);
                loaded[path].name = path;
            }
            return loaded.GetValueOrDefault(path);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class GUIStyle { }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }

        /// <summary>True in the OnGUI pass that follows a tap inside the button.</summary>
        public static bool Button(Rect position, string text, GUIStyle style) =>
            Engine.tap is float[] p && p[0] >= position.x && p[0] < position.x + position.width
                && p[1] >= position.y && p[1] < position.y + position.height;
    }
}
