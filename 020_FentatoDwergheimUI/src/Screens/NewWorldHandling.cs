using System.Threading.Tasks;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// World generation is asynchronous; CleanUp is called when the screen is left.
    /// </summary>
    public interface NewWorldHandling
    {
        Task OnGenerateWorld(WorldSize worldSize, int seed);

        void OnNewWorldContinue();

        void CleanUp();
    }
}
