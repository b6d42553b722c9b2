// The host's part: starts the game as a phone would, steps its frames, and turns commands into
// taps, the Back key and screen dumps.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>What the scene's inspector and the phone set.</summary>
    public class Options
    {
        /// <summary>
        /// Start maps this to Application.systemLanguage: true gives Japanese, false gives English,
        /// and no other language can be chosen here.
        /// </summary>
        public bool japanese;
        /// <summary>
        /// A path that may be relative; Start makes it absolute against the current directory and
        /// creates the folder.
        /// </summary>
        public string data = "data";
        public bool debug, deleteAll, noAds, eea;
    }

    public static class Phone
    {
        /// <summary>
        /// Each frame advances the game by exactly this fixed step, 1/30 s, however much real time
        /// passes.
        /// </summary>
        public const float FrameStep = 1f / 30f;

        public static void Start(Options o)
        {
            PlayerLoop.Reset();
            Application.systemLanguage = o.japanese ? SystemLanguage.Japanese : SystemLanguage.English;
            Application.persistentDataPath = System.IO.Path.GetFullPath(o.data);
            // CreateDirectory does nothing when the folder already exists, so Start can run again
            // on the same data folder.
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            WebMediator.inEEA = o.eea;
            // Built last, after the language, save path and region are set, so the scene's scripts
            // see these settings whenever they first read them.
            Scene.Build(o);
        }

        public static void Frame() { PlayerLoop.Frame(FrameStep); }

        /// <summary>Runs the frames of that many game seconds at once.</summary>
        public static void Run(float seconds)
        {
            // Steps whole frames while t < seconds and stops early once PlayerLoop.quit is set;
            // zero or negative seconds run no frame, and Run(0.5) runs about 15 frames, since t
            // sums float steps and can land just under or over a multiple.
            for (float t = 0; t < seconds && !PlayerLoop.quit; t += FrameStep) Frame();
        }

        /// <summary>Runs one command line; a wait answers its seconds, the rest 0.</summary>
        public static float Command(string line)
        {
            // Splits on spaces and drops empty words, so "tap   bt_collect" still gives two words.
            string[] w = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
            // A blank line returns 0 and logs nothing.
            if (w.Length == 0) return 0;
            Debug.Log("> " + line.Trim());
            switch (w[0])
            {
                // The when clauses check the word count; a known command with the wrong count
                // falls to default and prints the usage.
                case "tap" when w.Length == 2: Tap(w[1]); break;
                // float.Parse throws on a word that isn't a number in the current culture.
                case "click" when w.Length == 3: PlayerLoop.Click(float.Parse(w[1]), float.Parse(w[2])); break;
                case "back": PlayerLoop.Back(); break;
                // Command only reports the seconds; the caller must run them, for example with
                // Run.
                case "wait" when w.Length == 2: return float.Parse(w[1]);
                // Written straight to the console, not through Debug.Log.
                case "show": System.Console.Write(Show()); break;
                default: Debug.Log("commands: tap NAME | click X Y | back | wait SECONDS | show"); break;
            }
            return 0;
        }

        /// <summary>A button by its object's name, or a touch on the screen over a touchable object.</summary>
        public static void Tap(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
                Debug.Log("nothing named " + name + " is on the screen");
            else if (go.GetComponent<UIButton>() is UIButton b)
            {
                // Only logged: OnClick is still called, and UIButton.OnClick sends nothing while
                // isEnabled is false.
                if (!b.isEnabled) Debug.Log(name + " is disabled");
                b.OnClick();
            }
            else if (go.GetComponent<BoxCollider>() is BoxCollider c)
            {
                // Reached only without a UIButton, so an object with both is pressed as a button;
                // the collider's center is added to the world position as an offset, then the main
                // camera turns it into the screen point for PlayerLoop.Click.
                Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position + c.center);
                PlayerLoop.Click(p.x, p.y);
            }
            else Debug.Log(name + " can't be tapped");
        }

        /// <summary>The active objects with what they show, what OnGUI draws, and the music.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in All())
            {
                // activeInHierarchy also skips objects whose parent is inactive, such as the
                // worker and its rope and wood before Worker.StartWork shows them.
                if (!go.activeInHierarchy) continue;
                var parts = new List<string>();
                // A sprite is listed only with an animation; a paused frame is truncated, so 12.7
                // prints as frame 12, and the position is rounded to whole pixels.
                if (go.GetComponent<SsSprite>() is SsSprite ss && ss.Animation != null)
                    parts.Add("clip " + ss.Animation.name + (ss.IsPlaying() ? " playing" : " frame " + (int)ss.AnimFrame) + " at (" + go.transform.position.x.ToString("0") + ", " + go.transform.position.y.ToString("0") + ")");
                if (go.GetComponent<SpriteRenderer>() is SpriteRenderer r && r.sprite != null) parts.Add("sprite " + r.sprite.name);
                if (go.GetComponent<UISprite>() is UISprite u) parts.Add("ui " + u.spriteName);
                if (go.GetComponent<UISlider>() is UISlider sl) parts.Add("slider " + sl.sliderValue.ToString("0.00"));
                if (go.GetComponent<UIButton>() is UIButton b) parts.Add(b.isEnabled ? "enabled" : "disabled");
                if (go.GetComponent<Animation>() is Animation a && a.current != null) parts.Add("animation " + a.current);
                if (go.GetComponent<ParticleSystem>() is ParticleSystem p && p.isPlaying) parts.Add("particles");
                // Objects with none of these parts are left out.
                if (parts.Count > 0) sb.AppendLine("  " + go.name + ": " + string.Join(", ", parts));
            }
            // A null texture prints as nothing; the rectangle prints through Rect.ToString.
            foreach (KeyValuePair<Rect, Texture> d in GUI.drawn) sb.AppendLine("  GUI: " + (d.Value == null ? "nothing" : d.Value.name) + " at " + d.Key);
            // The music is read from the AudioSource on the scene2 copy's root; with no such
            // object, or one not playing, the line says none.
            GameObject s2 = GameObject.Find("scene2(Clone)");
            AudioSource music = s2 == null ? null : s2.GetComponent<AudioSource>();
            sb.AppendLine("  music: " + (music != null && music.isPlaying ? music.clip.name + " at " + music.time.ToString("0.0") + " s" : "none"));
            return sb.ToString();
        }

        static IEnumerable<GameObject> All()
        {
            // Only these three roots are walked, in this order, and a missing one is skipped;
            // anything outside their trees never appears in Show.
            foreach (GameObject root in new[] { GameObject.Find("Manager"), GameObject.Find("Main Camera"), GameObject.Find("scene2(Clone)") })
                if (root != null)
                    foreach (GameObject go in Tree(root)) yield return go;
        }

        /// <summary>
        /// Depth-first, each parent before its children, children in index order.
        /// </summary>
        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
                foreach (GameObject c in Tree(go.transform.GetChild(i).gameObject)) yield return c;
        }
    }
}
