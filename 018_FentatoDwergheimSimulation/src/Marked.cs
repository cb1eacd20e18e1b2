using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Jobs;

namespace Fentato.Dwergheim.Simulation
{
  /// <summary>
  /// Tracks each tribe's active mark and its named saved marks, finds markable areas around a start
  /// point, and fires completion callbacks when a tribe reaches or finishes its active mark. A
  /// tribe has at most one active mark, so marking again replaces it.
  /// </summary>
  internal class Marked
  {
    /// <summary>
    /// Order in which z levels are tried: the start level first, then alternately one below and one
    /// above, out to three levels away.
    /// </summary>
    private static readonly int[] zChecks = { 0, -1, 1, -2, 2, -3, 3 };

    private readonly AgentInteractable agentWorld;
    private readonly UserInteractable userWorld;
    private Location entryPoint;
    /// <summary>
    /// Keyed by tribe id, so a tribe has at most one pending callback of each kind; registering
    /// again overwrites the previous callback.
    /// </summary>
    private readonly Dictionary<string, Action> jobCommandMarkCompletions = new Dictionary<string, Action>();
    private readonly Dictionary<string, Action> moveToMarkCompletions = new Dictionary<string, Action>();

    private readonly Dictionary<string, TribeMarks> tribeMarks =
      new Dictionary<string, TribeMarks>();
    /// <summary>
    /// Saved marks by tribe id, then by mark name. These are kept for reuse and never become active
    /// by themselves.
    /// </summary>
    private readonly Dictionary<string, Dictionary<string, TribeMarks>> savedTribeMarks =
      new Dictionary<string, Dictionary<string, TribeMarks>>();

    /// <summary>
    /// Scratch set refilled by every search. The active mark built from a search holds its own
    /// copy of this set.
    /// </summary>
    private readonly HashSet<Location> markLocations = new HashSet<Location>();

    internal Marked(AgentInteractable agentWorld, UserInteractable userWorld)
    {
      this.agentWorld = agentWorld;
      this.userWorld = userWorld;
    }

    /// <summary>
    /// Rebuilds state from a save. A null state gives an empty instance. Duplicate tribe ids or
    /// names keep the last entry read.
    /// </summary>
    internal Marked(
      AgentInteractable agentWorld, UserInteractable userWorld, MarkedState? state) :
      this(agentWorld, userWorld)
    {
      if (state is not null)
      {
        foreach (var stateTribeMarks in state.TribeMarks)
        {
          var tribeMarks = new TribeMarks(stateTribeMarks);
          this.tribeMarks[tribeMarks.TribeId] = tribeMarks;
        }
        foreach (var savedTribeMark in state.SavedTribeMarks)
        {
          var tribeId = savedTribeMark.TribeId;
          var name = savedTribeMark.Name;
          
          if (!this.savedTribeMarks.TryGetValue(tribeId, out var tribeMarksByNames))
          {
            tribeMarksByNames = new Dictionary<string, TribeMarks>();
            this.savedTribeMarks.Add(tribeId, tribeMarksByNames);
          }

          tribeMarksByNames[name] = new TribeMarks(savedTribeMark);
        }
      }
    }

    /// <summary>
    /// Flattens the active marks and all saved marks into one list each. Each saved entry is read
    /// back by its own TribeId and Name, so the nesting is not stored.
    /// </summary>
    internal MarkedState State()
    {
      var state = new MarkedState();

      foreach (var (_, tribeMarks) in this.tribeMarks)
      {
        state.TribeMarks.Add(tribeMarks.State());
      }

      foreach (var (_, savedTribeMarksByTribe) in this.savedTribeMarks)
      {
        foreach (var (_, tribeMarks) in savedTribeMarksByTribe)
        {
          state.SavedTribeMarks.Add(tribeMarks.State());
        }
      }
      return state;
    }

    /*
     * allAgents - A collection of all agents in the game
     */
    internal void Update(IReadOnlyCollection<Agent> allAgents)
    {
      // Check for arrival to move to marks
      if (this.moveToMarkCompletions.Count > 0)
      {
        var completed = new List<string>();

        foreach (var (tribeId, action) in this.moveToMarkCompletions)
        {
          // Get the marked locations of the mark we're waiting on completion
          if (this.tribeMarks.TryGetValue(tribeId, out var marks))
          {
            // Deferred query: it is only evaluated inside the loop below, against the current
            // agent locations.
            var tribeMarkedLocations = allAgents.Where(a => a.TribeId == tribeId)
              .Select(a => a.Location);
            var allInMarks = true;

            foreach (var markedLocation in tribeMarkedLocations)
            {
              if (!marks.Locations.Contains(markedLocation))
              {
                allInMarks = false;
                break;
              }
            }

            // If we're done, remove our tasks.
            // Don't remove as we are iterating the collection.
            if (allInMarks)
            {
              action();
              completed.Add(tribeId);
            }
          }
        }

        // Actually remove the completed marks.
        foreach (var tribeId in completed)
        {
          // Removal happens after iteration because a dictionary cannot be changed while it is
          // being enumerated.
          this.moveToMarkCompletions.Remove(tribeId);
          this.tribeMarks.Remove(tribeId);
        }
      }
    }

    /// <summary>
    /// Searches outward from start, one z level at a time in zChecks order, and makes the first
    /// spot found the tribe's active mark. If nothing is found anywhere, the previous active mark
    /// stays as it was.
    /// </summary>
    internal void MarkArea(
      string tribeId, Location start, ToolBuilding tool, TerrainFlags terrainFlags,
      int width, int height, string? name)
    {
      int startSegmentId =
        this.agentWorld.RegionContaining(start).Segment.Id;
      bool reusePreviousMark = false;

      // If this is a TribeLeader-named mark that we already have marked in the world.
      if (
        name != null && this.savedTribeMarks.TryGetValue(tribeId, out var marksByName) &&
        marksByName.TryGetValue(name, out var tribeMark))
      {
        start = tribeMark.EntryPoint;
        reusePreviousMark = true;
        // -1 switches off the same-segment check in FindMarkLocations, so any accessible neighbour
        // is accepted.
        startSegmentId = -1;    // When we're reusing a previous mark, we don't care on least footstep dissimilarities.
      }

      this.markLocations.Clear();

      foreach (var zDelta in zChecks)
      {
        // The callback's x and y span the whole world size around its centre, so subtracting half
        // the size turns them into offsets from start. For example, in a 100-wide world x = 50
        // gives start.X.
        if (Mathematics.Spiral.LoopClockwiseFromCentre(
          this.agentWorld.Size.Width, this.agentWorld.Size.Height, (x, y) =>
            {
              this.entryPoint = new Location(
                start.X + x - this.agentWorld.Size.Width / 2,
                start.Y + y - this.agentWorld.Size.Height / 2,
                start.Z + zDelta);

              if (this.FindMarkLocations(tribeId, startSegmentId, width, height, tool, terrainFlags))
              {
                return true;
              }

              return false;
            }))
        {
          // Save the mark to TribeLeaders and User input so we can restore the mark in the UI if
          // needed. Mostly useful for mining as that's the most complicated. We only save if not
          // restoring. As that doesn't do anything need to be saved.
          if (string.IsNullOrEmpty(name) | reusePreviousMark)
          {
            // Use an auto-generated name if we don't have a good one yet.
            name = Guid.NewGuid().ToString();
          }
          else
          {
            // Disconnect the locations, since they may be edited later.
            // Perhaps a good thing to do when saving is to select a central spot to use as the new
            // entry point.
            var sharedLocations = new HashSet<Location>(this.markLocations);
            
            var cachedMark = new TribeMarks(
              tribeId, tool, name, this.entryPoint, sharedLocations);
            if (!this.savedTribeMarks.TryGetValue(tribeId, out var markByName))
            {
              markByName = new Dictionary<string, TribeMarks>();
              this.savedTribeMarks.Add(tribeId, markByName);
            }

            markByName[name] = cachedMark;
          }

          // Save the mark for assigning tasks to people
          var taskMark = new TribeMarks(
            tribeId, tool, name, this.entryPoint, new HashSet<Location>(this.markLocations));
          this.tribeMarks[tribeId] = taskMark;

          break;
        }
      }
    }

    /// <summary>
    /// Tests this.entryPoint as a candidate. Only CutDown and building an Entryway can succeed. The
    /// first neighbour in the start segment decides the result, so later neighbours are never
    /// tried.
    /// </summary>
    private bool FindMarkLocations(
      string tribeId, int leaderSegmentId, int width, int height, ToolBuilding tool,
      TerrainFlags terrainFlags)
    {
      // Invalid entry point.
      if (!this.entryPoint.IsWithin(this.agentWorld.Size) ||
        (this.agentWorld.TerrainFlagsAt(this.entryPoint) & terrainFlags) != terrainFlags)
      {
        return false;
      }

      // If we cannot access this entry point at all, then it won't work either.
      if (!this.agentWorld.AreAnyNeighboursAccessible(this.entryPoint))
      {
        return false;
      }

      var neighbours = this.agentWorld.FindAccessibleLocationsAdjacentTo(this.entryPoint);
      foreach (var neighbour in neighbours)
      {
        // Found a reasonable entry point.
        if (leaderSegmentId == -1 ||
          this.agentWorld.RegionContaining(neighbour).Segment.Id == leaderSegmentId)
        {
          switch (tool.Tool)
          {
            case UserToolId.CutDown:
              // Don't find a mark if this is a dead-end.
              if (this.agentWorld.FindAccessibleLocationsAdjacentTo(neighbour).Count < 2)
              {
                return false;
              }
              return this.FindMiningMarkLocations(width, height, terrainFlags);
            case UserToolId.Build:
              // Succeeds only when the tribe already has an active mark, whose entry point is
              // reused. HasMarkableArea passes an empty tribe id, so this case can succeed there
              // only if a mark is stored under that id.
              if (tool.Building == ThingId.Entryway && this.tribeMarks.TryGetValue(tribeId, out var previousMark))
              {
                // Build and mine use the entrance.
                this.entryPoint = previousMark.EntryPoint;
                this.markLocations.Add(this.entryPoint);
                return true;
              }

              return false;
          }
          return false;
        }
      }

      // Haven't found a spot. Keep looking
      return false;
    }

    /// <summary>
    /// Runs the same search as MarkArea but only reports whether one exists. It still overwrites
    /// entryPoint and markLocations.
    /// </summary>
    internal bool HasMarkableArea(
      Location start, UserToolId toolId, TerrainFlags terrainFlags,
      int width, int height)
    {
      var startSegmentId = this.agentWorld.RegionContaining(start).Segment.Id;
      var tool = new ToolBuilding(toolId);

      this.markLocations.Clear();
      foreach (var zDelta in zChecks)
      {
        if (Mathematics.Spiral.LoopClockwiseFromCentre(
          this.agentWorld.Size.Width, this.agentWorld.Size.Height, (x, y) =>
          {
            this.entryPoint = new Location(
              start.X + x - this.agentWorld.Size.Width / 2,
              start.Y + y - this.agentWorld.Size.Height / 2, 
              start.Z + zDelta);
            
            if (this.FindMarkLocations("", startSegmentId, width, height, tool, terrainFlags))
            {
              return true;
            }

            return false;
          }))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns a copy, so callers can modify the list without affecting the mark. An unknown tribe
    /// gives an empty list.
    /// </summary>
    internal List<Location> MarkedLocations(string tribeId)
    {
      var locations = new List<Location>();
      if (this.tribeMarks.TryGetValue(tribeId, out var tribeMark))
      {
        locations.AddRange(tribeMark.Locations);
      }
      return locations;
    }

    /// <summary>
    /// Registers onCompleted for the tribe's active mark. Nothing is registered if the tribe has no
    /// active mark.
    /// </summary>
    internal void AddMarkCompletedListener(
      string tribeId, Action onCompleted)
    {
      if (this.tribeMarks.TryGetValue(tribeId, out var tribeMark))
      {
        // For moving to locations, we keep a count per person in the update loop
        if (tribeMark.Tool.Tool.IsMoveTool())
        {
          this.moveToMarkCompletions[tribeId] = onCompleted;
        }
        else
        {
          if (tribeMark.JobCommandId != JobCommandId.Invalid)
          {
            this.jobCommandMarkCompletions[tribeId] = onCompleted;
            // Job-command marks complete through OnJobCommand.
            return;
          }

          // Not all tools setup a job, and we should only verify job completion for tools with jobs
          bool completed = false;
          // Entryway marks may already be fully built when the listener is added, so they are
          // checked immediately. Other tools are left to the job listener.
          if (tribeMark.Tool == new ToolBuilding(UserToolId.Build, ThingId.Entryway))
          {
            var allEntryways = true;
            foreach (var location in tribeMark.Locations)
            {
              if (this.agentWorld.BuildingAt(location)?.Id != ThingId.Entryway)
              {
                allEntryways = false;
                break;
              }
            }

            completed = allEntryways;
          }

          if (completed)
          {
            // If we've already completed this, just report as such.
            onCompleted();
            this.tribeMarks.Remove(tribeId);
          }
          else
          {
            // Use a std job-completed listener to see when we have one job left
            this.userWorld.AddJobSucceededListener(
              tribeId, tribeMark.Tool, location =>
              {
                // Each succeeded job shrinks the active mark's own location set. Returning true
                // once it is empty ends the listener.
                tribeMark.Locations.Remove(location);
                if (tribeMark.Locations.Count == 0)
                {
                  onCompleted();
                }
                // When all marks are processed, remove this endable one-time listener.
                return tribeMark.Locations.Count == 0;
              });
          }
        }
      }
    }

    internal bool IsSavedMark(string tribeId, string name)
    {
      return this.savedTribeMarks.TryGetValue(tribeId, out var valuesByName) &&
        valuesByName.ContainsKey(name);
    }

    internal List<Location> SavedMarkLocations(string tribeId, string name)
    {
      var locations = new List<Location>();
      if (this.savedTribeMarks.TryGetValue(tribeId, out var marksByName) &&
        marksByName.TryGetValue(name, out var tribeMark))
      {
        locations.AddRange(tribeMark.Locations);
      }

      return locations;
    }

    /// <summary>
    /// Makes an active copy of a saved mark without its entry point and with a new guid name. Its
    /// set is separate, so job progress does not change the saved mark.
    /// </summary>
    internal void MarkNamedArea(string tribeId, ToolBuilding tool, string markName)
    {
      if (this.savedTribeMarks.TryGetValue(tribeId, out var marksByName) &&
        marksByName.TryGetValue(markName, out var tribeMark))
      {
        var locations = new HashSet<Location>();
        foreach (var location in tribeMark.Locations)
        {
          if (location != tribeMark.EntryPoint)
          {
            locations.Add(location);
          }
        }

        // Delay attaching any command is important here.
        var newMark = new TribeMarks(tribeId, tool, Guid.NewGuid().ToString(), tribeMark.EntryPoint, locations);

        this.tribeMarks[tribeId] = newMark;
      }
    }

    internal void MarkNamedForJobCommand(
      string tribeId, JobCommandId commandId, string markName, List<Provision> commandProvisions)
    {
      if (this.savedTribeMarks.TryGetValue(tribeId, out var marksByName) &&
        marksByName.TryGetValue(markName, out var tribeMark))
      {
        var name = Guid.NewGuid().ToString();
        // A job-command mark covers only the entry point; OnJobCommand compares the command's
        // location against it.
        var locations = new HashSet<Location>(){tribeMark.EntryPoint};
        var newMark = new TribeMarks(
          tribeId, tribeMark.Tool, name, tribeMark.EntryPoint, locations, commandId,
          commandProvisions);

        this.tribeMarks[tribeId] = newMark;
      }
    }

    /// <summary>
    /// Completes the tribe's mark only when the command id, the provisions (same order), the entry
    /// point and a registered callback all match.
    /// </summary>
    internal void OnJobCommand(
      JobGroup jobGroup, JobCommandId commandId, Location location)
    {
      if (this.tribeMarks.TryGetValue(jobGroup.TribeId, out var tribeMark) &&
        tribeMark.JobCommandId == commandId &&
        tribeMark.CommandProvisions.SequenceEqual(jobGroup.Provisions) &&
        tribeMark.EntryPoint == location &&
        this.jobCommandMarkCompletions.TryGetValue(jobGroup.TribeId, out var action))
      {
        action();
        this.tribeMarks.Remove(jobGroup.TribeId);
        this.jobCommandMarkCompletions.Remove(jobGroup.TribeId);
      }
    }

    internal ViewModelPart? CreateViewModelAt(string localTribeId, Location location)
    {
      if (this.tribeMarks.TryGetValue(localTribeId, out var tribeMark))
      {
        if (tribeMark.Locations.Contains(location))
        {
          return new ViewModelPart(
            Tile.Blank, ColorPalette.MarkerYellow, ViewModelFlags.None);
        }
      }
      return null;
    }

    /// <summary>
    /// Outside the world counts as a wall here, but not in IsSolid below.
    /// </summary>
    private bool IsSolidOrExternal(Location location)
    {
      return !location.IsWithin(this.agentWorld.Size) ||
        (this.agentWorld.TerrainFlagsAt(location) & TerrainFlags.Solid) == TerrainFlags.Solid;
    }

    private bool IsSolid(Location location)
    {
      return location.IsWithin(this.agentWorld.Size) &&
        (this.agentWorld.TerrainFlagsAt(location) & TerrainFlags.Solid) == TerrainFlags.Solid;
    }

    private bool FindMiningMarkLocations(int width, int height, TerrainFlags terrainFlags)
    {
      // Only an exact Solid flag set takes the block search. Any other set marks just the entry
      // point, so it succeeds only when width * height is 1.
      if (terrainFlags == TerrainFlags.Solid)
      {
        return this.FindSolidMiningMarkLocations(width, height);
      }

      // Non solid mining only has the one location to mine.
      this.markLocations.Clear();
      this.markLocations.Add(this.entryPoint);
      return this.markLocations.Count == width * height;
    }

    /// <summary>
    /// Needs an entry point walled on two opposite sides with solid ground on a third. It then
    /// slides a width-by-height candidate block along that wall until CheckSolidBlock accepts it.
    /// The entry point is added to the mark along with the solid cells of the block.
    /// </summary>
    private bool FindSolidMiningMarkLocations(int width, int height)
    {
      // Three steps: 
      //   - Find the corner closest to the player, or the side best accessed from facing a wall.
      //   - Find a spot on that corner or wall to align with.
      //   - Span the block.
      // Loosely checks for clockwise going locations. Could be smarter but this is decent.
      if (this.IsSolidOrExternal(this.entryPoint.North()) &&
        this.IsSolidOrExternal(this.entryPoint.South()))
      {
        if (this.IsSolid(this.entryPoint.East()))
        {
          var topLeftBlock = this.entryPoint.East();
          
          for(var z = 0; z < height; z++)
          {
            switch (this.CheckSolidBlock(topLeftBlock, width, height))
            {
              case InvalidDirection.None:
                this.markLocations.Add(this.entryPoint);
              
                for (var row = 0; row < height; row++)
                {
                  for (var column = 0; column < width; column++)
                  {
                    // Entry Point is the top-left mining location.
                    var location = this.entryPoint + Directions.East +
                      new Location(column, z - row, 0);
                    if (this.IsSolid(location))
                    {
                      this.markLocations.Add(location);
                    }
                  }
                }

                return true;
              case InvalidDirection.East:
                // Game area fully checked. Proved no valid spots.
                return false;
              default:
                break;
            }
            
            topLeftBlock += Directions.South;
          }
          
          // No valid spot found.
          return false;
        }
        
        if (this.IsSolid(this.entryPoint.West()))
        {
          // The block starts width cells west, so its west edge lines up with the entry point's
          // west side.
          var topRightBlock = this.entryPoint + Directions.West * width;
          
          for(var z = 0; z < height; z++)
          {
            switch (this.CheckSolidBlock(topRightBlock, width, height))
            {
              case InvalidDirection.None:
                this.markLocations.Add(this.entryPoint);
              
                for (var row = 0; row < height; row++)
                {
                  for (var column = 0; column < width; column++)
                  {
                    // Entry Point is the top-left mining location.
                    var location = this.entryPoint + Directions.West * width +
                      new Location(column, z - row, 0);
                    if (this.IsSolid(location))
                    {
                      this.markLocations.Add(location);
                    }
                  }
                }

                return true;
              
              case InvalidDirection.East:
                // Game area fully checked. Proved no valid spots.
                return false;
              
              default:
                break;
            }
            
            topRightBlock += Directions.South;
          }
          
          // No valid spot found.
          return false;
        }
      }
      else if (this.IsSolidOrExternal(this.entryPoint.West()) &&
        this.IsSolidOrExternal(this.entryPoint.East()))
      {
        if (this.IsSolid(this.entryPoint.North()))
        {
          var topLeftBlock = this.entryPoint.North();
          
          for(var z = 0; z < width; z++)
          {
            switch (this.CheckSolidBlock(topLeftBlock, width, height))
            {
              case InvalidDirection.None:
                this.markLocations.Add(this.entryPoint);
              
                for (var row = 0; row < height; row++)
                {
                  for (var column = 0; column < width; column++)
                  {
                    // Entry Point is the top-left mining location.
                    var location = this.entryPoint.North() +
                      new Location(column-z, -row, 0);
                    if (this.IsSolid(location))
                    {
                      this.markLocations.Add(location);
                    }
                  }
                }

                return true;
              
              case InvalidDirection.North:
                // Game area fully checked. Proved no valid spots.
                return false;
              
              default:
                break;
            }
            
            topLeftBlock += Directions.West;
          }
          
          // No valid spot found.
          return false;
        } 
        
        if (this.IsSolid(this.entryPoint.South()))
        { 
          var botLeftBlock = this.entryPoint + Directions.South * height;
          
          for(var z = 0; z < width; z++)
          {
            switch (this.CheckSolidBlock(botLeftBlock, width, height))
            {
              case InvalidDirection.None:
                this.markLocations.Add(this.entryPoint);
              
                for (var row = 0; row < height; row++)
                {
                  for (var column = 0; column < width; column++)
                  {
                    // Entry Point is the top-left mining location.
                    var location = this.entryPoint + Directions.South * height +
                      new Location(column-z, -row, 0);
                    if (this.IsSolid(location))
                    {
                      this.markLocations.Add(location);
                    }
                  }
                }

                return true;
              
              case InvalidDirection.North:
                // Game area fully checked. Proved no valid spots.
                return false;
              
              default:
                break;
            }
            
            botLeftBlock += Directions.West;
          }
          
          // No valid spot found.
          return false;
        }
      }
      else
      {
        // This isn't on a wall, can't find a good spot here
        return false;
      }

      return false;
    }

    /// <summary>
    /// Walks the perimeter from pt clockwise (east, north, west, south). It returns the side where
    /// an edge cell is not solid or is not walled on its outer side, or None when the block is
    /// valid. An open interior cell maps to East or North depending on the origin, and the callers
    /// treat that as the end of their search.
    /// </summary>
    private InvalidDirection CheckSolidBlock(Location pt, int width, int height)
    {
      var origin = pt;
      
      // Scan along the E/W direction
      var offSetW = 0;
      for(;offSetW < width && this.IsSolid(pt) && this.IsSolidOrExternal(pt.South()); 
        pt = pt.East(), offSetW++) {}

      if (offSetW < width || !this.IsSolidOrExternal(pt))
      {
        return InvalidDirection.East;
      }

      // Scan along the N/S Direction
      var offSetH = 0;
      pt = pt.West();
      for (; offSetH < height && this.IsSolid(pt) && this.IsSolidOrExternal(pt.East());
        pt = pt.North(), offSetH++)
      {
      }

      if (offSetH < height || !this.IsSolidOrExternal(pt))
      {
        return InvalidDirection.North;
      }

      // Scan along the E/W direction
      pt = pt.South();
      for (; offSetW > 0 && this.IsSolid(pt) && this.IsSolidOrExternal(pt.North());
        pt = pt.West(), offSetW--)
      {
      }

      if (offSetW > 0 || !this.IsSolidOrExternal(pt))
      {
        return InvalidDirection.West;
      }

      // Scan along the N/S Direction
      pt = pt.East();
      for (; offSetH > 0 && this.IsSolid(pt) && this.IsSolidOrExternal(pt.West());
        pt = pt.South(), offSetH--)
      {
      }

      // The last leg returns to the origin, so no wall check is needed on its end cell.
      if (offSetH > 0)
      {
        return InvalidDirection.South;
      }
      
      // Ensure we don't have any internal solid blocks
      for (var r = 1; r < height-1; r++)
      {
        for (var c = 1; c < width-1; c++)
        {
          var internalPt = origin + new Location(c, -r, 0);
          if (!this.IsSolid(internalPt))
          {
            // We're clockwise bound in this scan, have to swap directions based on the initial
            // point search.
            if (origin ==
              this.entryPoint + 
              Directions.South * height ||
              origin ==
              this.entryPoint.North())
            {
              return InvalidDirection.East;
            }

            return InvalidDirection.North;
          }
        }
      }

      return InvalidDirection.None;
    }
    
    internal class TribeMarks
    {
      internal readonly string TribeId;
      internal readonly ToolBuilding Tool;
      internal readonly string Name;
      internal readonly HashSet<Location> Locations;
      internal readonly Location EntryPoint;
      internal readonly JobCommandId JobCommandId;
      internal readonly List<Provision> CommandProvisions;

      /// <summary>
      /// Holds the given locations set itself, not a copy.
      /// </summary>
      internal TribeMarks(
        string tribeId, ToolBuilding tool, string name, Location entryPoint,
        HashSet<Location> locations) :
        this(tribeId, tool, name, entryPoint, locations, JobCommandId.Invalid, new List<Provision>())
      {
      }

      internal TribeMarks(
        string tribeId, ToolBuilding tool, string name, Location entryPoint,
        HashSet<Location> locations, JobCommandId jobCommandId, List<Provision> commandProvisions)
      {
        this.TribeId = tribeId;
        this.Tool = tool;
        this.Name = name;
        this.Locations = locations;
        this.EntryPoint = entryPoint;
        this.JobCommandId = jobCommandId;
        this.CommandProvisions = commandProvisions;
      }

      /// <summary>
      /// Older saves without Tool fall back to the legacy tool id. Legacy command details are taken
      /// to be plain items and appended after the saved provisions.
      /// </summary>
      internal TribeMarks(TribeMarksState state) :
        this(
          state.TribeId, 
          state.Tool is null ? state.LegacyToolId.LegacyIdToToolBuilding() : state.Tool,
          state.Name, new Location(state.EntryPoint),
          new HashSet<Location>(state.Locations.Select(l => new Location(l))), state.JobCommandId,
          state.CommandProvisions)
        {
          if (state.LegacyCommandDetails.Count > 0)
          {
            // Assume the old provisions were just items.
            foreach (var provision in state.LegacyCommandDetails)
            {
              this.CommandProvisions.Add(Provision.ForItem(provision));
            }
          }
        }

      internal TribeMarksState State()
      {
        var state = new TribeMarksState
        {
          TribeId = this.TribeId,
          Tool = this.Tool,
          Name = this.Name, 
          EntryPoint = new ProtoLocation(this.EntryPoint), 
          JobCommandId = this.JobCommandId
        };

        // Cannot serialize a HashSet to Proto easily.
        state.Locations.AddRange(this.Locations.Select(location => new ProtoLocation(location)));
        state.CommandProvisions.AddRange(this.CommandProvisions);

        return state;
      }
    }

    private enum InvalidDirection
    {
      None = 0,
      North,
      South,
      East,
      West
    }
  }
}
