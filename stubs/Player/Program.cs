// Stands in for the Unity player: creates the boot scene's object carrying Game, then runs frames and
// passes clicks and drags as read from standard input, printing what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        // Only this one object is made before frames run, unlike a Unity player, which loads the
        // boot scene's objects itself.
        new GameObject("Game").AddComponent<RenroRex.Game>();
        Frames(5);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try { Run(words); }
            catch (Exception e) { Console.WriteLine("error: " + e); }
            Console.Out.Flush();
        }
    }

    static void Run(string[] w)
    {
        float dx = 0, dy = 0, seconds = 0;
        switch (w[0])
        {
            case "wait" when w.Length == 2 && Number(w[1], out seconds):
                // Time advances only in whole frames of Engine.DeltaTime, so waiting S seconds
                // runs round(S / DeltaTime) frames, and no frames run between commands, unlike a
                // player, which runs frames by itself in real time.
                Frames(Mathf.RoundToInt(seconds / Engine.DeltaTime));
                break;
            case "screen" when w.Length == 1:
                foreach (var root in Engine.Roots()) Print(root, 0, new List<GameObject>());
                break;
            case "click" when w.Length >= 2:
                var go = Find(string.Join(" ", w.Skip(1)));
                // A click is aimed at an object by name rather than at a screen position as in a
                // player, and one frame runs after it.
                if (go != null) { Pointer.Click(go); Frames(1); }
                break;
            case "drag" when w.Length >= 4 && Number(w[w.Length - 2], out dx) && Number(w[w.Length - 1], out dy):
                var target = Find(string.Join(" ", w.Skip(1).Take(w.Length - 3)));
                if (target != null) { Pointer.Drag(target, dx, dy); Frames(1); }
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", w) + " (wait S | screen | click NAME | drag NAME DX DY | quit)");
                break;
        }
    }

    static bool Number(string s, out float f) =>
        float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    // The first active object, depth-first over all roots, named path (pooled objects have names
    // like 13_Chess/01_Unit), else named the path's first part with an active child chain named by
    // the rest. A first part ending in #N takes the N-th such object in screen order.
    public static GameObject Find(string path)
    {
        foreach (var parts in new[] { new[] { path }, path.Split('/') })
        {
            int n = 1, hash = parts[0].LastIndexOf('#');
            if (hash > 0 && int.TryParse(parts[0].Substring(hash + 1), out int nth)) (n, parts[0]) = (nth, parts[0].Substring(0, hash));
            foreach (var root in Engine.Roots())
            {
                var found = Find(root.transform, parts, ref n);
                if (found != null) return found;
            }
        }
        Console.WriteLine("no active object named " + path);
        return null;
    }

    static GameObject Find(Transform t, string[] parts, ref int n)
    {
        if (!t.gameObject.activeInHierarchy) return null;
        if (t.name == parts[0])
        {
            var cur = t;
            for (int i = 1; i < parts.Length && cur != null; i++)
            {
                Transform next = null;
                foreach (Transform c in cur)
                    if (c.name == parts[i] && c.gameObject.activeInHierarchy) { next = c; break; }
                cur = next;
            }
            if (cur != null && --n == 0) return cur.gameObject;
        }
        foreach (Transform c in t)
        {
            var found = Find(c, parts, ref n);
            if (found != null) return found;
        }
        return null;
    }

    // Prints what the object shows on one line at its depth; ancestors not printed yet are printed
    // first, by name only, so every line sits under its context.
    static void Print(GameObject go, int depth, List<GameObject> pending)
    {
        if (!go.activeInHierarchy) return;
        var shown = Shows(go);
        if (shown.Length > 0)
        {
            for (int i = 0; i < pending.Count; i++)
                Console.WriteLine(new string(' ', 2 * (depth - pending.Count + i)) + pending[i].name);
            pending.Clear();
            Console.WriteLine(new string(' ', 2 * depth) + shown.Trim());
        }
        else pending.Add(go);
        foreach (Transform c in go.transform) Print(c.gameObject, depth + 1, pending);
        if (pending.Count > 0 && pending[pending.Count - 1] == go) pending.RemoveAt(pending.Count - 1);
    }

    static string Shows(GameObject go)
    {
        string s = "";
        var button = go.GetComponent<Button>();
        if (button != null && button.enabled)
            s += "[" + go.name + "]" + (button.interactable ? "" : " (disabled)");
        else if (go.GetComponents<Component>().Any(c => c is IPointerClickHandler && !(c is Behaviour b && !b.enabled)))
            s += "[" + go.name + "]";
        var text = go.GetComponent<Text>();
        if (text != null && text.enabled && text.text.Trim() != "")
            s += " \"" + text.text.Replace("\r", "").Replace("\n", " / ") + "\"";
        var slider = go.GetComponent<Slider>();
        if (slider != null && slider.enabled)
            s += " slider " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
        var image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.fillAmount != 1)
            s += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        foreach (var a in go.GetComponents<AudioSource>())
            if (a.enabled && a.isPlaying && a.clip != null)
                s += " music " + a.clip.name + " volume " + a.volume.ToString("0.00", CultureInfo.InvariantCulture);
        if (s != "" && !s.StartsWith("[")) s = go.name + ":" + s;
        return s;
    }
}
