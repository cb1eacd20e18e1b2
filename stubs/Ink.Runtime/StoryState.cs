// Stand-in for the ink runtime (not the original engine): where a Story has got to, saved and
// restored as JSON ({"position": line index, "currentText": last line continued}).
using System;
using System.Text.Json;

namespace Ink.Runtime
{
    public class StoryState
    {
        private readonly Story story;

        internal int Position;
        internal string CurrentText = string.Empty;

        internal StoryState(Story story) => this.story = story;

        public string ToJson() => JsonSerializer.Serialize(new { position = Position, currentText = CurrentText });

        /// <summary>
        /// Throws when the JSON is not a state of this story.
        /// </summary>
        public void LoadJson(string json)
        {
            using var document = JsonDocument.Parse(json);
            var root = document.RootElement;
            var position = root.GetProperty("position").GetInt32();
            if (position < 0 || position > story.LineCount)
            {
                throw new ArgumentException("The saved position is outside the story");
            }
            Position = position;
            CurrentText = root.GetProperty("currentText").GetString() ?? string.Empty;
            story.OnStateLoaded();
        }
    }
}
