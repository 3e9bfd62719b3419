/*
 * Starts a scripted run of the game and then plays text commands from standard input against it.
 * The engine host is reset before the scenes are registered, because a reset clears the scene
 * list. Then "main" loads and two seconds run. Each input line that is not blank and does not
 * start with "#" is echoed with "> " and run. Any exception it throws is printed as a "! " line,
 * so one bad command never ends the run.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Escape.Host
{
    // The engine's part for the game's scripts: registers the scenes, loads "main", runs frames
    // and plays the commands read from standard input until its end, printing the log as it goes.
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Without an argument, the URL points at the file "adconfig" in the working directory,
            // as a file URI built from the combined path.
            string configUrl = args.Length > 0 ? args[0] : new Uri(Path.Combine(Directory.GetCurrentDirectory(), "adconfig")).AbsoluteUri;
            EngineHost.Reset();
            Scenes.Register(configUrl);
            SceneManager.LoadScene("main");
            // Two seconds at the host's 0.05-second frame time is ceil(40 - 0.001) = 40 frames.
            EngineHost.Advance(2);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Extra spaces are dropped, so "click  10   20" still gives three words.
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                Console.WriteLine("> " + line.Trim());
                // A missing word (index error), an unparsable number or an inactive object all end
                // here as a "! " line.
                try { Run(words); }
                catch (Exception e) { Console.WriteLine("! " + e.Message); }
            }
        }

        static void Run(string[] w)
        {
            switch (w[0])
            {
                case "send":
                    // Every word after the message is joined back with single spaces and typed by
                    // Arg. For example, "send Door Open 3" passes the int 3, and with no fourth
                    // word the argument is null.
                    Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(string.Join(" ", w, 3, w.Length - 3)) : null);
                    break;
                case "wait":
                    EngineHost.Advance(Number(w[1]));
                    // Advance has already run its frames, so the extra RunFrame below is skipped.
                    return;
                case "scene":
                    // A number selects by build index, so "scene 25" loads Large_Bedroom.
                    if (int.TryParse(w[1], out int index)) SceneManager.LoadScene(index);
                    else SceneManager.LoadScene(w[1]);
                    break;
                case "key":
                    // Whatever the second word is, Escape is pressed. It counts as down only
                    // during the RunFrame that follows.
                    EngineHost.PressKey(KeyCode.Escape);
                    break;
                case "click":
                    EngineHost.Click(new Vector2(Number(w[1]), Number(w[2])));
                    break;
                case "drag":
                    EngineHost.Drag(new Vector2(Number(w[1]), Number(w[2])));
                    break;
                case "button":
                    // Calls the button's onClick listeners directly, with no pointer events.
                    Find(w[1]).GetComponent<Button>().onClick.Invoke();
                    break;
                case "show":
                    Show(w[1]);
                    // Returns before RunFrame, so "show" only reads state and the clock does not
                    // move.
                    return;
                default:
                    Console.WriteLine("! commands: send OBJECT MESSAGE [ARG], wait SECONDS, scene NAME|INDEX, key escape, click X Y, drag DX DY, button OBJECT, show OBJECT");
                    return;
            }
            // One frame after each acting command lets Start, Update, due invokes and next-frame
            // callbacks react to it.
            EngineHost.RunFrame();
        }

        static GameObject Find(string name)
        {
            // GameObject.Find sees active objects only, hence the exception below instead of a
            // null further on.
            GameObject go = GameObject.Find(name);
            if (go == null) throw new InvalidOperationException("no active object " + name);
            return go;
        }

        static object Arg(string text)
        {
            // The int test comes first, so "1" becomes an int and "true" a bool, while "1.5" stays
            // a string.
            if (int.TryParse(text, out int i)) return i;
            if (bool.TryParse(text, out bool b)) return b;
            return text;
        }

        /// <summary>
        /// Uses the invariant culture, so "0.5" parses the same on any locale. Text that is not a
        /// number throws, and Main reports it.
        /// </summary>
        static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        static void Show(string name)
        {
            // The fallback searches inactive objects too, by the last path segment. So
            // "UIRoot/Panel-Menus" finds an inactive "Panel-Menus"; prefabs are never matched.
            GameObject go = GameObject.Find(name) ?? EngineHost.FindAny(name.Substring(name.LastIndexOf('/') + 1));
            if (go == null)
            {
                Console.WriteLine(name + ": no such object");
                return;
            }
            string text = name + ": active " + go.activeInHierarchy + ", localPosition " + go.transform.localPosition + ", rotation " + go.transform.localEulerAngles;
            if (go.GetComponent<UILabel>() != null) text += ", label \"" + go.GetComponent<UILabel>().text + "\"";
            if (go.GetComponent<Text>() != null) text += ", text \"" + go.GetComponent<Text>().text + "\"";
            if (go.GetComponent<Collider>() != null) text += ", collider " + (go.GetComponent<Collider>().enabled ? "on" : "off");
            // Alpha is printed with two decimals in the invariant culture, for example "alpha
            // 0.50".
            if (go.GetComponent<CanvasGroup>() != null) text += ", alpha " + go.GetComponent<CanvasGroup>().alpha.ToString("0.00", CultureInfo.InvariantCulture);
            if (go.transform.childCount > 0) text += ", children " + go.transform.childCount;
            Console.WriteLine(text);
        }
    }
}
