/*
 * Carries a list of user tool ids and a list of buttons, where each button bundles a ThingId, a
 * callback taking UIEventHandling and a tooltip text.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class ContextDisplay
    {
        public readonly List<UserToolId> Tools;
        public readonly List<ContextButton> Buttons;

        /// <summary>
        /// The shorter constructors chain downward and supply new empty lists, so a display built
        /// without arguments never holds null lists.
        /// </summary>
        public ContextDisplay() : this(new List<UserToolId>())
        {
            
        }

        public ContextDisplay(List<UserToolId> tools) : this(tools, new List<ContextButton>())
        {
        }

        public ContextDisplay(List<UserToolId> tools, List<ContextButton> buttons)
        {
            Tools = tools;
            Buttons = buttons;
        }
    }

    public class ContextButton
    {
        public readonly ThingId Id;
        public readonly Action<UIEventHandling> Action;
        public readonly string ToolTipMessage;

        public ContextButton(ThingId id, Action<UIEventHandling> action, string toolTipMessage)
        {
            Id = id;
            Action = action;
            ToolTipMessage = toolTipMessage;
        }
    }
}
