/*
 * Drives the app from standard input. Main boots the project context and scene 0, then reads one
 * command per line and runs one Player frame after each, until input ends or "quit" arrives.
 * Commands locate a GameObject by a slash path from the scene roots (Find) and then do one of
 * three things: print the active hierarchy (Show), send pointer events to the nearest handlers
 * (Pointer), or invoke a method or set a property by reflection (Call). Any exception a command
 * throws is logged instead of rethrown, so one bad line does not end the session.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: boots the app, then reads a command a line and runs a frame after each.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            Scenes.Boot();
            string line;
            // The line is trimmed before parsing. The && short-circuits, so end of input (null)
            // never reaches Command. "quit" makes Command return false, which leaves the loop
            // without running another frame.
            while ((line = Console.ReadLine()) != null && Command(line.Trim()))
            {
                // A frame runs after every command other than quit, including blank and unknown
                // lines.
                Player.Frame();
            }
            Player.Quit();
        }

        /// <summary>
        /// Runs one command; false on quit.
        /// </summary>
        public static bool Command(string line)
        {
            // RemoveEmptyEntries collapses repeated spaces, so "click   Canvas/Menu" still gives
            // two parts.
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return true;
            }
            try
            {
                switch (parts[0])
                {
                    case "quit":
                        return false;
                    case "wait":
                        // The invariant culture makes "0.5" parse the same on any machine locale.
                        // A missing argument throws IndexOutOfRangeException, which the catch
                        // below logs.
                        Player.RunSeconds(float.Parse(parts[1], CultureInfo.InvariantCulture));
                        break;
                    case "show":
                        // Without a path, every scene root is listed.
                        Show(parts.Length > 1 ? Find(parts[1]) : null);
                        break;
                    case "click":
                        // Each event gets a fresh PointerEventData built with no EventSystem.
                        Pointer<IPointerClickHandler>(parts[1], h => h.OnPointerClick(new PointerEventData(null)));
                        break;
                    case "enter":
                        Pointer<IPointerEnterHandler>(parts[1], h => h.OnPointerEnter(new PointerEventData(null)));
                        break;
                    case "exit":
                        Pointer<IPointerExitHandler>(parts[1], h => h.OnPointerExit(new PointerEventData(null)));
                        break;
                    case "call":
                        // Everything after the member name is passed on as string arguments.
                        Call(Find(parts[1]), parts[2], parts.Skip(3).ToArray());
                        break;
                    default:
                        Console.WriteLine("unknown command: " + parts[0]);
                        break;
                }
            }
            catch (Exception e)
            {
                // Reflection's Invoke wraps an exception thrown inside the called method in
                // TargetInvocationException, so it is unwrapped here and the log shows the real
                // one.
                Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
            }
            return true;
        }

        /// <summary>
        /// Names from the root joined by '/'; a number picks a child by index.
        /// </summary>
        private static GameObject Find(string path)
        {
            var roots = Player.RootObjects();
            GameObject current = null;
            foreach (var part in path.Split('/'))
            {
                // For the first segment the candidates are the scene roots; after that, they are
                // the current object's children in transform order.
                var children = current == null ? roots : Enumerable.Range(0, current.transform.childCount)
                    .Select(i => current.transform.GetChild(i).gameObject).ToArray();
                // A numeric segment is an index, so "0/2" is the third child of the first root.
                // Any other segment picks the first child with that exact name. A missing name
                // (First throws) or an index out of range throws, and Command's catch logs it.
                current = int.TryParse(part, out var index) ? children[index] : children.First(c => c.name == part);
            }
            return current;
        }

        /// <summary>
        /// The event goes to the handlers of the object, or of its nearest parent that has one.
        /// </summary>
        private static void Pointer<T>(string path, Action<T> send)
        {
            var target = Find(path);
            // An inactive object, or one under an inactive parent, gets no event.
            if (!target.activeInHierarchy)
            {
                Console.WriteLine("not on the screen: " + path);
                return;
            }
            // The walk goes up one parent at a time. The first level with any handler gets the
            // event on all of its handlers, and the walk stops there. If no level up to the root
            // has one, nothing happens and nothing is printed.
            for (var go = target; go != null; go = go.transform.parent?.gameObject)
            {
                var handlers = go.GetComponents<T>();
                if (handlers.Length > 0)
                {
                    foreach (var handler in handlers)
                    {
                        send(handler);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// What an inspector-wired button does: a method of a component (or of the GameObject), or
        /// a value set.
        /// </summary>
        private static void Call(GameObject go, string member, string[] args)
        {
            // The member is split at its last dot, so "Slider.value" gives type "Slider" and name
            // "value". A member with no dot makes Substring throw.
            int dot = member.LastIndexOf('.');
            string typeName = member.Substring(0, dot), name = member.Substring(dot + 1);
            // The component is matched by its short type name; if several match, the first
            // returned by GetComponents is used.
            object target = typeName == "GameObject" ? go : go.GetComponents<Component>().First(c => c.GetType().Name == typeName);
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // NonPublic lets private methods be called too. A method is chosen by name and
            // argument count only, so among overloads with the same count it takes whichever
            // GetMethods lists first.
            var method = target.GetType().GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            if (method != null)
            {
                method.Invoke(target, method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray());
                return;
            }
            // The property path is reached only when no method matches. It uses args[0] and
            // ignores any further arguments.
            var property = target.GetType().GetProperty(name, flags);
            property.SetValue(target, Parse(args[0], property.PropertyType));
        }

        private static object Parse(string text, Type type)
        {
            // Enums parse by member name. Other types go through Convert.ChangeType, so "true"
            // becomes a bool and "0.5" a float.
            return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The screen: active objects with their child indices, visible texts, slider values and
        /// moved positions.
        /// </summary>
        private static void Show(GameObject root)
        {
            // With no root given, the printed indices are positions in the root list; with a root,
            // it shows its own sibling index.
            var roots = root == null ? Player.RootObjects() : new[] {root};
            for (int i = 0; i < roots.Length; i++)
            {
                Show(roots[i], root == null ? i : roots[i].transform.GetSiblingIndex(), 0);
            }
        }

        private static void Show(GameObject go, int index, int depth)
        {
            // A skipped object takes its whole subtree with it. The check is equality, so combined
            // flags that include HideInHierarchy still print.
            if (!go.activeInHierarchy || go.hideFlags == HideFlags.HideInHierarchy)
            {
                return;
            }
            // Each depth level indents by two spaces: depth 2, index 3, name "Logo" gives "    [3]
            // Logo".
            var line = new StringBuilder().Append(' ', depth * 2).Append('[').Append(index).Append("] ").Append(go.name);
            var text = go.GetComponent<Text>();
            // A Text with zero alpha counts as not visible, which keeps transparent labels such as
            // the note names built in Scenes out of the listing.
            if (text != null && text.color.a > 0 && !string.IsNullOrEmpty(text.text))
            {
                line.Append(" \"").Append(text.text).Append('"');
            }
            // If both components are present, TextMesh text wins; ?? moves on to TextMeshPro only
            // when there is no TextMesh or its text is null.
            var mesh = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<TextMeshPro>()?.text;
            if (!string.IsNullOrEmpty(mesh))
            {
                line.Append(" \"").Append(mesh).Append('"');
            }
            var slider = go.GetComponent<Slider>();
            if (slider != null)
            {
                // The "0.##" format drops trailing zeros: 12.345 prints as "12.35" and 45 as "45".
                line.Append(" slider=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            // Only world x and y are checked, so an object at the origin, or one moved only in z,
            // prints no position.
            if (go.transform.position.x != 0 || go.transform.position.y != 0)
            {
                line.Append(" at ").Append(go.transform.position);
            }
            Console.WriteLine(line);
            // The child indices printed here are the same numbers Find accepts as path segments.
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Show(go.transform.GetChild(i).gameObject, i, depth + 1);
            }
        }
    }
}
