// Stands in for the Unity engine's player loop and scene loading. EngineHost is not Unity's API:
// its public members are the host's side (registering scenes, making prefabs, running frames).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(Object target, float left, int frame)> destroying = new List<(Object, float, int)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string nextScene;
        static float sceneDelay;
        static int sceneFrame, frameCount;

        /// <summary>
        /// Not Unity's API: registers the code that builds the scene of that name, as its scene file
        /// would.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Not Unity's API: takes a built object and its children out of the scene, to serve as a
        /// prefab for Instantiate.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            prefab.asset = true;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
        }

        /// <summary>
        /// Not Unity's API: runs one frame of step seconds: Start, Update, coroutines, then the
        /// end-of-frame destroys and scene load.
        /// </summary>
        public static void Frame(float step)
        {
            frameCount++;
            // Any step is scaled and used as is, whereas Unity caps deltaTime at
            // Time.maximumDeltaTime.
            Time.deltaTime = step * Time.timeScale;
            foreach (Behaviour behaviour in Behaviours())
                if (Runs(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            foreach (Behaviour behaviour in Behaviours())
                if (Runs(behaviour) && behaviour.started) Call(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutines.Contains(coroutine) || coroutine.frame >= frameCount) continue;
                coroutine.wait -= Time.deltaTime;
                if (coroutine.wait > 0.0001f) continue;
                if (!Alive(coroutine) || !Advance(coroutine)) coroutines.Remove(coroutine);
            }
            for (int i = 0; i < destroying.Count; i++)
            {
                var entry = destroying[i];
                if (entry.frame < frameCount) entry.left -= Time.deltaTime;
                destroying[i] = entry;
                if (entry.left > 0.0001f) continue;
                destroying.RemoveAt(i--);
                DestroyNow(entry.target);
            }
            if (nextScene == null) return;
            if (sceneFrame < frameCount) sceneDelay -= step;
            if (sceneDelay > 0.0001f) return;
            string name = nextScene;
            nextScene = null;
            Load(name);
        }

        internal static void LoadScene(string name, float delay)
        {
            // An unknown name throws here, whereas Unity logs an error and loads nothing.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            nextScene = name;
            sceneDelay = delay;
            sceneFrame = frameCount;
        }

        static void Load(string name)
        {
            // The old scene's objects are only flagged destroyed, so none of them gets OnDisable
            // or OnDestroy as in a Unity scene load.
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
                foreach (Component component in gameObject.components) component.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            destroying.Clear();
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.transform.parent == null) Wake(gameObject);
        }

        internal static void Destroy(Object target, float seconds)
        {
            destroying.Add((target, seconds, frameCount));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component component in gameObject.components) component.destroyed = true;
                gameObject.transform.SetParent(null);
                objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                // Destroying a Transform is ignored without a word, whereas Unity logs an error.
                if (component is Transform) return;
                component.gameObject.components.Remove(component);
            }
            // No OnDisable or OnDestroy is called on what is destroyed, unlike Unity.
            target.destroyed = true;
            coroutines.RemoveAll(coroutine => !Alive(coroutine));
        }

        static List<Behaviour> Behaviours()
        {
            var found = new List<Behaviour>();
            foreach (GameObject gameObject in objects.ToArray())
                foreach (Component component in gameObject.components)
                    if (component is Behaviour behaviour) found.Add(behaviour);
            return found;
        }

        static bool Runs(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabledValue && behaviour.awoken && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Awake once, the first time the object is active; then OnEnable on each enabling.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy) return;
            var found = new List<Behaviour>();
            Collect(gameObject, found);
            foreach (Behaviour behaviour in found) Wake(behaviour);
        }

        internal static void Wake(Behaviour behaviour)
        {
            if (building || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabledValue && !behaviour.enabledCalled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enabledCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// A deactivated object stops its coroutines; its behaviours are enabled again on waking.
        /// </summary>
        internal static void Sleep(GameObject gameObject)
        {
            var found = new List<Behaviour>();
            Collect(gameObject, found);
            // Deactivation calls no OnDisable here, unlike Unity, which calls it on each enabled
            // behaviour.
            foreach (Behaviour behaviour in found) behaviour.enabledCalled = false;
            coroutines.RemoveAll(coroutine => !Alive(coroutine));
        }

        static void Collect(GameObject gameObject, List<Behaviour> found)
        {
            foreach (Component component in gameObject.components)
                if (component is Behaviour behaviour) found.Add(behaviour);
            foreach (Transform child in gameObject.transform.children.ToArray()) Collect(child.gameObject, found);
        }

        static bool Alive(Coroutine coroutine)
        {
            return !coroutine.owner.destroyed && coroutine.owner.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Runs the routine to its next yield: WaitForSeconds waits that long in scaled time, any
        /// other yield one frame.
        /// </summary>
        internal static bool Advance(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext()) return false;
            coroutine.wait = coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
            coroutine.frame = frameCount;
            return Alive(coroutine);
        }

        /// <summary>
        /// Calls a parameterless method by name, public or not, as the engine calls Update.
        /// </summary>
        internal static void Call(Behaviour behaviour, string name)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; type != null && method == null; type = type.BaseType)
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                // The return value is dropped, so an IEnumerator Start does not run as a
                // coroutine, unlike Unity, which starts it as one.
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
