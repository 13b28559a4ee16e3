/*
 * The command runner of the start: each command feeds the engine stand-in a player's input, runs
 * its frames of 1/60 s, or prints what the player would see.
 *   wait SECONDS, tap X Y, swipe X Y DX, key NAME, click NAME, hit NAME, load NAME, show NAME, prefs
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one text command as player input: it turns the numbers into touches or keys for whole
/// frames, or prints the state of the scene and the saved prefs.
/// </summary>
public static class Game {
    /// <summary>
    /// Every frame the runner drives lasts exactly one sixtieth of a second. wait turns seconds
    /// into frames with it, and each touch carries it as deltaTime.
    /// </summary>
    const float FrameTime = 1f / 60;
    /// <summary>
    /// Set by Start. Run and Show write to it, so Start must come before any Run.
    /// </summary>
    static TextWriter output;

    /// <summary>
    /// Engine.Start clears the scene builders and loads the prefs, so Scenes.Register has to follow
    /// it. Splash can only load once it is registered.
    /// </summary>
    public static void Start(string prefsFile, TextWriter writer) {
        output = writer;
        Engine.Start(prefsFile, writer);
        Scenes.Register();
        Engine.LoadLevel("Splash");
    }

    public static void Run(string line) {
        // Only the first word is split off, and everything after it stays together in rest. Names
        // with spaces, such as Main Camera, still work for click, hit and show.
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // A word that does not parse with the invariant culture becomes NaN. Names given to key or
        // click also turn into NaN entries, which nothing reads.
        float[] numbers = rest.Split(' ').Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        // The index equals how many numbers the command needs: wait 1, tap 2, swipe 3. Other
        // commands get -1 and skip the check. For "tap 5 x" the second number is NaN, so the
        // command is refused.
        int needed = Array.IndexOf(new[] { "", "wait", "tap", "swipe" }, words[0]);
        if (needed > 0 && numbers.Take(needed).Count(n => !float.IsNaN(n)) < needed) {
            output.WriteLine("needs numbers: " + line);
            return;
        }
        switch (words[0]) {
            case "wait":
                // Rounds to whole frames: wait 0.5 gives 0.5 / (1/60) = 30 frames, and wait 0 or a
                // negative time gives none.
                for (int i = (int)Math.Round(numbers[0] / FrameTime); i > 0; i--) Frame();
                break;
            case "tap":
                Frame(Touch(TouchPhase.Began, numbers[0], numbers[1], 0));
                Frame(Touch(TouchPhase.Ended, numbers[0], numbers[1], 0));
                break;
            case "swipe":
                Frame(Touch(TouchPhase.Began, numbers[0], numbers[1], 0));
                // Spreads DX over five moved frames. For swipe 100 200 50 the touch moves to x
                // 110, 120, 130, 140 and 150, each with deltaPosition 10, then ends at 150. That
                // is seven frames in all.
                for (int i = 1; i <= 5; i++) Frame(Touch(TouchPhase.Moved, numbers[0] + numbers[2] * i / 5, numbers[1], numbers[2] / 5));
                Frame(Touch(TouchPhase.Ended, numbers[0] + numbers[2], numbers[1], 0));
                break;
            case "key":
                KeyCode key;
                // The name must match a KeyCode member exactly, case included, and the key is held
                // for one frame only.
                if (Enum.TryParse(rest, out key)) Frame(new Touch[0], key);
                else output.WriteLine("unknown key: " + rest);
                break;
            case "click":
                GameObject pressed = GameObject.Find(rest);
                Button button = pressed == null ? null : pressed.GetComponent<Button>();
                if (button == null) output.WriteLine("no button named " + rest);
                else if (!button.interactable) output.WriteLine(rest + " is not interactable");
                else button.onClick.Invoke();
                // The frame runs even when the click failed, so every click advances time by one
                // frame, as hit and load do.
                Frame();
                break;
            case "hit":
                // Engine.Contact decides from the two colliders whether trigger or collision
                // messages go to both objects.
                GameObject bird = GameObject.FindGameObjectWithTag("Bird"), met = GameObject.Find(rest);
                if (bird == null || met == null) output.WriteLine("no bird or no object named " + rest);
                else Engine.Contact(bird, met);
                Frame();
                break;
            case "load":
                Application.LoadLevel(rest);
                Frame();
                break;
            case "show":
                Show(rest);
                break;
            case "prefs":
                foreach (var pair in Engine.PlayerPrefsValues) output.WriteLine(pair.Key + " = " + pair.Value);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Frame(Touch[] touches = null, params KeyCode[] keys) {
        Engine.Frame(FrameTime, touches ?? new Touch[0], keys);
    }

    static Touch[] Touch(TouchPhase phase, float x, float y, float dx) {
        return new[] { new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0), deltaTime = FrameTime } };
    }

    // The named object of the scene, an active one first, as the player may look at a hidden one.
    static void Show(string name) {
        // OrderBy puts false before true, so active objects come first. Only Engine.Objects is
        // searched, so a prefab taken out of the scene is never shown.
        GameObject shown = Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        if (shown == null) {
            output.WriteLine("no object named " + name);
            return;
        }
        output.WriteLine(name + ": " + (shown.activeInHierarchy ? "active" : "inactive") + ", position " + shown.transform.position
            + ", angle " + shown.transform.rotation.eulerAngles.z.ToString("0.##", CultureInfo.InvariantCulture) + ", scale " + shown.transform.localScale);
        foreach (Component component in shown.GetComponents<Component>().Where(c => !(c is Transform))) {
            // Only public instance fields are listed, and properties and private fields do not
            // appear.
            var fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(component)));
            output.WriteLine("  " + component.GetType().Name + ": " + string.Join(" ", fields));
        }
    }

    static string Format(object value) {
        if (value == null) return "null";
        // A destroyed Unity object tests false, so a reference to one prints as null.
        if (value is UnityEngine.Object) return ((UnityEngine.Object)value) ? ((UnityEngine.Object)value).name : "null";
        // Strings are enumerable too, so they are caught first to keep them from printing as a
        // list of characters.
        if (value is string || !(value is IEnumerable)) return value + "";
        // Elements are formatted again, so nested arrays and object references inside arrays print
        // the same way.
        return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
    }
}
