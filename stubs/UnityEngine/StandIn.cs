// Stand-in for the Unity engine: the hooks its stand-ins share (not part of Unity's API).
// Report prints what a device or service would have shown; Later runs an answer on a coming frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class StandIn
    {
        public static readonly List<string> Reports = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public const float FrameTime = 1f / 60f;

        // ---- what the start (and a test) uses to run the engine ----

        // A fresh engine, with saved preferences read again from the data folder.
        public static void Boot(string firstScene)
        {
            Engine.Reset();
            PlayerPrefs.Forget();
            Reports.Clear(); Errors.Clear();
            Time.time = Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f; Time.frameCount = 0;
            Application.quitRequested = false;
            Input.current.Clear(); Input.queuedTouches.Clear(); Input.queuedKeys.Clear();
            EventSystems.EventSystem.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            Purchasing.StandardPurchasingModule.ClearPaid();
            if (firstScene != null) SceneManagement.SceneManager.Load(firstScene);
        }

        public static void Frame() { Engine.Frame(FrameTime); }

        // Plays whole frames for the given seconds of device time.
        public static void Play(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames && !Application.quitRequested; i++) Frame();
        }

        // A finger put down, moved or lifted (null) on the coming frame.
        public static void Touch(int finger, Vector2? position) { Input.queuedTouches[finger] = position; }
        public static void Key(KeyCode key) { Input.queuedKeys.Add(key); }

        // The app goes to the background (true) or comes back (false).
        public static void Pause(bool paused) { Engine.SendAll("OnApplicationPause", paused); }

        // Marks a built hierarchy as a prefab: out of the scene, never awake, a source for Instantiate.
        public static T Prefab<T>(T o) where T : Object
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) { Engine.MarkPrefab(g, true); g.kept = true; }
            return o;
        }

        // Art and sounds that live outside the scene, for Resources.FindObjectsOfTypeAll.
        public static T Asset<T>(T o) where T : Object { Engine.Assets.Add(o); return o; }

        public static void Report(string line)
        {
            Reports.Add(line);
            Console.WriteLine(line);
        }

        static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();

        // Runs the action on the first frame after the given seconds of device (unscaled) time.
        public static void Later(float seconds, Action action)
        {
            later.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, action));
        }

        internal static void RunLater()
        {
            for (int i = 0; i < later.Count; i++)
            {
                if (later[i].Key > Time.realtimeSinceStartup) continue;
                Action a = later[i].Value;
                later.RemoveAt(i--);
                a();
            }
        }

        internal static void ClearLater() { later.Clear(); }
    }
}
