using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// World generation is asynchronous; a generation whose token is cancelled drops its result.
    /// CleanUp is called when the screen is left.
    /// </summary>
    public interface NewWorldHandling
    {
        Task OnGenerateWorld(WorldSize worldSize, int seed, CancellationToken cancellationToken);

        void OnNewWorldContinue();

        void CleanUp();
    }
}
