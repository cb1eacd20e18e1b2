/*
 * Turns a JobGroup into a Job that builds a structure, or ploughs, at one location. The steps are
 * an ordered list of activities. The worker goes next to the site and locates one item per
 * material requirement. For each item it fetches it, carries it back and drops it. If the new
 * structure would close the tile, it first clears the tile. Then it moves actors away, checks its
 * pockets and builds. Many activities get lambdas that read results, such as routes and located
 * goals, from earlier activities when they run, so the order in which they are added matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
  internal class BuildJobFactory : JobCreating
  {	
    /// <summary>
    /// Always true. It is passed to CanNavigateTo so the first move ends beside the site rather
    /// than on it.
    /// </summary>
    public bool IsPerformedFromAdjacent
    { get { return true; } }
		
    /// <summary>
    /// Building kinds not listed here fall back to JobIndicatorId.BuildingBlank when the job is
    /// created.
    /// </summary>
    static readonly Dictionary<ThingId, JobIndicatorId> BuildingToJobIndicator =
    new Dictionary<ThingId, JobIndicatorId>
    {
      { ThingId.Materialize,    JobIndicatorId.BuildingMaterial },
      { ThingId.Door,           JobIndicatorId.BuildingDoor },
      { ThingId.BuiltChest,     JobIndicatorId.BuildingFurniture },
      { ThingId.RubbleWall,     JobIndicatorId.BuildingWall },
      { ThingId.GrassWall,      JobIndicatorId.BuildingWall },
      { ThingId.EarthWall,      JobIndicatorId.BuildingWall },
      { ThingId.Plough,         JobIndicatorId.Plough }
    };	

    internal BuildJobFactory() {}

    public Workable MakeJob(JobGroup jobGroup,
      Location at,
      int priority,
      ActivityInteractable world)
    {
      var activities = new List<Activity>();
      var toolTemplate = Tool.Tools[(int)jobGroup.ToolId];

      var building = ThingId.Zero;

      // This sequence is lazy and is enumerated again by Zip, by the material enumerator, by Build
      // and by the fail message.
      var provisions = jobGroup.Provisions.Select(provision => provision.Material);

      // If the first provision's item id lies in this range, it names the building and only the
      // remaining provisions are materials. Otherwise building stays ThingId.Zero and every
      // provision counts as a material.
      if (jobGroup.Provisions.Count > 0 && (int)jobGroup.Provisions[0].Item >= 1000 && (int)jobGroup.Provisions[0].Item <= 1029)
      {
        building = jobGroup.Provisions[0].Item;
        provisions = jobGroup.Provisions.Skip(1).Select(provision => provision.Material);
      }
      else
        Log.Debug("ToolRefactor: Build commands need a building");

      var buildingTemplate = BuildingTemplate.Templates[building];

      // Zip pairs the template's BuiltFrom provisions with the materials in order and stops at the
      // shorter list, so three BuiltFrom entries and two materials give two requirements. The
      // result is lazy, and each of its enumerations below builds new predicates.
      var itemRequirements =
        buildingTemplate.BuiltFrom.Zip
        (
          provisions,
          (Provision provision,
           ThingId material) =>
          {
            // An item qualifies if it meets the provision, is neither owned by an actor nor
            // dropped, and is made of the material, unless the material is Anything.
            Func<Item, bool> itemRequired =
            (Item item) =>
              item.MeetsProvision(provision)          &&
              !item.Is(ItemFlags.IsOwnedByAnActor)    &&
              !item.Is(ItemFlags.Dropped)             &&
              ( material == ThingId.Anything ||
                item.IsMadeOf(material) );
            return itemRequired;
          });

      var goToBuildSite =
        new CanNavigateTo(() => at, IsPerformedFromAdjacent);

      activities.Add(goToBuildSite);
	
      var locateItems = new List<LocateItem>();
      // These enumerators are advanced in step with itemRequirements, which yields no more
      // elements than either of them holds.
      var materials = provisions.GetEnumerator();
      var builtFrom = buildingTemplate.BuiltFrom.ToList().GetEnumerator();
      foreach (var itemRequired in itemRequirements)
      {
        materials.MoveNext();
        builtFrom.MoveNext();
        var material = materials.Current;

        // An Anything material keeps the template's own provision; a specific material gets a
        // provision built from it.
        var provision = material == ThingId.Anything? 
          builtFrom.Current : 
          Provision.ForMaterial(material);

        // The filter also rejects any item already found by an earlier LocateItem, so two
        // requirements never claim the same item. The list is read when the filter runs, not when
        // the LocateItem is created.
        var locate = new LocateItem(
          (Item item) =>
            itemRequired.Invoke(item) &&
            !locateItems.Select(previousLocate => previousLocate.ItemLocated).Contains(item),
          provision,
          at);
        locateItems.Add(locate);

        activities.Add(locate);
      }

      // The second pass pairs each requirement with its LocateItem by index. Every locate step
      // therefore runs before any fetch.
      int itemIndex = 0;
      var willBlockNavigation = jobGroup.WillBlockNavigation;
      foreach (var itemRequired in itemRequirements)
      {
        LocateItem locate = locateItems[itemIndex];

        // These lambdas read the goal and the route only when the activities run, after the locate
        // and route steps have filled them in.
        var routeToItem = new FindRoute(() => locate.GoalLocation);

        var moveToGoal = new TraverseRoute(
          () => locate.GoalLocation,
          () => routeToItem.Route);

        var pickupItem = new PickupItem(item => itemRequired.Invoke(item), 0);

        var routeToBuildFrom = new FindFirstRouteToJobAdjacent(
          () => at,
          willBlockNavigation);

        var moveToBuildSite = new TraverseRoute(
          () => at,
          () => routeToBuildFrom.Route);

        var dropItem = new DropItem(item => itemRequired.Invoke(item), ItemFlags.IsOwnedByAnActor);

        activities.Add(routeToItem);
        activities.Add(moveToGoal);
        activities.Add(pickupItem);
        activities.Add(routeToBuildFrom);
        activities.Add(moveToBuildSite);
        activities.Add(dropItem);
        itemIndex++;
      }

      // With no requirements, the worker still has to walk to a tile next to the site.
      if (itemRequirements.Count() == 0)
      {
        var routeToBuildFrom = new FindFirstRouteToJobAdjacent(
          () => at,
          willBlockNavigation);

        var moveToBuildSite = new TraverseRoute(
          () => at,
          () => routeToBuildFrom.Route);

        activities.Add(routeToBuildFrom);
        activities.Add(moveToBuildSite);
      }

      var build = new Build(jobGroup.ToolId,
        building,
        at,
        provisions.ToList(),
        buildingTemplate);
	
      var checkPockets = new CheckPockets(item => item.CanBuild, build);

      var moveItemsAwayIfNeeded = new AskActorsToMoveAway(
        at,
        1);

      // The site's terrain flags are compared with the new building's flags; an existing
      // building's flags take the place of the terrain's.
      TerrainFlags targetFlags = 
        world.TerrainFlagsAt(at);
      TerrainFlags sourceFlags = 
        (TerrainFlags)(long)BuildingTemplate.Templates[building].Template.TerrainFlags;
      var targetBuilding = 
        world.BuildingAt(at);
      if (targetBuilding != null)
        targetFlags = targetBuilding.TerrainFlags;
      // When the new building would close the tile, the worker checks the tile for items, walks
      // onto it, moves owned or dropped items off it, and returns to a neighbouring tile.
      if (targetFlags.IsClosing(sourceFlags))
      {
        var routeToBuildSite = new FindRoute(() => at);

        var moveToBuildSite = new TraverseRoute(
          () => at,
          () => routeToBuildSite.Route);

        var moveBlockingItemsAway = new MoveItemsAway(at, 
          ItemFlags.IsOwnedByAnActor | ItemFlags.Dropped);

        var routeToBuildFromToComplete = new FindFirstRouteToJobAdjacent(
          () => at,
          willBlockNavigation);

        var moveToBuildFromSiteToComplete = new TraverseRoute(
          () => at,
          () => routeToBuildFromToComplete.Route);

        var checkPermanentBlockage = new CheckAnyItemsAt(
          at,
          moveItemsAwayIfNeeded);

        activities.Add(checkPermanentBlockage);
        activities.Add(routeToBuildSite);
        activities.Add(moveToBuildSite);
        activities.Add(moveBlockingItemsAway);
        activities.Add(routeToBuildFromToComplete);
        activities.Add(moveToBuildFromSiteToComplete);
      }
      activities.Add(moveItemsAwayIfNeeded);

      activities.Add(checkPockets);

      activities.Add(build);
 
      // These flags are passed to the Job; ploughing passes Plougheable instead.
      ItemFlags skipFlags = ItemFlags.IsUnderAnActorControl;
      var what = "Build";
      // The tool the worker must carry: a ploughing tool (a spade) for ploughing, else a building
      // tool; ploughing also takes its own job name.
      if (building == ThingId.Plough)
      {
        skipFlags = ItemFlags.Plougheable;
        what = "Plough";
      }

      string failMessage = "Failed to " + what.ToLower() + " " +
        Words.IndefiniteArticleFor(building).ToLower() + " " + Words.NameOf(building).ToLower();

      var firstProvision = provisions.FirstOrDefault();

      if (firstProvision != ThingId.Anything && (int)firstProvision != 0)
        failMessage += " out of " + Words.NameOf(firstProvision).ToLower();

      string fullName = what + " " + Words.NameOf(building).ToLower();
      JobIndicatorId indicatorId = JobIndicatorId.BuildingBlank;
      if (BuildingToJobIndicator.ContainsKey(building))
        indicatorId = BuildingToJobIndicator[building];
      // Non-plough jobs need the Construction responsibility and ploughing needs Agriculture.
      // Either way the agent's speed must be at least FixedPoint.One.
      return new Job(
        jobGroup.TribeId, 
        fullName,
        failMessage, 
        priority, 
        activities, 
        3,
        indicatorId,
        (Agent agent, Location _) =>
          (building != ThingId.Plough && agent.HasResponsibility(ResponsibilityFlags.Construction) ||
           building == ThingId.Plough && agent.HasResponsibility(ResponsibilityFlags.Agriculture)) &&
          agent.Speed >= MathExtensions.FixedPoint.One,
        at,
        skipFlags);
    }
  }
}
