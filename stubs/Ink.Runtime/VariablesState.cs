// Stand-in for the ink runtime (not the original engine): the story's list variables, read by name.
namespace Ink.Runtime
{
    public class VariablesState
    {
        private readonly Story story;

        internal VariablesState(Story story) => this.story = story;

        /// <summary>
        /// A fresh InkList of the variable's items, or null when the story has no such variable.
        /// </summary>
        public object this[string variableName] => story.ListVariable(variableName);
    }
}
