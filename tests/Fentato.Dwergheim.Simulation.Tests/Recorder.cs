using System;
using System.Collections.Generic;
using System.Reflection;

namespace Fentato.Dwergheim.Simulation.Tests
{
    /// <summary>
    /// Stands in for the game's UI handler and audio player: records each call and answers with
    /// the type's default.
    /// </summary>
    public class Recorder : DispatchProxy
    {
        public readonly List<string> Calls = new List<string>();

        public static T Create<T>() where T : class => Create<T, Recorder>();

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Add(targetMethod.Name);
            var type = targetMethod.ReturnType;
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}
