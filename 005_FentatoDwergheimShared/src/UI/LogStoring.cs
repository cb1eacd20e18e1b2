/*
 * Records a world by its seed and size.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public interface LogStoring
    {
        void AddWorld(int seed, Size size);
    }
}
