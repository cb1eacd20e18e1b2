/*
 * A CompositeActivity whose pending activities can be swapped for a branch when one of them fails.
 * Root has no failure triggers, Stem has triggers and children, and Leaf has triggers but no
 * children. On a failure, the first child whose triggers contain the failing activity is chosen:
 * activities from progress onward are dropped, the child's activities are appended and the child's
 * children replace the current ones, so each handled failure moves one level down the tree. A
 * failure that matches no child goes to the base handling.
 */
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Activities
{
  internal class ActivityTree : CompositeActivity
  {
    private readonly List<ActivityTree> children;
    private readonly ICollection<Activity> triggeredByFailing;

    internal static ActivityTree Root(List<Activity> activities, ActivityTree child)
    {
      return Root(activities, new List<ActivityTree>() {child});
    }

    internal static ActivityTree Root(List<Activity> activities, List<ActivityTree> children)
    {
      return new ActivityTree(activities, new List<Activity>(), children);
    }

    internal static ActivityTree Stem(Activity activity, ICollection<Activity> triggeredByFailing, ActivityTree child)
    {
      return Stem(new List<Activity>() {activity}, triggeredByFailing, child);
    }

    internal static ActivityTree Stem(List<Activity> activities, ICollection<Activity> triggeredByFailing, ActivityTree child)
    {
      return Stem(activities, triggeredByFailing, new List<ActivityTree>() {child});
    }

    internal static ActivityTree Stem(List<Activity> activities, ICollection<Activity> triggeredByFailing, List<ActivityTree> children)
    {
      return new ActivityTree(activities, triggeredByFailing, children);
    }

    internal static ActivityTree Leaf(List<Activity> activities, Activity triggeredByFailing)
    {
      return Leaf(activities, new List<Activity>() {triggeredByFailing});
    }

    internal static ActivityTree Leaf(List<Activity> activities, ICollection<Activity> triggeredByFailing)
    {
      return new ActivityTree(activities, triggeredByFailing, new List<ActivityTree>());
    }

    private ActivityTree(List<Activity> activities, ICollection<Activity> triggeredByFailing, List<ActivityTree> children)
      : base(activities)
    {
      this.children = children;
      this.triggeredByFailing = triggeredByFailing;
    }

    protected override void ActivityFailed(Activity failingActivity)
    {
      ActivityTree notRootChild = null;
      foreach (ActivityTree child in children)
      {
        // The first matching child in list order wins.
        if (child.triggeredByFailing.Contains(failingActivity))
        {
          notRootChild = child;
          break;
        }
      }

      if (notRootChild == null)
      {
        base.ActivityFailed(failingActivity);
        return;
      }

      // Example: with progress 1, the list [a,b,c] is cut to [a], and the child's [x,y] then gives
      // [a,x,y].
      while (activities.Count > progress)
      {
        activities.RemoveAt(activities.Count - 1);
      }

      activities.AddRange(notRootChild.activities);
      children.Clear();
      children.AddRange(notRootChild.children);
    }
  }
}
