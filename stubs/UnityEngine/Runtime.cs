// Stand-in for Unity's runtime services that the scripts call: Time (the one simulated clock),
// Debug (to stdout), PlayerPrefs (in memory), Application, Screen, Input, SceneManager, WWW,
// Analytics, and the small types they use. Unity itself is not here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum KeyCode { None, Escape }

    public sealed class ExecuteInEditMode : Attribute { }
    public class Texture2D : Object { }
    public class Coroutine { internal bool isDone; }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get { return EngineHost.Frame * EngineHost.FrameTime; } }
        /// <summary>
        /// This is the simulated frame clock, whereas Unity's realtimeSinceStartup is wall-clock
        /// time.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static float deltaTime { get { return EngineHost.FrameTime; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(Convert.ToString(message)); }
        public static void LogError(object message) { Write("ERROR " + message); }

        static void Write(string line)
        {
            EngineHost.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return _prefs.ContainsKey(key); }
        public static void DeleteAll() { _prefs.Clear(); }
        public static void Save() { }
        public static void SetInt(string key, int value) { _prefs[key] = value; }
        public static void SetFloat(string key, float value) { _prefs[key] = value; }
        public static void SetString(string key, string value) { _prefs[key] = value; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }

        static T Get<T>(string key, T fallback)
        {
            return _prefs.TryGetValue(key, out object v) && v is T t ? t : fallback;
        }
    }

    public static class Application
    {
        public static bool isLoadingLevel { get; internal set; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineHost.KeyDown(key); }
    }

    public static class Random
    {
        static System.Random _random = new System.Random(1);

        internal static void Seed(int seed) { _random = new System.Random(seed); }
        /// <summary>
        /// NextDouble never returns 1, whereas Unity's Random.value can return 1.
        /// </summary>
        public static float value { get { return (float)_random.NextDouble(); } }
        public static int Range(int min, int max) { return _random.Next(min, max); }
    }

    // Fetches at construction: file:// from disk, http(s) with a short timeout.
    public class WWW
    {
        static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get; private set; } = "";

        /// <summary>
        /// The fetch blocks inside the constructor, so isDone is already true on return, whereas
        /// Unity's WWW downloads asynchronously.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file://")) text = File.ReadAllText(new Uri(url).LocalPath);
                else
                {
                    HttpResponseMessage response = _http.GetAsync(url).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    else text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return EngineHost.Active; }
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName, -1); }
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(null, sceneBuildIndex); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { Debug.Log("Analytics.CustomEvent " + customEventName); }
    }
}
