/*
 * Declares one asynchronous connect call that takes a location and reports either a
 * GameHostAddress to onSuccess or a string to onFailure.
 */
using System;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Models.User;

namespace Fentato.Dwergheim.Shared
{
    public interface CloudPlayable
    {
        Task ConnectToGame(Geoposition userLocation, Action<GameHostAddress> onSuccess, Action<string> onFailure);
    }
}
