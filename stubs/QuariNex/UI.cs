// Stand-in for the UI library (its types sit in namespace QuariNex): packages are art, so a
// package is a plain-text placeholder file whose lines read "Component: child child ...", and
// components are named nodes that can be clicked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuariNex
{
    public class EventListener
    {
        private Action callbacks;

        public void Add(Action callback) => callbacks += callback;

        public void Remove(Action callback) => callbacks -= callback;

        public void Call() => callbacks?.Invoke();
    }

    public class GComponent
    {
        public string name;
        public EventListener onClick { get; } = new EventListener();
        private readonly List<GComponent> children = new List<GComponent>();

        /// <summary>The direct child of that name, or null.</summary>
        public GComponent GetChild(string name) => children.Find(child => child.name == name);

        internal GComponent(string name, IEnumerable<string> childNames)
        {
            this.name = name;
            children.AddRange(childNames.Select(child => new GComponent(child, Enumerable.Empty<string>())));
        }
    }

    public static class UIPackage
    {
        // Package name, the file's name without extension, to its components' child names.
        private static readonly Dictionary<string, Dictionary<string, string[]>> packages =
            new Dictionary<string, Dictionary<string, string[]>>();

        public static void AddPackage(string path)
        {
            packages[Path.GetFileNameWithoutExtension(path)] = File.ReadAllLines(path)
                .Where(line => line.Contains(':'))
                .Select(line => line.Split(':'))
                .ToDictionary(parts => parts[0].Trim(),
                    parts => parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>Builds the component of an added package; null when either is unknown.</summary>
        public static GComponent CreateObject(string pkgName, string resName)
        {
            if (packages.TryGetValue(pkgName, out var components) && components.TryGetValue(resName, out var children))
            {
                return new GComponent(resName, children);
            }
            return null;
        }
    }

    /// <summary>A window on the screen holding one component.</summary>
    public class Window
    {
        public GComponent contentPane;
        public bool isShowing { get; private set; }

        public void Show() => isShowing = true;

        public void Hide() => isShowing = false;

        /// <summary>There is no screen here, so the window keeps its place.</summary>
        public void Center(bool restraint = false)
        {
        }
    }
}
