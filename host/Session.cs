// One run of the game for a player or a test: the scene, the frame loop between commands, and the
// commands themselves (tap, type, key, wait, screen, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Holds the writer that every reply goes to. Start must run before Execute, and Stop removes
    /// the log handler that Start added.
    /// </summary>
    public class Session
    {
        /// <summary>One frame of simulated time.</summary>
        public const float Frame = 1f / 30f;

        /// <summary>
        /// Replies, "?" warnings for bad commands and "!" lines for logged errors are all written
        /// here.
        /// </summary>
        private readonly TextWriter output;

        public Session(TextWriter output)
        {
            this.output = output;
        }

        public void Start()
        {
            // The handler is subscribed before the scene is built, so errors logged while building
            // and during the first Engine.Run are echoed too.
            Debug.Logged += OnLog;
            SceneBuilder.Build();
            Engine.Run(0.5f, Frame);
        }

        public void Stop()
        {
            // Removes the same handler Start added, so a later session's errors are not also
            // written to this writer.
            Debug.Logged -= OnLog;
            PlayerPrefs.Save();
        }

        private void OnLog(LogType type, string text)
        {
            // Only errors and exceptions are echoed; warnings and plain logs are dropped.
            if (type == LogType.Error || type == LogType.Exception)
            {
                output.WriteLine($"! error: {text}");
            }
        }

        /// <summary>Runs one command; false when the player quits.</summary>
        public bool Execute(string line)
        {
            // The split keeps at most three parts: the command, the first argument and the
            // remainder. For example, "type Name hello world" gives Name and "hello world".
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                // A blank line is not a command: the session goes on and no engine step runs.
                return true;
            }
            switch (parts[0].ToLowerInvariant())
            {
                case "quit":
                    return false;
                case "wait":
                    // A missing or unparsable number means 1. The invariant culture makes "wait
                    // 2.5" read as 2.5 whatever the machine's locale.
                    Engine.Run(parts.Length > 1 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 1f, Frame);
                    return true;
                case "screen":
                    // Like wait and quit, screen returns before the Engine.Run call at the end, so
                    // it does not advance time.
                    output.Write(Screen());
                    return true;
                // The when guards send a tap, type or key that has too few arguments to default,
                // which reports the whole line as unknown.
                case "tap" when parts.Length > 1:
                    // The name parts are joined back with single spaces, so "tap Play Game" looks
                    // for an object named "Play Game".
                    Tap(string.Join(" ", parts.Skip(1)));
                    break;
                case "type" when parts.Length > 2:
                    Type(parts[1], parts[2]);
                    break;
                case "key" when parts.Length > 1:
                    // The key name is matched ignoring case, so "key escape" finds KeyCode.Escape.
                    if (Enum.TryParse(parts[1], true, out KeyCode key))
                    {
                        Input.PressKey(key);
                    }
                    else
                    {
                        output.WriteLine($"? no key {parts[1]}");
                    }
                    break;
                default:
                    // Unknown commands report and keep the session running without stepping the
                    // engine.
                    output.WriteLine($"? unknown command: {line}");
                    return true;
            }
            // This runs after every tap, type or key, even one that found nothing, so each command
            // is followed by the same engine step before the next line is read.
            Engine.Run(0.5f, Frame);
            // The session also ends when the step leaves Application.isQuitting set, just as a
            // quit command would.
            return Application.isQuitting == false;
        }

        /// <summary>The active object of that name or path (a/b/c): the last one on screen, or the Nth with NAME[N].</summary>
        public static GameObject Find(string nameOrPath, Func<GameObject, bool> wanted = null)
        {
            // nth 0 means no index was given, so the last match is returned.
            int nth = 0;
            // NAME[N] counts from 1. For example, "Ok[2]" becomes "Ok" and picks the second match
            // in the order the roots and their children are visited. "Ok[0]" acts like plain "Ok".
            Match m = Regex.Match(nameOrPath, @"^(.*)\[(\d+)\]$");
            if (m.Success)
            {
                nameOrPath = m.Groups[1].Value;
                nth = int.Parse(m.Groups[2].Value);
            }
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in Engine.Roots())
            {
                // GetComponentsInChildren without includeInactive returns only active objects, the
                // root included, visited depth-first. The optional filter runs after the name
                // check.
                found.AddRange(root.GetComponentsInChildren<Transform>().Select(t => t.gameObject)
                    .Where(g => Matches(g.transform, nameOrPath) && (wanted == null || wanted(g))));
            }
            // An index past the number of matches gives null, as does an empty result.
            return nth == 0 ? found.LastOrDefault() : found.ElementAtOrDefault(nth - 1);
        }

        /// <summary>
        /// Compares the path parts from the last one up through the parents, ignoring case. For
        /// example, "a/b" matches any object b whose parent is a, wherever a sits, not only at a
        /// root.
        /// </summary>
        private static bool Matches(Transform t, string nameOrPath)
        {
            string[] parts = nameOrPath.Split('/');
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            {
                // If the parents run out before the parts do, the object is too shallow and does
                // not match.
                if (t == null || !string.Equals(t.name, parts[i], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        public bool Tap(string name)
        {
            // Only interactable buttons count, so a disabled button of the same name is passed
            // over for an enabled one.
            GameObject g = Find(name, x => x.GetComponent<Button>() != null && x.GetComponent<Button>().IsInteractable());
            if (g == null)
            {
                output.WriteLine($"? no active button {name}");
                return false;
            }
            g.GetComponent<Button>().Tap();
            return true;
        }

        public bool Type(string name, string text)
        {
            // Any of the three kinds qualifies. If an object holds a Dropdown as well as an input
            // field, the Dropdown branch below takes it.
            GameObject g = Find(name, x => x.GetComponent<TMP_InputField>() != null || x.GetComponent<InputField>() != null || x.GetComponent<Dropdown>() != null);
            if (g == null)
            {
                output.WriteLine($"? no active input {name}");
                return false;
            }
            if (g.GetComponent<Dropdown>() is Dropdown dropdown)
            {
                // The option is picked by its text, ignoring case, not by its index. For example,
                // "type Quality high" picks the option whose text is "High".
                int option = dropdown.options.FindIndex(o => string.Equals(o.text, text, StringComparison.OrdinalIgnoreCase));
                if (option < 0)
                {
                    output.WriteLine($"? no option {text} in {name}");
                    return false;
                }
                // Assigning through Unity's value setter also fires the dropdown's onValueChanged.
                dropdown.value = option;
            }
            else if (g.GetComponent<TMP_InputField>() is TMP_InputField tmp)
            {
                tmp.text = text;
            }
            else
            {
                g.GetComponent<InputField>().text = text;
            }
            return true;
        }

        /// <summary>The active UI: each active object under the roots that hold UI, with its text, button, toggle and input values.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            // Only active roots with at least one active Graphic or Selectable below them are
            // listed, so scene roots without UI are left out.
            foreach (GameObject root in Engine.Roots().Where(g => g.activeInHierarchy && g.GetComponentsInChildren<Graphic>().Length + g.GetComponentsInChildren<Selectable>().Length > 0))
            {
                Describe(root.transform, 0, sb);
            }
            return sb.ToString();
        }

        private static void Describe(Transform t, int depth, StringBuilder sb)
        {
            // An inactive object is not printed, and neither is anything under it.
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            List<string> facts = new List<string>();
            // At most one text fact is shown, with input fields first. The text child inside an
            // input field still gets its own line when the recursion reaches it.
            if (t.GetComponent<TMP_InputField>() is TMP_InputField tin)
            {
                facts.Add($"input \"{tin.text}\"");
            }
            else if (t.GetComponent<InputField>() is InputField uin)
            {
                facts.Add($"input \"{uin.text}\"");
            }
            else if (t.GetComponent<TMP_Text>() is TMP_Text tmp && tmp.enabled && tmp.text.Length > 0)
            {
                // Newlines become spaces so each object stays on a single output line.
                facts.Add($"\"{tmp.text.Replace("\n", " ")}\"");
            }
            else if (t.GetComponent<Text>() is Text txt && txt.enabled && txt.text.Length > 0)
            {
                facts.Add($"\"{txt.text.Replace("\n", " ")}\"");
            }
            // A disabled Button component adds nothing; an enabled but non-interactable one shows
            // as "[button, off]".
            if (t.GetComponent<Button>() is Button b && b.enabled)
            {
                facts.Add(b.interactable ? "[button]" : "[button, off]");
            }
            if (t.GetComponent<Toggle>() is Toggle tg)
            {
                facts.Add(tg.isOn ? "[on]" : "[off]");
            }
            if (t.GetComponent<Dropdown>() is Dropdown dd && dd.options.Count > 0)
            {
                // Shows the selected option followed by all options, for example "[Low of Low,
                // High]". The count check keeps options[value] from being read on an empty list.
                facts.Add($"[{dd.options[dd.value].text} of {string.Join(", ", dd.options.Select(o => o.text))}]");
            }
            if (t.GetComponent<Slider>() is Slider sl)
            {
                // The "0.##" format drops trailing zeros: 0.5 prints as "0.5", 1 as "1" and 0.333
                // as "0.33".
                facts.Add($"[{sl.value:0.##}]");
            }
            // Indentation is two spaces per level, so the tree shape can be read from the output.
            sb.Append(' ', depth * 2).Append(t.name);
            if (facts.Count > 0)
            {
                sb.Append(' ').Append(string.Join(' ', facts));
            }
            sb.AppendLine();
            for (int i = 0; i < t.childCount; i++)
            {
                Describe(t.GetChild(i), depth + 1, sb);
            }
        }
    }
}
