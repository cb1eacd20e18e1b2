/*
 * Declares a factory that builds Scripting objects, either by name or for a tribe, given
 * simulation and UI handles.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Shared
{
    public interface ScriptCreating
    {
        Scripting CreateScript(string scriptName, SimScriptable sim, UIScriptable ui);
        Scripting CreateScriptForTribe(TribeState tribeState, SimScriptable sim, UIScriptable ui);
    }
}
