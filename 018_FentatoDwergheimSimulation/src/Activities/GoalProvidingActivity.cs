/*
 * Abstract activity base that also exposes a goal location.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Activities;

internal abstract class GoalProvidingActivity : BaseActivity, GoalProviding
{
    public abstract Location GoalLocation { get; protected set; }
}
