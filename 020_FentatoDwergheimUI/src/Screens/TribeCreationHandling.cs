/*
 * Asynchronous callback receiving a save result string and the newly created storied tribe state.
 */
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens
{    
    public interface TribeCreationHandling
    {        
        Task OnTribeCreationComplete(string saveResult, StoriedTribeState tribe);
    }
}
