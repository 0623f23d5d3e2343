/*
 * Runs the text commands a host sends and reports the game's state as text. Boot registers the
 * scenes in build order and starts Preload; after that, each Do call sends Console output to a
 * buffer, splits the command and hands it to Run. Run checks how many words the verb needs, acts
 * on the game, and advances the host one 1/30 s step for most verbs. The scenes fill sliderEvents,
 * and Slide reads it; Boot clears it. Screen builds its report from the window manager, the
 * squirrel and the visible components of each open window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // The host's commands: what the device's touch screen and keys, and Unity's event system, would do.
    public static class Game
    {
        // The scenes, by build index.
        static readonly (string name, Action build)[] scenes =
        {
            ("Preload", Scenes.BuildPreload), ("Menu", Scenes.BuildMenu), ("Main", Levels.BuildMain), ("Winter", Levels.BuildWinter)
        };

        // What moving each slider calls (its On Value Changed in the editor), set by the scenes.
        public static readonly Dictionary<Slider, Action> sliderEvents = new Dictionary<Slider, Action>();

        public static void Boot()
        {
            // Reset and Clear come first, so a second Boot starts from nothing and keeps no
            // handlers from sliders of an earlier run.
            Host.Reset();
            sliderEvents.Clear();
            // The array index is passed as the build index, so the order of scenes decides each
            // scene's number.
            for (int i = 0; i < scenes.Length; i++) Host.RegisterScene(scenes[i].name, i, scenes[i].build);
            Scenes.MakePrefabs();
            Host.Start("Preload");
        }

        // Runs one command and returns what it (and the game meanwhile) printed.
        public static string Do(string command)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // A null separator splits on whitespace, and a limit of 3 keeps the rest of the line
            // in the last word: "click Shop.Buy big item" gives "click", "Shop.Buy" and "big
            // item".
            try { Run(command.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                // Only parse and argument errors are caught and printed; any other exception goes
                // to the caller, and the finally block still restores the console.
                Console.WriteLine("error: " + e.Message);
            }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        static void Run(string[] words)
        {
            string verb = words.Length > 0 ? words[0] : "";
            // Words needed include the verb itself, so "slide" needs a name and a value (3).
            // Unknown verbs need 1, which lets them reach the default case.
            int needed = verb == "click" || verb == "key" || verb == "wait" || verb == "pause" ? 2 : verb == "axis" || verb == "slide" ? 3 : 1;
            if (words.Length < needed)
            {
                Console.WriteLine("error: usage: click Type.Method [arg] | slide SliderName v | axis Horizontal|Vertical v | key KeyCode | pause true|false | wait s | screen | quit");
                return;
            }
            switch (verb)
            {
                case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
                case "slide": Slide(words[1], Number(words[2])); break;
                case "axis": Host.SetAxis(words[1], Number(words[2])); break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(words[1], true, out key))
                    {
                        Console.WriteLine("error: no KeyCode '" + words[1] + "'");
                        return;
                    }
                    Host.PressKey(key);
                    break;
                case "pause": Host.Pause(bool.Parse(words[1])); break;
                // These cases return instead of breaking, so they skip the extra step below: wait
                // runs only the time it asks for, and screen and quit run none.
                case "wait": Host.Run(Number(words[1])); return;
                case "screen": Console.Write(Screen()); return;
                case "quit": Application.Quit(); return;
                default: Console.WriteLine("error: unknown command '" + verb + "'"); return;
            }
            // Each acting command, including a failed click, advances one frame so its effects
            // show in the next screen.
            Host.Run(1f / 30f);
        }

        static float Number(string text)
        {
            // The invariant culture makes "0.5" parse the same on any system locale.
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        // Presses a button: calls the public method on the first active, enabled component of the type.
        static void Click(string target, string arg)
        {
            int dot = target.LastIndexOf('.');
            // The text is split at the last dot ("Shop.Buy" gives type "Shop" and method "Buy").
            // The type is matched by simple name among the types of the game's assembly, and the
            // first match wins.
            Type type = dot < 0 ? null : Array.Find(typeof(Managers).Assembly.GetTypes(), t => t.Name == target.Substring(0, dot));
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Console.WriteLine("error: no game component type '" + (dot < 0 ? target : target.Substring(0, dot)) + "'");
                return;
            }
            string name = target.Substring(dot + 1);
            MethodInfo method = Array.Find(type.GetMethods(BindingFlags.Public | BindingFlags.Instance), m => m.Name == name && Fits(m, arg != null));
            if (method == null)
            {
                // When no overload fits, the message lists the parameters of the first public
                // method with that name.
                MethodInfo other = Array.Find(type.GetMethods(BindingFlags.Public | BindingFlags.Instance), m => m.Name == name);
                Console.WriteLine("error: " + (other == null ? "no public method " + target : target + " takes ("
                    + string.Join(", ", Array.ConvertAll(other.GetParameters(), p => p.ParameterType.Name + " " + p.Name)) + ")"));
                return;
            }
            Component component = null;
            foreach (Component c in Host.FindAll<Component>())
                if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) { component = c; break; }
            if (component == null)
            {
                Console.WriteLine("error: no active " + type.Name);
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            try
            {
                // The argument goes only to the first parameter; every other parameter gets its
                // declared default. Fits has already made sure those parameters are optional.
                for (int i = 0; i < args.Length; i++)
                    args[i] = i == 0 && arg != null ? Convert(arg, parameters[0].ParameterType) : parameters[i].DefaultValue;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                Console.WriteLine("error: '" + arg + "' is not a " + parameters[0].ParameterType.Name);
                return;
            }
            try { method.Invoke(component, args); }
            catch (TargetInvocationException e)
            {
                // The error shows the exception thrown inside the method and the first line of its
                // stack trace, not the reflection wrapper.
                Exception inner = e.InnerException ?? e;
                string where = (inner.StackTrace ?? "").Split('\n')[0].Trim();
                Console.WriteLine("error: " + target + ": " + inner.GetType().Name + ": " + inner.Message + " " + where);
            }
        }

        // Drags a slider of an open window to v: the slider keeps it within its range and calls its handler.
        static void Slide(string name, float value)
        {
            foreach (Slider slider in Host.FindAll<Slider>())
                if (slider.name == name && slider.enabled && slider.interactable)
                {
                    // Only the first matching slider is moved. Its handler from sliderEvents runs
                    // after the slider has clamped the value.
                    slider.value = value;
                    Action handler;
                    if (sliderEvents.TryGetValue(slider, out handler)) handler();
                    return;
                }
            Console.WriteLine("error: no active slider '" + name + "'");
        }

        // With an argument: one or more parameters, the rest optional; without: all optional.
        static bool Fits(MethodInfo method, bool withArg)
        {
            ParameterInfo[] parameters = method.GetParameters();
            int required = Array.FindAll(parameters, p => !p.IsOptional).Length;
            // (int a, bool b = false) fits a call with an argument, since one parameter is
            // required. (int a, int b) fits neither kind of call. () fits only a call without an
            // argument.
            return withArg ? parameters.Length >= 1 && required <= 1 : required == 0;
        }

        static object Convert(string arg, Type type)
        {
            // Enum values parse by name without regard to case. Other types go through ChangeType
            // with the invariant culture, so "2.5" can become a float.
            if (type.IsEnum) return Enum.Parse(type, arg, true);
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        // The active windows and what shows in them, the scene, and the squirrel if a level is loaded.
        public static string Screen()
        {
            StringBuilder text = new StringBuilder();
            WindowManager windows = Managers.windowManager;
            // Before the first scene has made its window manager, no game state is reported.
            if (windows == null) return "no game\n";
            text.Append("scene " + windows.levelName + (Time.timeScale == 0f ? " (paused)" : "") + "\n");
            GameObject squirrel = GameObject.Find("Squirrel");
            if (squirrel != null)
            {
                Vector3 p = squirrel.transform.position;
                text.Append(string.Format(CultureInfo.InvariantCulture, "squirrel at ({0:0.0}, {1:0.0}, {2:0.0}) health {3}/{4}\n",
                    p.x, p.y, p.z, Managers.playerManager.curHealth, Managers.playerManager.maxHealth));
                text.Append("camera " + Camera.main.name + "\n");
                // The food heap's billboard over the houses, shown while a heap holds food.
                Text heap = Managers.playerManager.foodHeapText;
                if (heap != null && heap.gameObject.activeInHierarchy && heap.text != "") text.Append("food heap " + heap.text + "\n");
            }
            Transform canvas = windows.canvas.transform;
            for (int i = 0; i < canvas.childCount; i++)
            {
                GameObject window = canvas.GetChild(i).gameObject;
                // Only direct children of the canvas that are active themselves and carry an
                // IWindow are listed.
                if (!window.activeSelf || window.GetComponent<IWindow>() == null) continue;
                text.Append("[" + window.name + "]\n");
                // Without includeInactive, components on hidden parts of a window are skipped.
                foreach (Component c in window.GetComponentsInChildren<Component>())
                {
                    string shown = Show(c);
                    if (shown != null) text.Append("  " + c.name + ": " + shown + "\n");
                }
            }
            return text.ToString();
        }

        static string Show(Component c)
        {
            if (c is Behaviour b && !b.enabled) return null;
            if (c is Text t && !string.IsNullOrEmpty(t.text))
                return t.text.Length > 80 ? t.text.Substring(0, 77).Replace('\n', ' ') + "..." : t.text.Replace('\n', ' ');
            // A fill is shown when it is partial or the object's name ends in "Bar" (0.5 gives
            // "0.50"). Images whose names end in "Anim" fall through to the sprite check.
            if (c is Image i && !c.name.EndsWith("Anim") && (i.fillAmount != 1f || c.name.EndsWith("Bar")))
                return i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            if (c is Image named && named.sprite != null && named.sprite.name != "") return named.sprite.name;
            if (c is Slider s) return "slider " + s.value.ToString("0.00", CultureInfo.InvariantCulture);
            if (c is Button button)
            {
                // The settings mark the chosen language and graphics by tinting the button.
                Color tint = button.image != null ? button.image.color : Color.white;
                // Pure white adds up to 3, so any darker tint counts as chosen: a grey of (0.8,
                // 0.8, 0.8) adds up to 2.4.
                return (button.interactable ? "button" : "button (off)") + (tint.r + tint.g + tint.b < 3f ? " (chosen)" : "");
            }
            return null;
        }
    }
}
