/*
 * Declares callbacks for an authentication outcome (a user or none), plus tribe deletion by user
 * id that returns a Task and a cloud-clearing continuation.
 */
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.Models.User;
using Fentato.Dwergheim.Shared;
using System.Threading.Tasks;

namespace Fentato.Dwergheim.GameComponents.User
{
    internal interface AuthenticationReceiving
    {
        void OnUserAuthenticated(AuthenticatedUser user);
        void OnNoUserFound();
        Task DeleteTribe(string userId);
        void ClearCloudContinue();
    }
}
