// Stand-in for the Unity engine: the player, which runs frames on a simulated clock and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameStep = 0.05f;
        const int DragMoves = 4;
        static readonly double s_Step = (double)(decimal)FrameStep;   // 0.05 exactly, so the clock reads round times
        const string Help =
            "wait SECONDS      run that much game time (frames of 0.05 s)\n" +
            "click PATH        UI: pointer down, up and click (a button's onClick); else OnMouseDown on the object\n" +
            "tap PATH [TAG]    as click, and the two frames carry a touch (began, ended) and the mouse button at the\n" +
            "                  object; Physics casts hit it; TAG first sets the object's tag\n" +
            "                  (the missing prefabs would give it: Man, Band, Restaurant)\n" +
            "drag FROM TO      press on FROM, move to TO over a few frames, release on TO\n" +
            "key NAME          press and release a key (KeyCode name, e.g. F1, Escape)\n" +
            "pause / resume    OnApplicationPause(true / false)\n" +
            "show [PATH]       the screen: objects holding texts, buttons or fills; with PATH, every object under it\n" +
            "quit              OnApplicationQuit, then end (so does the end of input)\n" +
            "PATH is an active object's name or hierarchy path (Root/Child/Leaf); quote it if it has spaces.";

        static TextWriter s_Out = Console.Out;
        internal static bool s_QuitAsked;
        static bool s_Ended;

        internal static void Print(string line) { s_Out.WriteLine(line); }

        public static void Run(TextReader input, TextWriter output)
        {
            s_Out = output;
            string line;
            while (!s_Ended && (line = input.ReadLine()) != null)
            {
                Execute(line);
                if (s_QuitAsked)
                {
                    Quit();
                }
            }
            Quit();
            output.Flush();
        }

        public static void Execute(string line)
        {
            List<string> a = Split(line);
            if (a.Count == 0 || a[0].StartsWith("#"))
            {
                return;
            }
            string cmd = a[0].ToLowerInvariant();
            World.Guard(() =>
            {
                switch (cmd)
                {
                    case "wait" when a.Count == 2 && float.TryParse(a[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s): Wait(s); break;
                    case "click" when a.Count == 2: Pointer(Target(a[1]), null, false); break;
                    case "tap" when a.Count == 2 || a.Count == 3:
                        GameObject go = Target(a[1]);
                        if (go != null && a.Count == 3)
                        {
                            go.tag = a[2];
                        }
                        Pointer(go, null, true);
                        break;
                    case "drag" when a.Count == 3:
                        GameObject from = Target(a[1]), to = Target(a[2]);
                        if (from != null && to != null)
                        {
                            Pointer(from, to, true);
                        }
                        break;
                    case "key" when a.Count == 2:
                        if (!Enum.TryParse(a[1], true, out KeyCode k))
                        {
                            Print("unknown key: " + a[1]);
                            break;
                        }
                        Frame(() => { Input.s_Down.Add(k); });
                        Frame(() => { Input.s_Up.Add(k); });
                        break;
                    case "pause": World.Broadcast("OnApplicationPause", true); break;
                    case "resume": World.Broadcast("OnApplicationPause", false); break;
                    case "show" when a.Count == 1:
                        foreach (GameObject r in World.Roots.ToArray())
                        {
                            Show(r, 0, false);
                        }
                        break;
                    case "show" when a.Count == 2:
                        GameObject at = Target(a[1]);
                        if (at != null)
                        {
                            Show(at, 0, true);
                        }
                        break;
                    case "quit": Quit(); break;
                    case "help": Print(Help); break;
                    default: Print("unknown command: " + line.Trim() + " (help lists the commands)"); break;
                }
            });
        }

        static void RunFrames(int n)
        {
            for (int i = 0; i < n && !s_QuitAsked && !s_Ended; i++)
            {
                Frame(null);
            }
        }

        public static void Wait(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameStep - 1e-4)); }

        // One frame: the clock, this frame's input, then the scene's messages; one-frame input is cleared after it.
        static void Frame(Action input)
        {
            Time.frameCount++;
            // Every frame advances exactly one FrameStep, and Time.time advances by that step
            // scaled by timeScale. In Unity, a frame's length follows the real clock and varies.
            Time.s_Time += s_Step * Time.timeScale;
            Time.s_UnscaledTime += s_Step;
            if (input != null)
            {
                World.Guard(input);
            }
            World.Frame();
            Input.EndFrame();
        }

        static void Quit()
        {
            if (s_Ended)
            {
                return;
            }
            s_Ended = true;
            World.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // Words split at spaces; "double quotes" keep a path with spaces whole.
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
            {
                words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
            }
            return words;
        }

        static GameObject Target(string path)
        {
            GameObject go = World.FindActive(path);
            if (go == null)
            {
                Print("no active object at " + path);
            }
            return go;
        }

        // A press on FROM and a release on TO (FROM again for click and tap). A UI object gets pointer down / up / click
        // (bubbling to the nearest handler, as Unity's event system does); another gets OnMouseDown. With touch, the
        // frames also carry a touch and the mouse button at the object's screen point, and Physics casts hit it.
        static void Pointer(GameObject from, GameObject to, bool touch)
        {
            if (from == null)
            {
                return;
            }
            bool drag = to != null;
            to = to ?? from;
            Vector3 a = from.transform.position, b = to.transform.position, last = a;
            PointerEventData data = new PointerEventData(EventSystem.current) { position = a };
            GameObject pressed = null;
            Action<Vector3, TouchPhase, GameObject> feed = (p, phase, hit) =>
            {
                Input.s_Hit = hit;
                if (!touch)
                {
                    return;
                }
                Input.s_Touches.Clear();
                Input.s_Touches.Add(new Touch { position = p, deltaPosition = p - last, phase = phase });
                Input.s_MousePosition = last = p;
                Input.s_MouseDown = phase == TouchPhase.Began;
                Input.s_MouseUp = phase == TouchPhase.Ended;
                data.position = p;
            };
            Frame(() =>
            {
                feed(a, TouchPhase.Began, from);
                pressed = Nearest<IPointerDownHandler>(from) ?? Nearest<IPointerClickHandler>(from);
                if (pressed != null)
                {
                    Handle<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
                }
                else if (!IsUI(from))
                {
                    // OnMouseDown is sent straight to the object here, with no collider needed,
                    // and no OnMouseUp or OnMouseUpAsButton follows on release, as Unity would
                    // send.
                    World.SendTo(from, "OnMouseDown");
                }
            });
            // The move frames carry only the pointer position and one exit. Unity's event system
            // would also send begin drag, drag, end drag and drop events to handlers during a
            // drag.
            for (int i = 1; drag && i <= DragMoves; i++)
            {
                Vector3 p = Vector3.Lerp(a, b, i / (float)(DragMoves + 1));
                Frame(() =>
                {
                    feed(p, TouchPhase.Moved, null);
                    // The exit goes to the pressed object on the first move wherever the point
                    // lies, and no enter events are sent. Unity sends these as the pointer crosses
                    // objects' bounds.
                    if (i == 1 && pressed != null && from != to)
                    {
                        Handle<IPointerExitHandler>(pressed, h => h.OnPointerExit(data));
                    }
                });
            }
            Frame(() =>
            {
                feed(b, TouchPhase.Ended, to);
                if (pressed == null)
                {
                    return;
                }
                Handle<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
                GameObject clicked = Nearest<IPointerClickHandler>(to);
                if (clicked == pressed)
                {
                    Handle<IPointerClickHandler>(clicked, h => h.OnPointerClick(data));
                }
            });
            Input.s_Touches.Clear();
        }

        static GameObject Nearest<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject.m_Components.Any(c => c is T && c is Behaviour b && b.isActiveAndEnabled))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static void Handle<T>(GameObject go, Action<T> call)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is T h && c is Behaviour b && b.isActiveAndEnabled)
                {
                    World.Guard(() => call(h));
                }
            }
        }

        // UI is what a UI raycast would hit: graphics, selectables, pointer handlers, or anything under a Canvas.
        internal static bool IsUI(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            if (go.m_Components.Any(c => c is UIBehaviour || c is IEventSystemHandler))
            {
                return true;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject.m_Components.Any(c => c is Canvas))
                {
                    return true;
                }
            }
            return false;
        }

        // The screen: each active object's name, then its texts, button state and partial fills.
        static bool Show(GameObject go, int depth, bool all)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }
            StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
            bool shown = false;
            foreach (Component c in go.m_Components)
            {
                if (c is Text t && t.enabled)
                {
                    line.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"');
                    shown = true;
                }
                else if (c is Button btn)
                {
                    line.Append(btn.enabled && btn.interactable ? " [button]" : " [button off]");
                    shown = true;
                }
                else if (c is Image img && img.fillAmount != 1)
                {
                    line.Append(" fill ").Append(Mathf.F(img.fillAmount));
                    shown = true;
                }
            }
            StringWriter below = new StringWriter();
            TextWriter saved = s_Out;
            s_Out = below;
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                shown |= Show(child.gameObject, depth + 1, all);
            }
            s_Out = saved;
            if (shown || all || depth == 0)
            {
                Print(line.ToString());
                s_Out.Write(below.ToString());
            }
            return shown;
        }
    }
}
