/*
 * Stand-in for the StandaloneFileBrowser plug-in (namespace SFB): not the plug-in, a console
 * replacement. A panel prints its title and filter, then reads a path from standard input; an empty
 * line cancels. A path to open that is no file is asked for again, and multiselect takes several
 * paths on one line, separated by ';'. Paths come back absolute, as from a real dialog.
 */
using System;
using System.IO;
using System.Linq;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public class StandaloneFileBrowser
    {
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            return OpenFilePanel(title, directory, Filter(extension), multiselect);
        }

        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            Prompt(title, extensions, multiselect ? "paths to open, separated by ';'" : "path to open");
            while (true)
            {
                var line = Console.ReadLine();
                if (string.IsNullOrWhiteSpace(line))
                {
                    return new string[0];
                }
                var paths = (multiselect ? line.Split(';') : new[] { line }).Select(path => Path.GetFullPath(path.Trim())).ToArray();
                if (paths.All(File.Exists))
                {
                    return paths;
                }
                Console.WriteLine("No such file; type the path again, or an empty line to cancel:");
            }
        }

        public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
        {
            Prompt(title, Filter(extension), $"path to save to (e.g. {defaultName}.{extension})");
            var line = Console.ReadLine();
            return string.IsNullOrWhiteSpace(line) ? "" : Path.GetFullPath(line.Trim());
        }

        private static ExtensionFilter[] Filter(string extension)
        {
            return string.IsNullOrEmpty(extension) ? new ExtensionFilter[0] : new[] { new ExtensionFilter("", extension) };
        }

        private static void Prompt(string title, ExtensionFilter[] extensions, string wanted)
        {
            var filter = extensions.Length == 0 ? "all files" : string.Join(", ", extensions.Select(filter => $"{filter.Name} *.{string.Join(" *.", filter.Extensions.Select(extension => extension.TrimStart('.')))}".Trim()));
            Console.WriteLine($"[{title}] ({filter}) type the {wanted}, or an empty line to cancel:");
        }
    }
}
