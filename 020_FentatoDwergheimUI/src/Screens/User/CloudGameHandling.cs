/*
 * Cloud game callbacks: connect asynchronously using the user's geoposition, or open the account.
 */
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens.User
{
    public interface CloudGameHandling
    {
        Task OnConnectToCloudGame(Geoposition userGeoposition);

        void OnAccountSelected();
    }
}
