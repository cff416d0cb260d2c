// Stand-in for the Unity player loop: what Unity does each frame, scene loading, and the printed
// lines. Not a Unity API: the example and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static List<MonoBehaviour> wakeQueue;
        internal static string sceneName = "";
        internal static string pendingScene;
        internal static List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
        public static int frame;
        public static bool quit;
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Printed = new List<string>();
        public static List<GameObject> Objects => objects.ToList();

        public static void Print(string line)
        {
            Printed.Add(line);
            Out.WriteLine(line);
        }

        // Unity logs an exception thrown by a script and goes on with the frame.
        internal static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Objects created inside build are woken together once all of them exist.
        public static void Build(Action build)
        {
            wakeQueue = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                List<MonoBehaviour> queue = wakeQueue;
                wakeQueue = null;
                foreach (MonoBehaviour mb in queue)
                    if (mb && mb.gameObject.activeInHierarchy) Wake(mb);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (wakeQueue != null) { wakeQueue.Add(mb); return; }
            if (mb.awoken) return;
            mb.awoken = true;
            mb.Send("Awake");
        }

        // A prefab stays out of the scene until Instantiate copies it in.
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject g in go.Tree()) { g.prefab = true; objects.Remove(g); }
            return go;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
            sceneName = name;
            Build(scenes[name]);
            foreach (AsyncOperation op in pendingLoads) op.isDone = true;
            pendingLoads.Clear();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (GameObject g in go.Tree().Reverse())
                {
                    foreach (Component c in g.components)
                        DestroyNow(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
                return;
            }
            var component = (Component)o;
            if (component is MonoBehaviour mb && mb.awoken) mb.Send("OnDestroy");
            component.destroyed = true;
        }

        private static IEnumerable<T> Live<T>() where T : Behaviour =>
            objects.ToList().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList()
                .Where(b => b && b.isActiveAndEnabled);

        // One frame in Unity's order: Start, Update, coroutines, animators, LateUpdate, then the
        // deferred Destroy calls and a pending scene load.
        public static void Frame(float seconds = 1f / 60f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; mb.Send("Start"); }
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.started && mb.isActiveAndEnabled) mb.Send("Update");
            foreach (MonoBehaviour mb in objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
                foreach (Coroutine c in mb.routines.ToList())
                    if (!mb || !mb.gameObject.activeInHierarchy) mb.routines.Clear();
                    else if (c.frame < frame && c.Ready && !c.Step()) mb.routines.Remove(c);
            foreach (Animator a in Live<Animator>()) a.Tick(Time.deltaTime);
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.started && mb.isActiveAndEnabled) mb.Send("LateUpdate");
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            Input.keys.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>()) mb.Send("OnApplicationQuit");
            quit = true;
        }

        // A clean engine for a new run: no objects, default device, time and services.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            pendingScene = null;
            pendingLoads.Clear();
            sceneName = "";
            frame = 0;
            quit = false;
            Printed.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.acceleration = new Vector3(0, 0, -1);
            Input.touches = new Touch[0];
            Input.keys.Clear();
            Screen.width = 720;
            Screen.height = 1280;
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Random.InitState(1);
            Social.Active = null;
            NorvaRixAds.IsLoaded = false;
            Notifications.LocalNotification.pending.Clear();
        }
    }
}
