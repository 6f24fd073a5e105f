/*
 * The start: does Unity's part for the editor's scripts. It builds the scene, runs the player loop
 * and turns typed commands, one a line on standard input, into input; one frame runs after each.
 * The file browser stand-in reads its paths from the same input. An exception from a script is
 * printed and the host goes on, as Unity does.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed at start and again for any unknown command, an empty line included.
    /// </summary>
    private const string Help = "Commands: type TEXT, enter, back [N], caret N, click NAME, press NAME, release, hover NAME, frames N, show, quit";
    /// <summary>
    /// One empty event object is shared by every pointer call, so no handler receives position or
    /// button data.
    /// </summary>
    private static readonly PointerEventData pointer = new PointerEventData();
    /// <summary>
    /// The field that type, enter, back and caret act on; Click moves it to any input field it
    /// clicks.
    /// </summary>
    private static TMP_InputField focus;
    /// <summary>
    /// The object that last got OnPointerEnter, and the one a press holds until release. Run clears
    /// both so a new scene inherits nothing from an earlier one.
    /// </summary>
    private static GameObject hovered;
    private static GameObject pressed;

    public static void Main()
    {
        Console.WriteLine(Help);
        Run();
    }

    public static void Run()
    {
        // Load runs Awake, OnEnable and Start, and one frame runs before the first command, so
        // every started Update has run once.
        EditorScene.Build();
        Scene.Load();
        Frame();
        focus = Field("Code InputField");
        hovered = pressed = null;
        string line;
        // Ends at end of input, where ReadLine gives null, or on a line that trims to "quit".
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // A failing command is printed, not fatal, and the frame after it still runs, as it
            // does after an unknown command.
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
            Frame();
        }
    }

    private static void Frame()
    {
        Scene.Frame();
        // Keys pressed by a command are released right after the frame, so a script's Update sees
        // Return held for exactly one frame.
        Input.ReleaseAll();
    }

    private static void Execute(string line)
    {
        // The command is the text before the first space and the argument all after that space:
        // "type a b" gives "type" and "a b", while "enter" gives an empty argument.
        var command = line.Split(' ')[0];
        var argument = line.Length > command.Length ? line.Substring(command.Length + 1) : "";
        switch (command)
        {
            case "type":
                Edit(focus.caretPosition, 0, argument);
                break;
            case "enter":
                Input.Press(KeyCode.Return);
                // Return is pressed whichever field has focus, but only the code field also gets a
                // newline in its text.
                if (focus == Field("Code InputField"))
                {
                    Edit(focus.caretPosition, 0, "\n");
                }
                break;
            case "back":
                // Example: text "abc", caret 2, "back 5": start is 2, count is capped at 2, and
                // Edit(0, 2, "") leaves "c" with the caret at 0.
                int start = Math.Min(focus.caretPosition, focus.text.Length);
                int count = Math.Min(argument == "" ? 1 : int.Parse(argument), start);
                Edit(start - count, count, "");
                break;
            case "caret":
                focus.caretPosition = Math.Clamp(int.Parse(argument), 0, focus.text.Length);
                break;
            case "click":
                Click(argument);
                break;
            case "press":
                pressed = Target(argument);
                Hover(pressed);
                // The pressed object is kept so release sends OnPointerUp to it even if another
                // object is hovered in between; with nothing pressed, release sends nothing.
                Send<IPointerDownHandler>(pressed, handler => handler.OnPointerDown(pointer));
                break;
            case "release":
                Send<IPointerUpHandler>(pressed, handler => handler.OnPointerUp(pointer));
                pressed = null;
                break;
            case "hover":
                Hover(Target(argument));
                break;
            case "frames":
                // Starts at 1 because Run frames once more after each command: "frames 3" runs two
                // frames here and one after, three in all.
                for (int frame = 1; frame < int.Parse(argument); frame++)
                {
                    Frame();
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    // Replaces count characters at start with text and leaves the caret after it, as typing does.
    private static void Edit(int start, int count, string text)
    {
        start = Math.Min(start, focus.text.Length);
        var newText = focus.text.Remove(start, count).Insert(start, text);
        // The caret is set before the text so that onValueChanged listeners already see it after
        // the insert. Example: "ab", caret 1, type X: start 1, text "aXb", caret 2.
        focus.caretPosition = start + text.Length;
        focus.text = newText;
    }

    private static void Click(string name)
    {
        var target = Target(name);
        if (target == null)
        {
            return;
        }
        Hover(target);
        Send<IPointerDownHandler>(target, handler => handler.OnPointerDown(pointer));
        Send<IPointerUpHandler>(target, handler => handler.OnPointerUp(pointer));
        Send<IPointerClickHandler>(target, handler => handler.OnPointerClick(pointer));
        var field = target.GetComponent<TMP_InputField>();
        // Clicking the focused field or a non-field keeps the focus; a switch fires onDeselect on
        // the old field, then onSelect on the new one, each with its own text.
        if (field != null && field != focus)
        {
            focus.onDeselect.Invoke(focus.text);
            focus = field;
            focus.onSelect.Invoke(focus.text);
        }
    }

    // A pointer reaches only an active object whose Image, if it has one, is a raycast target.
    private static GameObject Target(string name)
    {
        // Find sees only active objects. A missing name prints a note and returns null, which
        // Click, Hover and Send each ignore. An object without an Image passes, since the
        // null-conditional gives null, not false.
        var target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine($"No active object is named '{name}'.");
        }
        else if (target.GetComponent<Image>()?.raycastTarget == false)
        {
            Console.WriteLine($"'{name}' takes no pointer now.");
            return null;
        }
        return target;
    }

    private static void Hover(GameObject target)
    {
        // Skipping the object already hovered keeps a repeated click from sending exit and enter
        // again; on the first hover there is no previous object, so no exit goes out.
        if (target == null || target == hovered)
        {
            return;
        }
        Send<IPointerExitHandler>(hovered, handler => handler.OnPointerExit(pointer));
        hovered = target;
        Send<IPointerEnterHandler>(hovered, handler => handler.OnPointerEnter(pointer));
    }

    private static void Send<T>(GameObject target, Action<T> call)
    {
        // Handlers run in the order they were added, and each one's exception is caught on its
        // own, so the rest still get the event; a null target gives no handlers.
        foreach (var handler in target?.GetComponents<T>() ?? new T[0])
        {
            try
            {
                call(handler);
            }
            catch (Exception e)
            {
                Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
        }
    }

    private static TMP_InputField Field(string name)
    {
        return GameObject.Find(name).GetComponent<TMP_InputField>();
    }

    private static void Show()
    {
        // Fields print in the order they were created, with newlines escaped so each stays on one
        // line.
        foreach (var field in Scene.Objects.Select(gameObject => gameObject.GetComponent<TMP_InputField>()).Where(field => field != null))
        {
            Console.WriteLine($"{field.name}: \"{field.text.Replace("\n", "\\n")}\"");
        }
        Console.WriteLine($"Focus: {focus.name}, caret at {focus.caretPosition}");
        var dialogs = Scene.Objects.Where(gameObject => gameObject.activeSelf && gameObject.GetComponent<ImportDialogFader>() != null);
        Console.WriteLine($"Dialogs: {string.Join(", ", dialogs.Select(dialog => $"{dialog.name} (alpha {dialog.GetComponent<Image>().color.a:0.00})").DefaultIfEmpty("none"))}");
        var finisher = GameObject.Find("GoToDialog - Finisher");
        Console.WriteLine($"Go-to dialog: {GameObject.Find("GoToDialog - Main").GetComponent<Image>().sprite?.name}, {finisher.GetComponent<Image>().sprite?.name} {((RectTransform)finisher.transform).sizeDelta}");
        Console.WriteLine($"Darkeners: {string.Join(", ", new[] { "Play", "Pause", "Stop" }.Select(button => $"{button} {Darkener(button).color.a:0.0}"))}");
        Console.WriteLine($"Cursor: {Cursor.texture?.name ?? "system default"}");
        var area = GameObject.Find("Notification Area Button");
        var areaTransform = (RectTransform)area.transform;
        Console.WriteLine($"Notification area: x {areaTransform.anchoredPosition.x:0.##}, width {areaTransform.sizeDelta.x:0.##}, {(area.GetComponent<Image>().raycastTarget ? "clickable" : "not clickable")}");
        var scrollbar = GameObject.Find("Scrollbar").GetComponent<Scrollbar>();
        Console.WriteLine($"Scrollbar: value {scrollbar.value:0.###}, size {scrollbar.size:0.###}");
        Console.WriteLine($"Text positions: code {Field("Code InputField").textComponent.rectTransform.anchoredPosition}, numbers {Field("Newline InputField").textComponent.rectTransform.anchoredPosition}");
        var image = GameObject.Find("Sample Output Image").GetComponent<RawImage>().texture;
        Console.WriteLine($"Samples: text \"{GameObject.Find("Sample Output Text").GetComponent<Text>().text.Replace("\n", "\\n")}\", image {(image == null ? "none" : $"{image.width}x{image.height}")}");
    }

    /// <summary>
    /// Reaches the darkener through the child list that EditorScene's Child filled: "Play" leads to
    /// "Play Button", then to its "Button Darkener" Image.
    /// </summary>
    private static Image Darkener(string button)
    {
        return GameObject.Find(button + " Button").transform.Find("Button Darkener").gameObject.GetComponent<Image>();
    }
}
