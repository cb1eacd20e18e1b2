/*
 * Lists saved game files as GameFileDisplay entries.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared.UI
{
    public interface GameFileListing
    {
        IEnumerable<GameFileDisplay> ListGameFiles();
    }
}
