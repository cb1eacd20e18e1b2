/*
 * Holds a view level, a count and an array of view models.
 */
using Fentato.Dwergheim.Models;
namespace Fentato.Dwergheim.Shared
{
    public class LevelsViewModel
    {
        public int ViewLevel;
        public int Count;
        public ViewModel[] ViewModels;
    }
}
