/*
 * Acts as a hand-made mock of an interface. DispatchProxy sends every call to Invoke, which
 * appends a "Name(args)" string to Calls under a lock and then asks Answer for a result. A null
 * answer becomes a zeroed value for value-type returns. WasCalled locks on the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fentato.Dwergheim.Scripted.Tests
{
    /// <summary>
    /// Implements an interface by recording each call as "Name(arg, ...)"; Answer gives results,
    /// default values otherwise.
    /// </summary>
    public class Recorder<T> : DispatchProxy
    {
        public readonly List<string> Calls = new List<string>();
        public Func<string, object[], object> Answer = (name, args) => null;

        /// <summary>
        /// Create returns T, so the result is cast through object to reach the proxy's own type.
        /// </summary>
        public static Recorder<T> Make() => (Recorder<T>)(object)Create<T, Recorder<T>>();

        public T Object => (T)(object)this;

        public bool WasCalled(string call)
        {
            lock (Calls)
            {
                return Calls.Contains(call);
            }
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            lock (Calls)
            {
                Calls.Add(method.Name + "(" + string.Join(", ", (args ?? new object[0]).Select(Show)) + ")");
            }
            var answer = Answer(method.Name, args);
            if (answer == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            {
                return Activator.CreateInstance(method.ReturnType);
            }
            return answer;
        }

        /// <summary>
        /// Non-string collections print as bracketed lists, so a set holding SkipAllTutorials shows
        /// as [SkipAllTutorials].
        /// </summary>
        private static string Show(object arg) => arg is System.Collections.IEnumerable list && !(arg is string)
            ? "[" + string.Join(", ", list.Cast<object>()) + "]"
            : arg?.ToString();
    }
}
