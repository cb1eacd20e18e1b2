/*
 * Describes one saved game entry by its file name, display name, in-game date text and real
 * timestamp.
 */
using System;

namespace Fentato.Dwergheim.Shared.UI
{
    public class GameFileDisplay
    {
        public readonly string Filename;
        public readonly string Name;
        public readonly string DwergDateTime;
        public readonly DateTime DateTime;
        /// <summary>
        /// Joins the stored timestamp's long date and long time with a space, both formatted by the
        /// current culture.
        /// </summary>
        public string RealDateTime => $"{DateTime.ToLongDateString()} {DateTime.ToLongTimeString()}";

        public GameFileDisplay(string filename, string name, string dwergDateTime, DateTime realDateTime)
        {
            Filename = filename;
            Name = name;
            DwergDateTime = dwergDateTime;
            DateTime = realDateTime;
        }
    }
}
