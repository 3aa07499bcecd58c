// The example's input: a person's commands, one a line, as the engine's touch and keys would give
// them. Paths name objects from "UI Root" ("GamePlay/Game_Play"); "Grid/Best_Row[2]" picks the
// third child of that name.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Printed for any unrecognised first word and once at start-up by Program; each entry should
    /// match a case handled in Run.
    /// </summary>
    public const string Help =
        "tap PATH METHOD [INT]   call the method the button at PATH is wired to (on it or a parent)\n" +
        "back                    press and release the back key\n" +
        "drag PATH DY            press and drag the object at PATH; its list scrolls by DY\n" +
        "release PATH            let go of the object at PATH\n" +
        "show [PATH]             each active object under PATH: label text, sprite name, texture\n" +
        "status                  game status, ads, vibrations and the sounds played\n" +
        "wait MS                 let the game run\n" +
        "quit";

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        // Splitting on single spaces with empty entries dropped makes runs of spaces harmless, and
        // a blank line gives no words and does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // A missing argument word throws IndexOutOfRangeException and a bad number throws
        // FormatException; Run catches neither, so the caller's loop reports them.
        switch (words[0])
        {
            case "quit":
                return false;
            case "back":
                Input.ReleaseKey(KeyCode.Escape);
                break;
            case "wait":
                Wait(int.Parse(words[1]));
                break;
            case "tap":
                // A fourth word becomes the int argument; without it null is passed, and Tap then
                // looks only for parameterless methods.
                Tap(Find(words[1]), words[2], words.Length > 3 ? int.Parse(words[3]) : (int?)null, output);
                break;
            case "drag":
                GameObject dragged = Find(words[1]);
                // The press and drag messages go to the object, and then the list is moved
                // directly: drag WorldRank/WorldRanking_Panel/Best_List/Grid/Best_Row[2] 120
                // shifts the view by one 120-high row, and UIDraggablePanel1.MoveRelative recycles
                // rows as it goes.
                Engine.SendMessage(dragged, "OnPress", true);
                Engine.SendMessage(dragged, "OnDrag", new Vector2(0, float.Parse(words[2])));
                // Only active children are searched; if there is no UIDragScrollView, or none is
                // wired to a view, only the messages are sent.
                UIDragScrollView drag = dragged.GetComponentsInChildren<UIDragScrollView>(false).FirstOrDefault();
                if (drag != null && drag.scrollView != null) drag.scrollView.MoveRelative(new Vector3(0, float.Parse(words[2]), 0));
                break;
            case "release":
                Engine.SendMessage(Find(words[1]), "OnPress", false);
                break;
            case "show":
                // Without PATH, "." resolves to UI Root itself, so the whole active tree is
                // listed.
                Show(words.Length > 1 ? Find(words[1]) : Find("."), 0, output);
                break;
            case "status":
                output.WriteLine("GAME_STATUS " + GlobalVars.GAME_STATUS + ", banner " + (Prime31.AdMob.bannerShown ? "shown" : "hidden")
                    + " (" + Prime31.AdMob.bannerRequests + " requests), interstitials " + Prime31.AdMob.interstitialRequests
                    + " requested / " + Prime31.AdMob.interstitialsShown + " shown, vibrations " + Handheld.vibrations);
                // Sources on inactive objects are included too; each played entry is cut after its
                // last '/', so Sound/effect/popup prints as popup.
                foreach (AudioSource source in Find(".").GetComponentsInChildren<AudioSource>(true))
                    output.WriteLine("  " + source.name + " played: " + string.Join(", ", source.played.Select(n => n.Substring(n.LastIndexOf('/') + 1))));
                break;
            default:
                output.WriteLine(Help);
                break;
        }
        return true;
    }

    /// <summary>Runs the frames of that many milliseconds at 50 a second.</summary>
    public static void Wait(int milliseconds)
    {
        // The frame count is milliseconds / 20 with a minimum of one: wait 1000 runs 50 frames and
        // wait 5 runs one. The 20 ms sleep keeps game time close to real time.
        for (int i = 0; i < Math.Max(1, milliseconds / 20); i++)
        {
            Engine.RunFrame();
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Resolves a path from UI Root one segment per level, matching only direct children by exact
    /// name; "." segments are skipped and "[n]" picks the zero-based n-th child of that name.
    /// </summary>
    public static GameObject Find(string path)
    {
        GameObject found = Engine.SceneRoots.FirstOrDefault(r => r.name == "UI Root");
        foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
        {
            // Once a segment misses, the rest are skipped, so the exception below names the whole
            // path instead of failing on null.
            if (part == "." || found == null) continue;
            int at = part.IndexOf('[');
            string name = at < 0 ? part : part.Substring(0, at);
            // Reads the text between '[' and the last character: Best_Row[2] gives name Best_Row
            // and nth 2.
            int nth = at < 0 ? 0 : int.Parse(part.Substring(at + 1, part.Length - at - 2));
            found = found.transform.Cast<Transform>().Where(t => t.name == name).Skip(nth).Select(t => t.gameObject).FirstOrDefault();
        }
        if (found == null) throw new ArgumentException("no object at " + path);
        return found;
    }

    /// <summary>As a button would: only on an active object, to the script on it or on a parent that has the method.</summary>
    static void Tap(GameObject button, string method, int? argument, TextWriter output)
    {
        // A tap is refused, as a real button's would be, when the object is inactive in the
        // hierarchy or when a UIButton or BoxCollider2D on the object itself is disabled; parents'
        // components are not checked.
        if (!button.activeInHierarchy)
        {
            output.WriteLine(Engine.PathOf(button) + " is not active");
            return;
        }
        if (button.GetComponents<Behaviour>().Any(b => (b is UIButton || b is BoxCollider2D) && !b.enabled))
        {
            output.WriteLine(Engine.PathOf(button) + " is switched off");
            return;
        }
        // Searches the object and then each parent up to the root, and within one object its
        // scripts in component order; the first method with the right name and parameter count is
        // called.
        for (Transform t = button.transform; t != null; t = t.parent)
            foreach (MonoBehaviour script in t.gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument.HasValue ? 1 : 0));
                if (m == null) continue;
                // An exception thrown inside the called method arrives wrapped in
                // TargetInvocationException.
                m.Invoke(script, argument.HasValue ? new object[] { argument.Value } : null);
                return;
            }
        output.WriteLine("nothing on " + Engine.PathOf(button) + " answers " + method);
    }

    /// <summary>
    /// Lists depth-first with two spaces of indent per level; an object switched off itself is
    /// skipped along with its whole subtree, so an inactive starting object prints nothing.
    /// </summary>
    static void Show(GameObject go, int depth, TextWriter output)
    {
        if (!go.activeSelf) return;
        string line = new string(' ', depth * 2) + go.name;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is UILabel label) line += " \"" + label.text.Replace("\n", "\\n") + "\"";
            if (c is UIWidget widget && widget.color.a == 0) line += " (clear)";
            if (c is UISprite sprite && sprite.spriteName != "") line += " [" + sprite.spriteName + "]";
            if (c is UITexture texture && texture.mainTexture != null) line += " <" + texture.mainTexture.name + ">";
            if (c is UIButton button && !button.enabled) line += " (button off)";
        }
        output.WriteLine(line);
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, output);
    }
}
