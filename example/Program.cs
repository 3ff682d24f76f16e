/*
 * Loads scene 0 through Scenes.Play, then turns each input line into one command: the first word
 * picks the action and the rest stays whole as its argument, which wait and walk also read as
 * numbers. wait, press and click advance the engine by frames, while walk only moves the player,
 * so triggers react at the next frame; show prints the active objects, prompt, profile effects,
 * cursor and screen.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

// Plays the game from typed commands, one a line, until the input ends or the game quits.
Scenes.Play(0);
string line;
while (!Application.hasQuit && (line = System.Console.ReadLine()) != null)
{
    // At most two parts, so "walk 1 2 3" gives the verb walk and the argument "1 2 3" with its
    // spaces kept.
    string[] words = line.Split(' ', 2, System.StringSplitOptions.RemoveEmptyEntries);
    string arg = words.Length > 1 ? words[1] : "";
    // Any word that is not a number becomes NaN; an empty argument yields one empty word, so a
    // bare wait gives {NaN}, fails its guard and is reported as unknown.
    float[] xyz = System.Array.ConvertAll(arg.Split(' '), w => float.TryParse(w, CultureInfo.InvariantCulture, out float v) ? v : float.NaN);
    GameObject player = GameObject.Find("Player");
    switch (words.Length > 0 ? words[0] : "")
    {
        case "wait" when xyz.Length == 1 && xyz[0] >= 0:
            Engine.Run(xyz[0]);
            break;
        case "walk" when player != null && xyz.Length == 3 && !System.Array.Exists(xyz, float.IsNaN):
            player.transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
            break;
        // Numbers parse too: "press 0" gives KeyCode.E.
        case "press" when System.Enum.TryParse(arg, out KeyCode key):
            Engine.Frame(key);
            break;
        case "click":
            Scenes.Click(arg);
            break;
        case "show":
            Show();
            break;
        default:
            System.Console.WriteLine("Unknown command: " + line);
            break;
    }
}

static void Show()
{
    System.Console.WriteLine($"scene {Engine.scene}");
    foreach (GameObject obj in Engine.objects.FindAll(o => o.activeInHierarchy))
    {
        MeshRenderer glow = obj.GetComponent<MeshRenderer>();
        CanvasGroup panel = obj.GetComponent<CanvasGroup>();
        System.Console.WriteLine($"  {obj.name} {obj.transform.position}" + (glow != null ? $" alpha {glow.material.color.a:0.##}" : "") + (panel != null ? $" alpha {panel.alpha:0.##}" : ""));
    }
    Text prompt = Object.FindObjectOfType<Text>();
    if (prompt != null && prompt.enabled)
    {
        System.Console.WriteLine("prompt: " + prompt.text);
    }
    PostProcessProfile p = Object.FindObjectOfType<PostProcessVolume>()?.profile;
    if (p != null)
    {
        System.Console.WriteLine($"effects: chromatic aberration {p.GetSetting<ChromaticAberration>().intensity.value:0.##}, saturation {p.GetSetting<ColorGrading>().saturation.value:0.##}, contrast {p.GetSetting<ColorGrading>().contrast.value:0.##}, grain {p.GetSetting<Grain>().intensity.value:0.##}, lens distortion {p.GetSetting<LensDistortion>().intensity.value:0.##}, vignette {p.GetSetting<Vignette>().intensity.value:0.##}");
    }
    System.Console.WriteLine($"cursor {Cursor.lockState}, visible {Cursor.visible}; screen {Screen.width}x{Screen.height}, fullscreen {Screen.fullScreen}");
}
