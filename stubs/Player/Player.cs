// The stand-in for the host's part of Unity's player: it loads scene 0 and runs frames at a steady rate, in
// real time, while it takes typed commands, one a line:
//   show [path]        the active objects under path, with each UILabel's text, UISprite's name, UITexture's
//                      texture, UIInput's, UIToggle's and UISlider's value, and a scrolled UIPanel's offset (the
//                      stand-in for the screen)
//   click path         NGUI's press, release and click on that object (the left mouse button)
//   rclick path        the same with the right mouse button
//   type path text     the UIInput's value
//   key KeyCode [seconds]  a key pressed for one frame, or held down for that long while the next commands run
//   mouse x y          the mouse position
//   focus true|false   the program's window gets or loses the focus (another app came to the front)
//   wait seconds       frames run for that long
//   quit
// A path is an object's path from its root, or the end of it (Team_IDLogin/UIBtn_ID_Login).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace StandIn
{
    public class Player : IDisposable
    {
        private class Command
        {
            public string Line;
            public int FramesLeft;
            public TaskCompletionSource<string> Done = new TaskCompletionSource<string>();
        }

        private readonly string appFolder;
        private readonly string dataFolder;
        private readonly BlockingCollection<Command> commands = new BlockingCollection<Command>();
        private readonly Thread thread;
        private volatile bool running = true;
        private readonly Dictionary<KeyCode, int> heldKeys = new Dictionary<KeyCode, int>();

        /// <summary>appFolder holds Data/ (the scene table and StreamingAssets); dataFolder is the run's data.</summary>
        public Player(string appFolder, string dataFolder)
        {
            this.appFolder = appFolder;
            this.dataFolder = dataFolder;
            thread = new Thread(Run) { IsBackground = true, Name = "frames" };
        }

        public bool HasQuit
        {
            get { return !running; }
        }

        public void Start()
        {
            thread.Start();
        }

        /// <summary>Runs one typed command between two frames and gives what it printed.</summary>
        public string Execute(string line)
        {
            Command command = new Command { Line = line.Trim() };
            if (!running)
            {
                return "the program has quit";
            }
            commands.Add(command);
            return command.Done.Task.Result;
        }

        public void Dispose()
        {
            if (running)
            {
                Execute("quit");
            }
            thread.Join();
        }

        private void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            long frame = 0;
            Engine.Start(appFolder, dataFolder);
            Command pending = null;
            while (running)
            {
                while (pending == null && commands.TryTake(out pending))
                {
                    string result = Perform(pending);
                    if (result != null)
                    {
                        pending.Done.SetResult(result);
                        pending = null;
                    }
                }
                if (pending != null && pending.FramesLeft-- <= 0)
                {
                    pending.Done.SetResult(string.Empty);
                    pending = null;
                    continue;
                }
                foreach (KeyCode key in heldKeys.Keys.ToArray())
                {
                    if (--heldKeys[key] < 0)
                    {
                        heldKeys.Remove(key);
                        Engine.HoldKey(key, false);
                    }
                }
                Engine.Frame();
                if (Engine.QuitRequested)
                {
                    Quit();
                }
                frame++;
                int sleep = (int)(frame * Engine.FrameStep * 1000 - clock.ElapsedMilliseconds);
                if (sleep > 0)
                {
                    Thread.Sleep(sleep);
                }
            }
            if (pending != null)
            {
                pending.Done.TrySetResult("the program has quit");
            }
            foreach (Command left in commands.ToArray())
            {
                left.Done.TrySetResult("the program has quit");
            }
        }

        private void Quit()
        {
            running = !Engine.Quit();
        }

        /// <summary>Does a command; null while it still takes frames (wait).</summary>
        private string Perform(Command command)
        {
            string[] words = command.Line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string verb = words.Length > 0 ? words[0] : string.Empty;
            try
            {
                switch (verb)
                {
                    case "":
                        return string.Empty;
                    case "show":
                        return Show(words.Length > 1 ? command.Line.Substring(5).Trim() : null);
                    case "click":
                        return Click(Find(command.Line.Substring(6).Trim()), 0);
                    case "rclick":
                        return Click(Find(command.Line.Substring(7).Trim()), 1);
                    case "type":
                        Find(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
                        return string.Empty;
                    case "key":
                        KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                        if (words.Length > 2)
                        {
                            Engine.HoldKey(key, true);
                            heldKeys[key] = (int)Math.Round(double.Parse(words[2], CultureInfo.InvariantCulture) / Engine.FrameStep);
                        }
                        else
                        {
                            Engine.PressKey(key);
                        }
                        return string.Empty;
                    case "focus":
                        Engine.Focus(bool.Parse(words[1]));
                        return string.Empty;
                    case "mouse":
                        // Writes Input.mousePosition directly, which this stub allows; in Unity,
                        // Input.mousePosition is read-only and comes from the real mouse.
                        Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f);
                        return string.Empty;
                    case "wait":
                        command.FramesLeft = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameStep);
                        return null;
                    case "quit":
                        Quit();
                        return string.Empty;
                    default:
                        return "unknown command: " + verb;
                }
            }
            catch (Exception e)
            {
                return e is PlayerException ? e.Message : "error: " + e.Message;
            }
        }

        private class PlayerException : Exception
        {
            public PlayerException(string message) : base(message)
            {
            }
        }

        private static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        private static IEnumerable<GameObject> Active(GameObject root)
        {
            if (!root.activeInHierarchy)
            {
                yield break;
            }
            yield return root;
            foreach (Transform child in root.transform)
            {
                foreach (GameObject go in Active(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        private static IEnumerable<GameObject> ActiveObjects()
        {
            return Engine.SceneObjects().Where(g => g.transform.parent == null).SelectMany(Active);
        }

        private static GameObject Find(string path)
        {
            GameObject found = ActiveObjects().FirstOrDefault(g => { string p = PathOf(g); return p == path || p.EndsWith("/" + path); });
            if (found == null)
            {
                throw new PlayerException("no active object " + path);
            }
            return found;
        }

        private static string Show(string path)
        {
            IEnumerable<GameObject> shown = path == null ? ActiveObjects() : Active(Find(path));
            StringBuilder screen = new StringBuilder();
            foreach (GameObject go in shown)
            {
                screen.Append(PathOf(go));
                foreach (Component component in go.GetComponents<Component>())
                {
                    if (component is UILabel)
                    {
                        screen.Append(" label=\"" + ((UILabel)component).text + "\"");
                    }
                    else if (component is UISprite)
                    {
                        screen.Append(" sprite=" + ((UISprite)component).spriteName);
                    }
                    else if (component is UITexture && ((UITexture)component).mainTexture != null)
                    {
                        screen.Append(" texture=" + ((UITexture)component).mainTexture.name);
                    }
                    else if (component is UIInput)
                    {
                        screen.Append(" input=\"" + ((UIInput)component).value + "\"");
                    }
                    else if (component is UIToggle)
                    {
                        screen.Append(" toggle=" + ((UIToggle)component).value);
                    }
                    else if (component is UIProgressBar)
                    {
                        screen.Append(" value=" + ((UIProgressBar)component).value.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                    else if (component is UIPanel && ((UIPanel)component).clipOffset != Vector2.zero)
                    {
                        Vector2 offset = ((UIPanel)component).clipOffset;
                        screen.Append(" offset=" + offset.x.ToString("0.#", CultureInfo.InvariantCulture) + "," + offset.y.ToString("0.#", CultureInfo.InvariantCulture));
                    }
                }
                screen.AppendLine();
            }
            return screen.ToString().TrimEnd();
        }

        /// <summary>The press with the button down, then the release and the click with the button up that frame.</summary>
        private static string Click(GameObject target, int button)
        {
            Engine.StartPending();
            target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            Engine.ReleaseMouseButton(button, Input.mousePosition);
            target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return string.Empty;
        }
    }
}
