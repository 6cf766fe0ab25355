// The start: a short host program that plays the engine's and the player's part. It registers the scenes
// MyMenu (index 0) and Scene_Gameplay (index 1), opens the menu, runs frames and reads one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Seconds each frame advances; wait divides its seconds by this, and a frame follows every
    /// other command.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        // With no argument, preferences go to PlayerPrefs.txt.
        Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null) Console.Write(Execute(line));
        // Preferences are written once, after the loop ends.
        PlayerPrefs.Save();
    }

    /// <summary>A fresh engine with both scenes registered and the menu open; preferences in the file, or only in memory.</summary>
    public static void Start(string prefsFile = null)
    {
        // The engine is reset and given its preferences store before any scene is registered or
        // loaded.
        Engine.Reset();
        Engine.UsePrefsFile(prefsFile);
        Engine.RegisterScene("MyMenu", Scenes.Menu);
        Engine.RegisterScene("Scene_Gameplay", Scenes.Gameplay);
        Engine.LoadScene("MyMenu");
        // One frame runs so the menu has had its first frame before the first command arrives.
        Engine.Frame(FrameTime);
    }

    /// <summary>Runs one command; every command but show and wait is followed by one frame, and by the new scene's
    /// first frame where it loaded one.</summary>
    public static string Execute(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line returns an empty reply
        // with no frame.
        var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string result = "";
        switch (w[0])
        {
            case "show": return w.Length > 1 ? ShowObject(w[1]) : ShowScreen();
            case "wait":
                // The frame count is seconds divided by FrameTime, rounded: wait 1 runs 50 frames,
                // and wait 0.005 gives 0.25 and runs none.
                for (int i = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                return "";
            case "click":
                var button = GameObject.Find(w[1])?.GetComponent<Button>();
                // A missing object, a missing Button, an inactive or disabled one, or a
                // non-interactable one refuses the click and returns before any frame runs.
                if (button == null || !button.isActiveAndEnabled || !button.interactable) return "no active, interactable button " + w[1] + "\n";
                button.onClick.Invoke();
                break;
            // Key names are matched without regard to case, so key space and key Space press the
            // same KeyCode.
            case "key": Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "enter": result = Touch(w, "OnTriggerEnter"); break;
            case "leave": result = Touch(w, "OnTriggerExit"); break;
            case "hit": result = Touch(w, "OnCollisionEnter"); break;
            case "drive":
                var car = Object.FindObjectOfType<RCC_CarControllerV3>();
                // Sets the first found car's velocity along its forward axis; a negative speed
                // drives it backward.
                car.GetComponent<Rigidbody>().velocity = car.transform.forward * float.Parse(w[1], CultureInfo.InvariantCulture);
                break;
            // quit returns before the frame step, so no frame follows it.
            case "quit": Application.Quit(); return "";
            default: return "unknown command: " + w[0] + "\n";
        }
        // Comparing the load counter across the frame detects a scene change; only one extra frame
        // is given, even if that frame loads yet another scene.
        int loads = Engine.scenesLoaded;
        Engine.Frame(FrameTime);
        if (Engine.scenesLoaded != loads) Engine.Frame(FrameTime);
        return result;
    }

    /// <summary>BY's collider (by default the active car's) meets NAME's: both sides get the message, as physics sends it.</summary>
    static string Touch(string[] w, string message)
    {
        var target = GameObject.Find(w[1]);
        // With no third word the other side is the first RCC car found, or nothing if there is
        // none.
        var by = w.Length > 2 ? GameObject.Find(w[2]) : Object.FindObjectOfType<RCC_CarControllerV3>()?.gameObject;
        var a = target?.GetComponent<Collider>();
        var b = by?.GetComponent<Collider>();
        // This reply is still followed by Execute's frame, though no message was sent.
        if (a == null || b == null || !a.enabled || !b.enabled) return "no enabled collider on an active " + w[1] + " and " + (w.Length > 2 ? w[2] : "car") + "\n";
        // Collision messages receive a Collision built from the other collider; trigger messages
        // receive the other Collider itself.
        bool collision = message == "OnCollisionEnter";
        Engine.SendMessage(target, message, collision ? new Collision(b) : (object)b);
        // The target is told first, then the other side.
        Engine.SendMessage(by, message, collision ? new Collision(a) : (object)a);
        return "";
    }

    /// <summary>
    /// Lists objects from Engine.Objects(false) that carry a Graphic or a Button, indented two
    /// spaces per ancestor, so a Text under Canvas and MainMenu gets four spaces.
    /// </summary>
    static string ShowScreen()
    {
        var sb = new StringBuilder("scene " + Engine.activeScene + ", time scale " + Format(Time.timeScale) + "\n");
        foreach (var go in Engine.Objects(false))
        {
            var parts = new List<string>();
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            var button = go.GetComponent<Button>();
            if (text != null) parts.Add("\"" + text.text + "\"");
            // Fill is printed only below 1, so full images show none.
            if (image != null && image.fillAmount < 1) parts.Add("fill " + Format(image.fillAmount));
            if (button != null) parts.Add(button.interactable ? "[button]" : "[button, not interactable]");
            if (go.GetComponent<Graphic>() == null && button == null) continue;
            int depth = 0;
            for (var t = go.transform.parent; t != null; t = t.parent) depth++;
            sb.Append(new string(' ', 2 * depth)).Append(go.name).Append(' ').Append(string.Join(" ", parts)).Append('\n');
        }
        return sb.ToString();
    }

    static string ShowObject(string name)
    {
        // GameObject.Find is tried first; failing that, Engine.Objects(true) is searched for the
        // first object with exactly this name.
        var go = GameObject.Find(name) ?? Engine.Objects(true).FirstOrDefault(g => g.name == name);
        if (go == null) return "no object " + name + "\n";
        var t = go.transform;
        var sb = new StringBuilder(name + ": active " + go.activeInHierarchy + ", tag " + go.tag + ", position " + t.position + ", rotation " + t.eulerAngles + ", scale " + t.localScale + "\n");
        // The first component, the Transform, is skipped because the header line already shows it.
        foreach (var c in go.GetComponents<Component>().Skip(1))
        {
            sb.Append("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ":");
            // Only public instance fields are listed, each through Format.
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) sb.Append(" " + f.Name + "=" + Format(f.GetValue(c)));
            // Components exposing an isPlaying property, such as AudioSource, also show that
            // state.
            var playing = c.GetType().GetProperty("isPlaying");
            if (playing != null) sb.Append(" isPlaying=" + playing.GetValue(c));
            sb.Append('\n');
        }
        return sb.ToString();
    }

    static string Format(object v)
    {
        // Up to three decimals in invariant culture: 1.23456 prints 1.235 and 2 prints 2.
        if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        if (v is string s) return "\"" + s + "\"";
        // Unity's == treats destroyed objects as null, so they print null.
        if (v is Object o) return o == null ? "null" : o.name;
        // Arrays and lists are formatted element by element with the same rules, nested ones
        // included.
        if (v is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]";
        if (v is System.Collections.IList l) return "[" + string.Join(", ", l.Cast<object>().Select(Format)) + "]";
        return v == null ? "null" : v.ToString();
    }
}
