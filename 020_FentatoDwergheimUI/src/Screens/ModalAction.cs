/*
 * Pairs a title with a plain callback and a text callback. Whichever callback is omitted is
 * replaced with a do-nothing delegate, so callers can invoke Action and TextAction without null
 * checks.
 */
using System;
using Fentato.Dwergheim.Shared;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class ModalAction
    {
        internal readonly string Title;
        internal readonly Action Action;
        internal readonly Action<string> TextAction;

        public ModalAction(string title)
            : this(title, () => { })
        {
        }

        public ModalAction(string title, Action action)
            : this(title, action, (_) => { })
        {
        }

        public ModalAction(string title, Action<string> textAction)
            : this(title, () => { }, textAction)
        {
        }

        /// <summary>
        /// Delegates passed here are stored as given; only the shorter constructors supply the
        /// no-op defaults.
        /// </summary>
        public ModalAction(string title, Action action, Action<string> textAction)
        {
            this.Title = title;
            this.Action = action;
            this.TextAction = textAction;
        }
    }
}
