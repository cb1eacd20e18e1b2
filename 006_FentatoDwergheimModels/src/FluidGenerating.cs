/*
 * Interface for anything that can add water to a Flowing model.
 */
namespace Fentato.Dwergheim.Models
{
    public interface FluidGenerating
    {
        void AddWater(Flowing fluid);
    }
}
