// The start: a console program that plays the engine's part for the scripts in src/. It builds the
// scenes (Game), loads build index 0, runs frames and reads one command a line (see README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Invariant culture makes float.Parse read a dot as the decimal point and makes output print dots,
// whatever the machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
Game.Setup();
SceneManager.sceneLoaded += scene => Console.WriteLine("scene " + scene.name);
// Build index 0 is LoadingScene in the list Game.Setup set; the next line runs 0.1 s of frames
// before the first command is read.
SceneManager.LoadScene(0);
Host.Run(0.1f);

string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#")) continue;
    // missing is the 1-based position of the first argument with no active object, or 0 when all
    // were found: for "hit Knife Ghost" with no Ghost, objects is [Knife, null] and missing is 2,
    // so words[2], Ghost, is reported.
    var objects = words.Skip(1).Select(GameObject.Find).ToArray();
    var missing = Array.IndexOf(objects, null) + 1;
    switch (words[0])
    {
        case "wait" when words.Length == 2:
            Host.Run(float.Parse(words[1]));
            break;
        // key, click and touch run one frame at once because Frame clears pressed keys and the
        // touch at its end; axis and mouse only set input for later frames.
        case "key" when words.Length == 2:
            Input.pressed.Add(words[1]);
            Host.Frame();
            break;
        case "axis" when words.Length == 3:
            Input.axes[words[1]] = float.Parse(words[2]);
            break;
        case "mouse" when words.Length == 3:
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
            break;
        case "click" when words.Length == 1:
            Input.pressed.Add("mouse0");
            Host.Frame();
            break;
        case "touch" when words.Length == 4:
            Input.touch = new Touch { phase = Enum.Parse<TouchPhase>(words[1]), position = new Vector2(float.Parse(words[2]), float.Parse(words[3])) };
            Host.Frame();
            break;
        // Only the target has to exist; the later words are method arguments, not object names, so
        // a missing position above 1 is allowed.
        case "send" when words.Length >= 3 && missing != 1:
            Host.Send(objects[0], words[2], words.Skip(3).ToArray<object>());
            break;
        case "hit" when words.Length == 3 && missing == 0:
            Host.Hit(objects[0], objects[1]);
            break;
        case "enter" when words.Length == 3 && missing == 0:
            Host.Enter(objects[0], objects[1]);
            break;
        case "show" when words.Length == 1:
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (var g in Host.objects.Where(g => g.activeInHierarchy))
                Console.WriteLine($"  {g.name} {(Vector2)g.transform.position} {g.transform.rotation.eulerAngles.z:0.#}° {g.GetComponent<Text>()?.text}");
            break;
        // All words are joined, so a name with spaces such as Main Camera can be inspected.
        case "inspect" when GameObject.Find(string.Join(" ", words.Skip(1))) is GameObject target:
            foreach (var c in target.GetComponents<Component>())
                Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Show(f.GetValue(c)))));
            break;
        // Cases are tried in order, so this runs only after the guarded case for the same command
        // failed, and before the wrong-arguments case.
        case "send" or "hit" or "enter" when missing > 0:
            Console.WriteLine("no active object named " + words[missing]);
            break;
        case "inspect":
            Console.WriteLine("no active object named " + string.Join(" ", words.Skip(1)));
            break;
        case "wait" or "key" or "axis" or "mouse" or "click" or "touch" or "show" or "send" or "hit" or "enter":
            Console.WriteLine("wrong arguments: " + line);
            break;
        default:
            Console.WriteLine("unknown command: " + words[0]);
            break;
    }
}
if (Application.quitRequested) Console.WriteLine("quit");

// Engine objects print by name and collections item by item; string is matched before IEnumerable,
// which a string also is, so text is not split into characters.
static string Show(object value) => value switch
{
    null => "null",
    UnityEngine.Object o => o.name,
    string s => s,
    IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Show)) + "]",
    _ => value.ToString()
};
