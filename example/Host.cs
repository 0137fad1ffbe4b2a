using System;
using System.Globalization;
using System.Linq;
using Drawing;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: registers the two scenes, loads the menu, runs frames and turns typed
/// commands into input.
/// </summary>
public static class Host
{
    /// <summary>
    /// Usage text, printed for an unknown or empty command and after a failed one.
    /// </summary>
    public const string Commands = "commands: wait S | mouse X Y | press B | release B | key NAME | send METHOD [VALUE] | show";

    public static void Start()
    {
        SceneManager.Register(0, Scenes.MainMenu);
        SceneManager.Register(1, Scenes.Game);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one typed command; presses, keys and messages run one frame.
    /// </summary>
    public static void Run(string line)
    {
        // Runs of spaces give no empty words; a blank line gives none at all, so FirstOrDefault is
        // null and the usage is printed.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // A missing or unparsable argument throws here, before any frame runs.
            case "wait":
                Engine.Run(Number(words[1]));
                return;
            case "mouse":
                // Takes world coordinates and stores their screen point, the space
                // Input.mousePosition is kept in.
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2])));
                return;
            case "press":
                Input.PressMouseButton(int.Parse(words[1]));
                break;
            case "release":
                Input.ReleaseMouseButton(int.Parse(words[1]));
                break;
            case "key":
                // Case-insensitive, so "key space" and "key Space" both work.
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "send":
                object value = words.Length > 2 ? Number(words[2]) : null;
                foreach (var go in ActiveObjects())
                {
                    go.SendMessage(words[1], value);
                }
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine(Commands);
                return;
        }
        // One frame, so the press, key or message takes effect before the next command.
        Engine.Frame();
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses the same under any locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Every object has exactly one Transform, so each active object appears once.
    /// </summary>
    static GameObject[] ActiveObjects() => UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToArray();

    static void Show()
    {
        foreach (var go in ActiveObjects())
        {
            var text = $"{go.name} at {go.transform.position}";
            if (go.TryGetComponent(out Renderer renderer))
            {
                text += $", sorting {renderer.sortingLayerName} {renderer.sortingOrder}";
            }
            if (renderer is SpriteRenderer sprite)
            {
                text += $", colour {sprite.color}, sprite {sprite.sprite?.name ?? "none"}";
            }
            if (go.TryGetComponent(out Animator animator))
            {
                text += ", animator " + string.Join(" ", animator.parameters.Select(p => $"{p.Key}={p.Value}"));
            }
            if (go.TryGetComponent(out Rigidbody2D body))
            {
                text += $", velocity {body.linearVelocity}";
            }
            Console.WriteLine(text);
        }
        Draw.circles.ForEach(c => Console.WriteLine($"circle {c.center} r {c.radius}"));
        Draw.lines.ForEach(l => Console.WriteLine($"line {l.a} {l.b}"));
    }
}
