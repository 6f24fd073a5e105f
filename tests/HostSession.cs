using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Runs typed commands through the host as a user would, on the scene it builds.
public static class HostSession
{
    public static string Run(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        Program.Run();
        return output.ToString();
    }

    public static string Text(string fieldName)
    {
        return GameObject.Find(fieldName).GetComponent<TMP_InputField>().text;
    }

    public static T Get<T>(string objectName)
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }

    public static string[] ActiveDialogs()
    {
        return Scene.Objects.Where(gameObject => gameObject.activeSelf && gameObject.GetComponent<ImportDialogFader>() != null).Select(gameObject => gameObject.name).ToArray();
    }

    // What each `show` in the output printed after "label: ", quotes and \n escapes undone.
    public static string[] Shown(string output, string label)
    {
        return output.Split('\n').Where(line => line.StartsWith(label + ": ")).Select(line => line.Substring(label.Length + 2).Trim('"').Replace("\\n", "\n")).ToArray();
    }

    // The line (from 1) of a linear highlight layer's text with the strongest mark, and its opacity.
    public static (int, string) LinearHighlight(string layerText)
    {
        return layerText.Split('\n').Select((text, index) => (index + 1, text.StartsWith("<mark=") ? text.Substring("<mark=#000000".Length, 2) : ""))
            .OrderByDescending(line => line.Item2, StringComparer.Ordinal).First();
    }

    public static string[] TypedLines(int count)
    {
        return Enumerable.Range(1, count).SelectMany(line => new[] { $"type int x{line};", "enter" }).SkipLast(1).ToArray();
    }

    public static string TempFile(string name, string text)
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    public static float DarkenerAlpha(string button)
    {
        return GameObject.Find(button).transform.Find("Button Darkener").gameObject.GetComponent<Image>().color.a;
    }
}
