// Stand-in for the ink runtime (not the original engine): it plays a plain story JSON instead of
// compiled ink. The form, which the scripts in Content/Scripts use:
//   {
//     "lists":     { "TimeOfDay": ["Dawn", "Morning", ...] },      list definitions (optional)
//     "variables": { "visitor": ["Tiles.Human", "Skills.Mining"] }, list variables (optional)
//     "lines":     [ ... ]
//   }
// Each entry of "lines" is one of:
//   "== name"              a label (never shown)
//   "-> name", "-> END"    go to a label, or end the story
//   "* text -> name"       a choice; consecutive choices are offered together, and the chosen one
//                          goes to its label (or, without one, past the choices)
//   anything else          a line of text that Continue returns, e.g. ">>> SHOW_TASK: _ Dig."
// In text and choices, {name(arg, ...)} is replaced by what the bound external function returns
// (an argument is a number, a "quoted" or a bare word), and {name(...) has Item} by true or false.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Ink.Runtime
{
    public class Story
    {
        private const string End = "END";

        private static readonly Regex FunctionCall = new Regex(@"\{\s*(\w+)\s*\(([^)]*)\)\s*(?:has\s+(\w+)\s*)?\}");

        private readonly List<string> lines = new List<string>();
        private readonly Dictionary<string, int> labels = new Dictionary<string, int>();
        private readonly Dictionary<string, List<string>> listVariables = new Dictionary<string, List<string>>();
        private readonly Dictionary<string, Delegate> externalFunctions = new Dictionary<string, Delegate>();
        private List<Choice> choices;

        internal readonly Dictionary<string, List<string>> ListDefinitions = new Dictionary<string, List<string>>();

        public Story(string jsonString)
        {
            using (var document = JsonDocument.Parse(jsonString))
            {
                var root = document.RootElement;
                if (root.TryGetProperty("lists", out var lists))
                {
                    foreach (var list in lists.EnumerateObject())
                    {
                        ListDefinitions[list.Name] = list.Value.EnumerateArray().Select(item => item.GetString()).ToList();
                    }
                }
                if (root.TryGetProperty("variables", out var variables))
                {
                    foreach (var variable in variables.EnumerateObject())
                    {
                        listVariables[variable.Name] = variable.Value.EnumerateArray().Select(item => item.GetString()).ToList();
                    }
                }
                foreach (var line in root.GetProperty("lines").EnumerateArray())
                {
                    var text = line.GetString() ?? string.Empty;
                    if (text.Trim().StartsWith("=="))
                    {
                        labels[text.Trim().Substring(2).Trim()] = lines.Count;
                    }
                    lines.Add(text);
                }
            }
            state = new StoryState(this);
            variablesState = new VariablesState(this);
            ResetState();
        }

        public StoryState state { get; }

        public VariablesState variablesState { get; }

        public bool canContinue => state.Position < lines.Count && !IsChoice(lines[state.Position]);

        public string currentText => state.CurrentText;

        /// <summary>
        /// The choices the story waits on; empty while it can continue or once it has ended.
        /// </summary>
        public List<Choice> currentChoices
        {
            get
            {
                if (choices == null)
                {
                    choices = new List<Choice>();
                    for (var index = state.Position; index < lines.Count && IsChoice(lines[index]); index++)
                    {
                        var choice = lines[index].Trim().Substring(1);
                        var arrow = choice.IndexOf("->", StringComparison.Ordinal);
                        var target = arrow < 0 ? null : choice.Substring(arrow + 2).Trim();
                        var text = arrow < 0 ? choice : choice.Substring(0, arrow);
                        choices.Add(new Choice(Evaluate(text.Trim()), target));
                    }
                }
                return choices;
            }
        }

        internal int LineCount => lines.Count;

        public string Continue()
        {
            if (!canContinue)
            {
                throw new InvalidOperationException("The story cannot continue: it waits on a choice or has ended");
            }
            var text = Evaluate(lines[state.Position]);
            state.Position++;
            state.CurrentText = text;
            MoveToContent();
            return text;
        }

        public void ChooseChoiceIndex(int choiceIdx)
        {
            var offered = currentChoices;
            if (choiceIdx < 0 || choiceIdx >= offered.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(choiceIdx));
            }
            var target = offered[choiceIdx].Target;
            state.Position = target == null ? state.Position + offered.Count : LabelPosition(target);
            MoveToContent();
        }

        public void ResetState()
        {
            state.Position = 0;
            state.CurrentText = string.Empty;
            MoveToContent();
        }

        /// <summary>
        /// The function's parameters (strings, numbers, booleans) take the story's arguments, and
        /// what it returns is printed in their place.
        /// </summary>
        public void BindExternalFunction(string funcName, Delegate func) => externalFunctions[funcName] = func;

        internal void OnStateLoaded() => choices = null;

        internal InkList ListVariable(string name)
        {
            if (!listVariables.TryGetValue(name, out var items))
            {
                return null;
            }
            var list = new InkList(this, ListDefinitions.Keys);
            foreach (var item in items)
            {
                var dot = item.IndexOf('.');
                var origin = dot < 0 ? ListDefinitions.First(definition => definition.Value.Contains(item)).Key : item.Substring(0, dot);
                var itemName = dot < 0 ? item : item.Substring(dot + 1);
                var index = ListDefinitions[origin].IndexOf(itemName);
                if (index < 0)
                {
                    throw new InvalidOperationException("The list " + origin + " has no item " + itemName);
                }
                list[new InkListItem(origin, itemName)] = index + 1;
            }
            return list;
        }

        /// <summary>
        /// Steps over labels and follows diverts, so the position rests on text, a choice or the end.
        /// </summary>
        private void MoveToContent()
        {
            choices = null;
            for (var steps = 0; state.Position < lines.Count; steps++)
            {
                if (steps > lines.Count)
                {
                    throw new InvalidOperationException("The story diverts round in a loop without text");
                }
                var line = lines[state.Position].Trim();
                if (line.StartsWith("=="))
                {
                    state.Position++;
                }
                else if (line.StartsWith("->"))
                {
                    state.Position = LabelPosition(line.Substring(2).Trim());
                }
                else
                {
                    break;
                }
            }
        }

        private int LabelPosition(string label)
        {
            if (label == End)
            {
                return lines.Count;
            }
            if (!labels.TryGetValue(label, out var position))
            {
                throw new InvalidOperationException("The story has no label " + label);
            }
            return position;
        }

        private static bool IsChoice(string line) => line.TrimStart().StartsWith("*");

        private string Evaluate(string text) => FunctionCall.Replace(text, match =>
        {
            var result = Call(match.Groups[1].Value, match.Groups[2].Value);
            if (!match.Groups[3].Success)
            {
                return Print(result);
            }
            var item = match.Groups[3].Value;
            var has = result is InkList list ? list.ContainsItemNamed(item) : Print(result) == item;
            return has ? "true" : "false";
        });

        private object Call(string name, string argumentText)
        {
            if (!externalFunctions.TryGetValue(name, out var function))
            {
                throw new InvalidOperationException("The story calls " + name + ", which is not bound");
            }
            var parameters = function.Method.GetParameters();
            var arguments = argumentText.Trim().Length == 0 ? new string[0] : argumentText.Split(',').Select(argument => argument.Trim().Trim('"')).ToArray();
            if (arguments.Length != parameters.Length)
            {
                throw new InvalidOperationException(name + " takes " + parameters.Length + " arguments, the story gives " + arguments.Length);
            }
            var values = new object[arguments.Length];
            for (var index = 0; index < arguments.Length; index++)
            {
                values[index] = Convert.ChangeType(arguments[index], parameters[index].ParameterType);
            }
            return function.DynamicInvoke(values);
        }

        private static string Print(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case bool boolean:
                    return boolean ? "true" : "false";
                default:
                    return value.ToString();
            }
        }
    }
}
