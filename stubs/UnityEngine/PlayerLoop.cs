// Stand-in for the Unity engine (UnityEngine): the player loop that a host drives frame by frame,
// with time, input and coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool endOfFrame;

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal bool Step()
        {
            endOfFrame = false;
            if (!routine.MoveNext())
            {
                owner.coroutines.Remove(this);
                return false;
            }
            object y = routine.Current;
            if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            else resumeAt = 0;
            endOfFrame = y is WaitForEndOfFrame;
            resumeFrame = endOfFrame ? Time.frameCount : Time.frameCount + 1;
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static bool mouseDown, mouseUp, escapeUp;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && escapeUp; }
    }

    /// <summary>
    /// What the host calls: a fresh world, one frame at a time, and the input of the next frames.
    /// Order in a frame: Awake for newly active behaviours, Start, Update, coroutines, engine
    /// components (animations, sound), OnGUI, then end-of-frame coroutines.
    /// </summary>
    public static class PlayerLoop
    {
        public static bool quit;
        static readonly Queue<System.Action> pendingInput = new Queue<System.Action>();

        public static void Reset()
        {
            foreach (GameObject go in GameObject.scene.ToArray()) go.destroyed = true;
            GameObject.scene.Clear();
            pendingInput.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            quit = false;
            Input.mouseDown = Input.mouseUp = Input.escapeUp = false;
            PlayerPrefs.Reload();
            Resources.Clear();
        }

        /// <summary>Touches the screen at pixels (origin bottom-left): down in one frame, up in the next.</summary>
        public static void Click(float x, float y)
        {
            pendingInput.Enqueue(() => { Input.mousePosition = new Vector3(x, y, 0); Input.mouseDown = true; });
            pendingInput.Enqueue(() => { Input.mouseUp = true; });
        }

        /// <summary>The phone's Back key, released in the next frame.</summary>
        public static void Back()
        {
            pendingInput.Enqueue(() => { Input.escapeUp = true; });
        }

        public static void Frame(float dt)
        {
            Input.mouseDown = Input.mouseUp = Input.escapeUp = false;
            if (pendingInput.Count > 0) pendingInput.Dequeue()();
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;

            foreach (GameObject go in Live()) if (go.transform.parent == null) go.AwakeTree();
            foreach (MonoBehaviour b in Active())
            {
                if (b.started || !b.awoken) continue;
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Active()) if (b.started) b.Call("Update");
            foreach (MonoBehaviour b in Active())
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (!c.endOfFrame && c.resumeAt <= Time.time && c.resumeFrame <= Time.frameCount && b.coroutines.Contains(c) && b.gameObject.activeInHierarchy) c.Step();
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) c.EngineUpdate(dt);
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Active()) if (b.started) b.Call("OnGUI");
            foreach (MonoBehaviour b in Active())
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (c.endOfFrame && b.coroutines.Contains(c)) c.Step();
        }

        /// <summary>Destroys every object, as the engine does when the application ends.</summary>
        public static void End()
        {
            foreach (GameObject go in Live()) if (go.transform.parent == null) go.DestroyTree();
        }

        static List<GameObject> Live()
        {
            return GameObject.scene.FindAll(go => !go.destroyed);
        }

        static IEnumerable<MonoBehaviour> Active()
        {
            foreach (GameObject go in Live())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.enabled && !b.destroyed && go.activeInHierarchy && !go.destroyed) yield return b;
        }
    }
}
