/*
 * Sets up and drives the game from typed commands. Start prepares the data folders, rebuilds the
 * SQLite database, seeds the random generator, registers the four scene builders, then loads
 * MainMenu and runs one frame. Run reads one command line and acts on it. Most commands that act
 * run at least one engine frame afterwards, so each command's effects have been processed before
 * the next command is read. Commands name objects by path. Resolve and ResolveNth turn a path into
 * an object, and Show prints the tree of active objects with each object's label text, sprite,
 * fill, colour, alpha and screen position.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;
using UnityEngine;

namespace Host {

    // Plays Unity's part: packs the streaming assets, registers the scenes, loads MainMenu and
    // carries out the typed commands.
    public static class Game {

        /// <summary>
        /// The order of these steps matters. Engine.Reset comes first so that nothing from an
        /// earlier start remains. streamingAssetsPath is derived from persistentDataPath, so that
        /// path is set first. The database is packed before any scene is loaded, because
        /// ArmoryScene reads PNamNam.db while it builds. The scenes are registered before MainMenu
        /// is loaded.
        /// </summary>
        public static void Start(string dataFolder, int seed) {
            Engine.Reset();
            Directory.CreateDirectory(dataFolder);
            Application.persistentDataPath = Path.GetFullPath(dataFolder);
            Application.streamingAssetsPath = Path.Combine(Application.persistentDataPath, "StreamingAssets");
            // The SQL text is read from beside the executable, and the database is written inside
            // the data folder's StreamingAssets folder.
            PackDatabase(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "PNamNam.sql"), Path.Combine(Application.streamingAssetsPath, "PNamNam.db"));
            // A fixed seed means the same seed and the same commands replay the same run.
            UnityEngine.Random.seed = seed;
            Engine.RegisterScene("MainMenu", MainMenuScene.Build);
            Engine.RegisterScene("GamePlay", GamePlayScene.Build);
            Engine.RegisterScene("Story", StoryScene.Build);
            Engine.RegisterScene("Ending", EndingScene.Build);
            Engine.LoadScene("MainMenu");
            Engine.Frame();
        }

        // Builds the bundled database from its SQL text, as the build would pack it.
        static void PackDatabase(string sqlFile, string dbFile) {
            Directory.CreateDirectory(Path.GetDirectoryName(dbFile));
            // File.Delete does not throw when the file is absent, but its folder must exist. That
            // is why the folder is created just above. Deleting the file first makes every start
            // rebuild the database from the SQL text.
            File.Delete(dbFile);
            // With pooling off, disposing the connection releases the file, so later read-only
            // connections open a finished file.
            using (SqliteConnection c = new SqliteConnection("Data Source=" + dbFile + ";Pooling=False")) {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                cmd.CommandText = File.ReadAllText(sqlFile);
                // The whole SQL text runs as one command, with all its statements executed in
                // turn.
                cmd.ExecuteNonQuery();
            }
        }

        // Runs one command line; false once the user quits.
        public static bool Run(string line) {
            // Splitting into at most four words leaves any further spaces inside the fourth word.
            // For example, "send Menu Greet hello world" gives send, Menu, Greet and "hello
            // world".
            string[] w = line.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing, and the program keeps reading.
            if (w.Length == 0) return true;
            // click and show take the rest of the line: a name may hold spaces ("GetIt Button").
            string path = w.Length > 1 ? line.Trim().Substring(w[0].Length).Trim() : null;
            switch (w[0]) {
                case "click": {
                    GameObject go = Resolve(path);
                    // A click is refused when the object is missing, is inactive in the hierarchy,
                    // or has a disabled collider. An object without any collider can still be
                    // clicked.
                    if (go == null || !go.activeInHierarchy || (go.GetComponent<Collider>() != null && !go.GetComponent<Collider>().enabled)) {
                        Engine.Print("cannot click " + path);
                    } else {
                        // SendMessage reaches OnClick on every script of the object, such as
                        // ButtonActivate and ButtonMessage.
                        go.SendMessage("OnClick");
                    }
                    // A frame runs whether or not the click was refused.
                    Engine.Frame();
                    break;
                }
                case "send": {
                    // Unlike click, send takes its path from the second word only, so the path
                    // cannot hold spaces. The third word is the method name, and the optional
                    // fourth is its argument, typed by Argument.
                    GameObject go = Resolve(w[1]);
                    if (go == null) {
                        Engine.Print("no object " + w[1]);
                    } else {
                        object arg = w.Length > 3 ? Argument(w[3]) : null;
                        foreach (Component c in go.GetComponents<MonoBehaviour>()) Engine.Call(c, w[2], arg);
                    }
                    Engine.Frame();
                    break;
                }
                case "tap":
                    Input.SetTap(new Vector3(Num(w[1]), Num(w[2]), 0f));
                    Engine.Frame();
                    break;
                case "key":
                    Input.SetKey(w[1]);
                    Engine.Frame();
                    break;
                case "wait":
                    // wait hands its seconds to Engine.Run instead of running a single frame.
                    Engine.Run(Num(w[1]));
                    break;
                case "screen":
                    // screen only stores the size and does not run a frame.
                    Screen.width = (int)Num(w[1]);
                    Screen.height = (int)Num(w[2]);
                    break;
                case "load":
                    Application.LoadLevel(w[1]);
                    Engine.Frame();
                    break;
                case "show":
                    Show(path);
                    break;
                case "quit":
                    // Returning false ends the reading loop in Main.
                    return false;
                default:
                    Engine.Print("commands: click PATH, send PATH METHOD [ARG], tap X Y, key NAME, wait SECONDS, show [PATH], screen W H, load SCENE, quit");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Parsing with the invariant culture means "0.5" is read the same under every locale.
        /// </summary>
        static float Num(string s) {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// At most two decimals are printed: 0.456 gives "0.46" and 1 gives "1".
        /// </summary>
        static string Num(float f) {
            return f.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whole numbers are tried first, then floats, and anything else stays text. "3" becomes
        /// int 3, "2.5" becomes float 2.5, and "Yes" stays a string.
        /// </summary>
        static object Argument(string s) {
            int i;
            float f;
            if (int.TryParse(s, out i)) return i;
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
            return s;
        }

        // A path names an object by its name, then its descendants: "Menu/Worlds/World1".
        public static GameObject Resolve(string path) {
            // Any "#" anywhere in the path sends the whole path to ResolveNth.
            if (path.Contains("#")) return ResolveNth(path);
            // The first part must equal an object's own name. The rest is a slash path that
            // Transform.Find follows below that object.
            string[] parts = path.Split(new char[] { '/' }, 2);
            GameObject found = null;
            foreach (GameObject go in Engine.Objects()) {
                if (go.name != parts[0]) continue;
                GameObject target = go;
                if (parts.Length > 1) {
                    Transform t = go.transform.Find(parts[1]);
                    if (t == null) continue;
                    target = t.gameObject;
                }
                // An active match wins at once. Otherwise the first inactive match is returned, or
                // null if nothing matched. For example, "Close" gives whichever Close button is
                // currently shown.
                if (target.activeInHierarchy) return target;
                if (found == null) found = target;
            }
            return found;
        }

        // A part NAME#N is the N-th object so named (below the part before it): "Worlds/World(Clone)#2".
        static GameObject ResolveNth(string path) {
            // The first part is searched among Engine.Objects, and each later part among the
            // direct children of the previous match. Unlike Resolve, this search ignores whether
            // objects are active.
            Transform t = null;
            foreach (string part in path.Split('/')) {
                int hash = part.LastIndexOf('#'), n;
                string name = part;
                // Without "#", or when the text after "#" is not an integer, N is 1. "#0" never
                // matches, because the countdown starts below zero.
                if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out n)) n = 1;
                else name = part.Substring(0, hash);
                Transform next = null;
                foreach (object o in t == null ? (System.Collections.IEnumerable)Engine.Objects() : t) {
                    Transform c = o is GameObject ? ((GameObject)o).transform : (Transform)o;
                    // Because && stops early, n counts down only on objects whose names match.
                    if (c.name == name && --n == 0) {
                        next = c;
                        break;
                    }
                }
                if (next == null) return null;
                t = next;
            }
            // t cannot be null here: the loop runs at least once, and returns null whenever a part
            // finds nothing.
            return t.gameObject;
        }

        static void Show(string path) {
            if (path != null) {
                GameObject go = Resolve(path);
                if (go == null) Engine.Print("no object " + path);
                else Show(go.transform, 0);
                return;
            }
            // Only parentless objects are started here. Their children are printed by the
            // recursion.
            foreach (GameObject go in Engine.Objects()) if (go.transform.parent == null) Show(go.transform, 0);
        }

        // Nothing is listed under a hidden parent.
        static void Show(Transform t, int depth) {
            if (!t.gameObject.activeInHierarchy) return;
            StringBuilder line = new StringBuilder(new string(' ', depth * 2) + t.name);
            UILabel label = t.GetComponent<UILabel>();
            if (label != null) line.Append(" \"" + label.text + "\"");
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null) {
                line.Append(" [" + sprite.spriteName + "]");
                // Fill is printed only when it is below 1; a fill of 0.25 adds " fill 0.25".
                if (sprite.fillAmount < 1f) line.Append(" fill " + Num(sprite.fillAmount));
            }
            UIWidget widget = t.GetComponent<UIWidget>();
            // White widgets print no colour, because a colour is printed only when at least one
            // channel is below 1.
            if (widget != null && (widget.color.r < 1f || widget.color.g < 1f || widget.color.b < 1f)) {
                line.Append(" colour " + Num(widget.color.r) + " " + Num(widget.color.g) + " " + Num(widget.color.b));
            }
            if (widget != null && widget.alpha < 1f) line.Append(" alpha " + Num(widget.alpha));
            // A 3D object's place on the screen, through the camera that draws it: the one under
            // its root, else the main camera.
            Collider col = t.GetComponent<Collider>();
            Camera cam = t.root.GetComponentInChildren<Camera>() ?? Camera.main;
            // Only objects with an enabled collider, outside any UIRoot tree, get a screen
            // position.
            if (col != null && col.enabled && t.root.GetComponent<UIRoot>() == null && cam != null) {
                Vector3 p = cam.WorldToScreenPoint(t.position);
                // A point with z above 0 lies in front of the camera. It is printed in whole
                // pixels, for example " @ 512 300".
                if (p.z > 0) line.Append(" @ " + Mathf.Round(p.x) + " " + Mathf.Round(p.y));
            }
            Engine.Print(line.ToString());
            foreach (Transform child in t) Show(child, depth + 1);
        }
    }
}
