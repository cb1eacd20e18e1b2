using System;
using System.Collections.Generic;
using System.Text;

namespace Fentato.MonoGameUI.Layouts
{
    internal static class TextWrapping
    {
        /// <summary>
        /// Breaks text into lines no wider than width: at line breaks, then between words, and a
        /// word wider than a line between its characters. A width of zero or less breaks only at
        /// line breaks.
        /// </summary>
        internal static List<string> Wrap(string text, Func<string, float> measure, int width)
        {
            var lines = new List<string>();
            foreach (var paragraph in (text ?? "").Replace("\r", "").Split('\n'))
            {
                if (width <= 0)
                {
                    lines.Add(paragraph);
                    continue;
                }
                var line = new StringBuilder();
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = line.Length == 0 ? word : line + " " + word;
                    if (measure(candidate) <= width)
                    {
                        line.Clear().Append(candidate);
                        continue;
                    }
                    if (line.Length > 0)
                    {
                        lines.Add(line.ToString());
                        line.Clear();
                    }
                    foreach (var character in word)
                    {
                        if (line.Length > 0 && measure(line.ToString() + character) > width)
                        {
                            lines.Add(line.ToString());
                            line.Clear();
                        }
                        line.Append(character);
                    }
                }
                lines.Add(line.ToString());
            }
            return lines;
        }
    }
}
