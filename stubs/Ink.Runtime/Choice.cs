// Stand-in for the ink runtime (not the original engine): one choice offered by a Story.
namespace Ink.Runtime
{
    public class Choice
    {
        internal readonly string Target;

        internal Choice(string text, string target)
        {
            this.text = text;
            Target = target;
        }

        public string text { get; }
    }
}
