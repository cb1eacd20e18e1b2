/*
 * Turns keyboard, mouse-button, wheel and cursor input into tool calls, camera moves and
 * UI-handler calls for the game client. Key codes combine modifier bits with the key code in one
 * ushort. They map to a KeyboardCommand and then to a lambda, so each command's lambda fires on
 * first press and, for most commands, again on a repeat timer while the key is held. Each frame,
 * Update runs key repeat, forwards cursor moves to the selected tool, drives edge scrolling and
 * then steers the camera toward a followed agent, a focused agent or followed animals, in that
 * priority. Any manual camera movement clears the follow state, and every zoom change must be
 * followed by UpdateScrollAcceleration because scroll acceleration depends on the tile size.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.UI;
using Size = Fentato.Dwergheim.Models.Size;

namespace Fentato.Dwergheim.Client
{
    // This is where most of the magic happens, converting keyboard and mouse actions into something meaningful in the game.
    // Some of them are passed straight through to a Tool, like left clicks are; others such as camera movement are actioned directly.
    [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Client-only code")]
    internal class Input
    {
        /// <summary>
        /// The first repeat fires once a held key's timer exceeds KeyRepeatInitialDelay +
        /// KeyRepeatDelay (about 0.243 s), and later repeats follow every KeyRepeatDelay seconds.
        /// </summary>
        private const float KeyRepeatInitialDelay = 0.16f;
        private const float KeyRepeatDelay = 0.083335f;
        /// <summary>
        /// A cursor counts as on an edge when X or Y is at most 5, or at least the screen size
        /// minus 6; for a width of 1920 that is X &lt;= 5 or X &gt;= 1914.
        /// </summary>
        internal const int CursorScrollMarginSize = 5;
        /// <summary>
        /// Scroll acceleration runs from MinScrollAcceleration at the largest tile size up to 4000
        /// when the tile size approaches zero, and velocity is capped at MaxScrollVelocity.
        /// </summary>
        private const float MinScrollAcceleration = 1500f;
        private const float ScrollAccelerationFactor = 2500f;
        internal const float MaxScrollVelocity = 3500f;

        // Mapping from virtual key codes to game actions (as a lambda)
        private Dictionary<ushort, System.Action> keyBindings;
        
        // Mapping from virtual key codes to enum of what this represents (as a KeyboardCommand)
        private Dictionary<ushort, KeyboardCommand> keyMappings;

        // Key repeat
        private float keysRepeatTimer;

        //scrolling edges when cursor in near one of the edges of the screen
        private float scrollVelocity;
        /// <summary>
        /// Set by UpdateScrollAcceleration and shared by edge scrolling and keyboard panning.
        /// </summary>
        private float scrollAcceleration;
        /// <summary>
        /// Fractional carry of edge-scroll distance. It is reset to 1 so the first frame on an edge
        /// always moves at least one unit.
        /// </summary>
        private float scrollMovement;

        /// <summary>
        /// Per-direction velocity and fractional carry for keyboard panning, so each held arrow key
        /// accelerates on its own and is reset when that key is released.
        /// </summary>
        private class HorizontalKeyboardMovement
        {
            internal readonly Location Direction;
            internal float Velocity;
            internal float Movement;
            internal HorizontalKeyboardMovement(Location direction)
            {
                Direction = direction;
                Velocity = 0f;
                // Starting at 1 means the first step after a press truncates to at least one unit
                // of movement.
                Movement = 1f;
            }
        }

        /// <summary>
        /// MoveCameraHorizontallyWithKey and KeyReleased index this table directly, so only these
        /// four commands may be passed to them.
        /// </summary>
        private readonly Dictionary<KeyboardCommand, HorizontalKeyboardMovement> horizontalKeyboardMovements = new()
        {
            { KeyboardCommand.MoveNorth, new HorizontalKeyboardMovement(Directions.North) },
            { KeyboardCommand.MoveSouth, new HorizontalKeyboardMovement(Directions.South) },
            { KeyboardCommand.MoveWest, new HorizontalKeyboardMovement(Directions.West) },
            { KeyboardCommand.MoveEast, new HorizontalKeyboardMovement(Directions.East) },
        };

        /// <summary>
        /// Held keys. KeyPressed ignores a key already in this set, so OS auto-repeat events do
        /// nothing, and repetition is driven by UpdateKeyRepeat instead.
        /// </summary>
        private readonly HashSet<Keys> pressedKeys = new HashSet<Keys>();

        private readonly UIEventHandling uiHandler;
        private readonly Renderer renderer;
        private readonly Tools tools;
        /// <summary>
        /// Invoked on each use, so every query reads whatever simulation the delegate returns at
        /// that moment.
        /// </summary>
        private readonly System.Func<SimReadable> simulation;
        /// <summary>
        /// ThingId.Zero means no agent. focusAgent is glided to once and then cleared, while
        /// followingAgent is tracked continuously until stopped.
        /// </summary>
        private ThingId focusAgent = ThingId.Zero;
        private ThingId followingAgent = ThingId.Zero;
        /// <summary>
        /// Null when no animals are followed. It is only acted on when neither followingAgent nor
        /// focusAgent is set.
        /// </summary>
        private List<string> followingAnimals = null;

        //to avoid intense calculations every cycle we need to keep track of the previous values
        private Point previousCursorPixelPosition = Point.Empty;
        /// <summary>
        /// Compared against on each Update so HandleCursorMove runs only when the pixel position or
        /// the constrained tile changes.
        /// </summary>
        private Location previousCursorLocation = Location.Anywhere;

        /// <summary>
        /// The renderer must already be usable, because UpdateScrollAcceleration reads its tile
        /// sizes here.
        /// </summary>
        internal Input(System.Func<SimReadable> simulation, UIEventHandling uiHandler, Renderer renderer, Tools tools, Dictionary<ushort, KeyboardCommand> keyMappings)
        {
            this.uiHandler = uiHandler;
            this.renderer = renderer;
            this.tools = tools;
            this.simulation = simulation;
            AssignKeyBindings(keyMappings);
            // Matches the reset state used when the cursor leaves the screen edge.
            scrollMovement = 1f;
            UpdateScrollAcceleration();
        }

        /// <summary>
        /// Can be called again to rebind keys. The full command-to-lambda table is rebuilt, and
        /// only codes whose command has a lambda end up in keyBindings. keyMappings keeps every
        /// code, so Is and KeyReleased still see commands that have no action.
        /// </summary>
        internal void AssignKeyBindings(Dictionary<ushort, KeyboardCommand> keyMappings)
        {

            this.keyMappings = keyMappings;

            // Horizontal moves pass a fixed 0.01667 s step for the initial press only; while the
            // key is held, UpdateKeyRepeat drives them with the real frame time.
            Dictionary<KeyboardCommand, System.Action> availableKeyBindings = new()
            {
                
                { KeyboardCommand.SelectCursorTool, () => tools.SelectTool(UserToolId.ShowCommands) },
                { KeyboardCommand.SelectStoreItemsTool, () => tools.SelectTool(UserToolId.StoreItems) },
                { KeyboardCommand.SelectSheepLightsAndLevlerTool, () => tools.SelectTool(UserToolId.SheepLights) },
                { KeyboardCommand.SelectDigTool, () => tools.SelectTool(UserToolId.Dig) },
                { KeyboardCommand.SelectSpawnDwarfTool, () =>  tools.SelectTool(UserToolId.SpawnThing, (ThingId)1001)},
                { KeyboardCommand.SelectSpawnSheepTool, () =>  tools.SelectTool(UserToolId.SpawnThing, (ThingId)1000)},
                { KeyboardCommand.SelectSpawnAlienTool, () =>  tools.SelectTool(UserToolId.SpawnThing, (ThingId)1004)},
                { KeyboardCommand.SelectLocalAgentsTool, () =>  tools.SelectTool(UserToolId.LocalAgents)},
                { KeyboardCommand.SelectChopWoodTool, () => tools.SelectTool(UserToolId.ChopWood) },
                { KeyboardCommand.SelectToolsTool, () =>  tools.SelectTool(UserToolId.Tools) },

                { KeyboardCommand.Pause, () => TogglePause() },
                { KeyboardCommand.GameSpeedNormal, () => uiHandler.Play()},
                { KeyboardCommand.GameSpeedHigh, () => uiHandler.PlayDoubleSpeed() },
                { KeyboardCommand.GameSpeedVeryHigh, () => uiHandler.PlayQuadSpeed() },
                { KeyboardCommand.GameSpeedUltraHigh, () => uiHandler.PlayOctSpeed()},

                { KeyboardCommand.Cancel, () => tools.BackCancel(true)},
                { KeyboardCommand.ToggleLegendExtended, () => uiHandler.ToggleLegendExtended()},

                { KeyboardCommand.MoveNorth, () => MoveCameraHorizontallyWithKey(KeyboardCommand.MoveNorth, 0.01667f)},
                { KeyboardCommand.MoveWest, () => MoveCameraHorizontallyWithKey(KeyboardCommand.MoveWest, 0.01667f)},
                { KeyboardCommand.MoveSouth, () => MoveCameraHorizontallyWithKey(KeyboardCommand.MoveSouth, 0.01667f)},
                { KeyboardCommand.MoveEast, () => MoveCameraHorizontallyWithKey(KeyboardCommand.MoveEast, 0.01667f)},
                { KeyboardCommand.MoveUp, () => MoveCameraBy(new Size(0, 0, 1)) },
                { KeyboardCommand.MoveDown, () => MoveCameraBy(new Size(0, 0, -1)) },

                { KeyboardCommand.ZoomIn, () => ZoomIn() },
                { KeyboardCommand.ZoomOut, () => ZoomOut() },
                { KeyboardCommand.CentreCameraOnWorld, () => CentreCameraOnWorld()},
                { KeyboardCommand.CentreCameraOnAgents, () => CycleCentreCameraOnAgents()},

                { KeyboardCommand.RunOneTick, () => uiHandler.AdvanceGameOneTick()},

                { KeyboardCommand.SelectStairUpStairRemovalTool, () => tools.SelectTool(UserToolId.StairUpStairRemoval) },
                { KeyboardCommand.ToggleOrderMove, () => tools.ToggleTool(UserToolId.OrderMove) },
                { KeyboardCommand.SwitchDrawAxis, () => uiHandler.SwitchDrawAxis()},
                { KeyboardCommand.SwitchDrawLevels, () => uiHandler.SwitchDrawLevels()},
                { KeyboardCommand.AddAllToMoveGroup, () => { if (tools.SelectedTool.Id != UserToolId.OrderMove) tools.SelectTool(UserToolId.OrderMove); uiHandler.AddAllToMoveGroup(); }},
                { KeyboardCommand.DismissMoveGroup, () => { if (tools.SelectedTool.Id == UserToolId.OrderMove) { uiHandler.RemoveAllFromMoveGroup(); tools.ToggleTool(UserToolId.OrderMove); } }},

                { KeyboardCommand.ToggleHudVisibility, () => uiHandler.ToggleHudVisibility()},

            };

            // A fresh dictionary, so bindings from an earlier call do not survive a rebind.
            keyBindings = new Dictionary<ushort, System.Action>();
            foreach (KeyValuePair<ushort, KeyboardCommand> item in keyMappings)
            {
                // Several codes mapped to the same command share one lambda; commands missing from
                // the table are skipped silently.
                if (availableKeyBindings.ContainsKey(item.Value))
                    keyBindings.Add(item.Key, availableKeyBindings[item.Value]);
            }
        }

        /// <summary>
        /// Order matters: key repeat first, then cursor and edge scroll, then camera following. The
        /// two uiHandled flags suppress the keyboard or cursor part when the UI has consumed that
        /// input.
        /// </summary>
        internal void Update(float deltaSeconds, Point cursor, Location cursorViewLocation, ushort modifiers, bool uiHandledCursor, bool uiHandledKeyboardInput)
        {
            if (!uiHandledKeyboardInput)
            {
                UpdateKeyRepeat(deltaSeconds, modifiers);
            }
            if (!uiHandledCursor)
            {
                Location visibleCursorLocation = ConstrainedVisibleCursorLocation(cursorViewLocation);
                // The constrained location is compared, not the raw one, so a tool constraint that
                // pins the cursor produces no repeated move events.
                if (cursor != previousCursorPixelPosition || visibleCursorLocation != previousCursorLocation)
                {
                    tools.SelectedTool.HandleCursorMove(visibleCursorLocation, cursor);
                    previousCursorPixelPosition = cursor;
                    previousCursorLocation = visibleCursorLocation;
                }
                // This runs every frame even when the cursor is still, because resting on an edge
                // keeps scrolling.
                UpdateScroll(deltaSeconds, cursor);
            }
            if (followingAgent != ThingId.Zero)
            {
                Location targetLocation = FollowCameraTargetLocation(followingAgent);
                // Location.Anywhere means the agent's position could not be resolved, so following
                // ends and the camera speed and name display are reset.
                if (targetLocation == Location.Anywhere)
                {
                    StopFollowingAgent();
                    return;
                }
                // Following moves at speed multiplier 1, while focusing uses 2 so the one-off
                // glide is quicker.
                renderer.UpdateMoveCameraToLocation(targetLocation, deltaSeconds, 1f);
            }
            else if (focusAgent != ThingId.Zero)
            {
                Location targetLocation = FollowCameraTargetLocation(focusAgent);
                // The short-circuit skips moving the camera when the target is Anywhere, and
                // focusAgent is cleared either way once there is nothing left to glide to.
                bool centredOnAgent = targetLocation == Location.Anywhere || renderer.UpdateMoveCameraToLocation(targetLocation, deltaSeconds, 2f);
                if (centredOnAgent)
                    focusAgent = ThingId.Zero;
            }
            else if (followingAnimals != null)
            {
                // The returned bool is not used here; StopFollowing inside handles the case where
                // the animals vanish.
                UpdateMoveCameraToAnimals(deltaSeconds, 1f);
            }
        }

        /// <summary>
        /// Pixel overload for tools that need the screen point; the other overload passes only the
        /// tile.
        /// </summary>
        internal void LeftMouseButtonPressed(Location cursorViewLocation, Point cursor)
        {
            Location visibleCursorLocation = ConstrainedVisibleCursorLocation(cursorViewLocation);
            tools.SelectedTool.HandlePress(visibleCursorLocation, cursor);
        }

        internal void LeftMouseButtonPressed(Location cursorViewLocation)
        {
            Location visibleCursorLocation = ConstrainedVisibleCursorLocation(cursorViewLocation);
            tools.SelectedTool.HandlePress(visibleCursorLocation);
        }

        internal void LeftMouseButtonReleased(Location cursorViewLocation)
        {
            Location visibleCursorLocation = ConstrainedVisibleCursorLocation(cursorViewLocation);
            tools.SelectedTool.HandleRelease(visibleCursorLocation);
        }

        internal void RightMouseButtonPressed(Location cursorViewLocation, Point cursor)
        {
            Location visibleCursorLocation = ConstrainedVisibleCursorLocation(cursorViewLocation);
            tools.SelectedTool.HandleAltPress(visibleCursorLocation, cursor);
        }

        internal void RightMouseButtonReleased(Location cursorViewLocation)
        {
            Location visibleCursorLocation = ConstrainedVisibleCursorLocation(cursorViewLocation);
            tools.SelectedTool.HandleAltRelease(visibleCursorLocation);
        }

        internal void MouseWheelScrolled(int scrollDistance, ushort modifierKeys)
        {
            // With left Ctrl held, the wheel steps the view one level vertically instead of
            // zooming, and a zero distance does nothing.
            if (KeyExtensions.IsModifierPressed(Keys.LeftControl, modifierKeys))
            {
                if (scrollDistance > 0)
                {
                    MoveCameraBy(new Size(0, 0, 1));
                }
                else if (scrollDistance < 0)
                {
                    MoveCameraBy(new Size(0, 0, -1));
                }
                return;
            }
            // Wheel up zooms out and wheel down zooms in.
            if (scrollDistance > 0)
            {
                ZoomOut();
            }
            else if (scrollDistance < 0)
            {
                ZoomIn();
            }
        }

        /// <summary>
        /// Zoom centres on the followed agent so it stays put on screen. Its pixel point is view
        /// tile times TileSize minus PixelOffset; for example X 10, TileSize 32 and offset 100
        /// gives 220.
        /// </summary>
        internal Point GetZoomFocus(Point defaultCursor)
        {
            if (followingAgent != ThingId.Zero)
            {
                // For the follow camera we want to zoom in on the agent being followed.
                var z = renderer.ZPositionForFollowCamera();
                Location agentVisibleLocation = simulation().AgentVisibleLocation(followingAgent, z);
                Location agentViewLocation = renderer.ToViewSpace(agentVisibleLocation);
                return new Point(agentViewLocation.X * renderer.TileSize - renderer.PixelOffset.X,
                        agentViewLocation.Y * renderer.TileSize - renderer.PixelOffset.Y);
            }
            return defaultCursor;
        }

        /// <summary>
        /// Tile size changes here, so scroll acceleration must be recomputed.
        /// </summary>
        internal void ZoomIn()
        {
            renderer.ZoomIn();
            UpdateScrollAcceleration();
        }

        internal void ZoomOut()
        {
            renderer.ZoomOut();
            UpdateScrollAcceleration();
        }

        private void UpdateScrollAcceleration()
        {
            // For example, TileSize 32 and MaxTileSize 64 give (1 - 0.5) * 2500 + 1500 = 2750, so
            // zoomed-out views pan faster. The float cast keeps the ratio fractional.
            scrollAcceleration = (1 - renderer.TileSize / (float)renderer.MaxTileSize) * ScrollAccelerationFactor + MinScrollAcceleration;
        }

        /// <summary>
        /// Returns the command only on the first press of a key; repeats while it is held return
        /// null, as do unbound keys.
        /// </summary>
        internal KeyboardCommand? KeyPressed(Keys key, ushort modifiers)
        {
            if (!pressedKeys.Contains(key))
            {
                pressedKeys.Add(key);
                return ActionKeyBinding(key, modifiers);
            }
            return null;
        }

        internal void KeyReleased(Keys key, ushort modifiers)
        {
            if (pressedKeys.Contains(key))
            {
                pressedKeys.Remove(key);
                // Any release restarts the repeat delay, including for other keys still held.
                keysRepeatTimer = 0f;

                // The lookup uses the modifiers held at release time.
                if (keyMappings.TryGetValue((ushort)(modifiers | (ushort)key), out KeyboardCommand foundAction))
                {
                    if (IsHorizontalMovement(foundAction))
                    {
                        // The next press of this direction then starts again from zero velocity
                        // with a carry of 1.
                        horizontalKeyboardMovements[foundAction].Movement = 1;
                        horizontalKeyboardMovements[foundAction].Velocity = 0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Manual movement always cancels following. In HONS view the size is passed through; on
        /// any other axis it is rebuilt with Width, Depth, Height as its three arguments.
        /// </summary>
        internal void MoveCameraBy(Size amount)
        {
            StopFollowing();
            if (renderer.ViewAxis == ViewAxis.HONS)
                renderer.MoveCameraBy(amount);
            else
                renderer.MoveCameraBy(new Size(amount.Width, amount.Depth, amount.Height));
        }

        /// <summary>
        /// followingAnimals is not cleared, but Update checks followingAgent first, so the agent
        /// takes priority.
        /// </summary>
        internal void FollowAgent(ThingId agent)
        {
            // Cancels any centring animation in progress so it does not fight the follow camera.
            renderer.StopCenteringCamera();
            followingAgent = agent;
            // make sure the agent name is shown in the view (e.g. we may have just starting moving)
            uiHandler.ShowFollowingAgent(true);
        }

        /// <summary>
        /// StopFollowingAgent clears both the followed and the focused agent, so only the animals
        /// drive the camera.
        /// </summary>
        internal void FollowAnimals(List<string> animalIds)
        {
            renderer.StopCenteringCamera();
            StopFollowingAgent();
            followingAnimals = animalIds;
        }

        internal void StopFollowing()
        {
            StopFollowingAgent();
            followingAnimals = null;
        }

        /// <summary>
        /// The camera speed and the name display are reset only if an agent was actually followed,
        /// but focusAgent is always cleared.
        /// </summary>
        private void StopFollowingAgent()
        {
            if (followingAgent != ThingId.Zero)
            {
                followingAgent = ThingId.Zero;
                renderer.ResetMoveCameraSpeed();
                uiHandler.ShowFollowingAgent(false);
            }
            focusAgent = ThingId.Zero;
        }

        /// <summary>
        /// The camera target uses the agent's visible location at the follow-camera Z, while the
        /// cursor uses its real location. Instant focus also resets zoom to DefaultTileSize;
        /// otherwise Update glides there.
        /// </summary>
        internal void FocusOnAgent(ThingId agentId, bool instantly)
        {
            // Center the view space on this Agent (instantly or by updating focusAgent)
            // Move CursorLocation to the Agent (no update, instant)
            // Update ingame legend with Agent info
            // Move camera so Agent stays centered if working up/down only
            
            var z = renderer.ZPositionForFollowCamera();
            Location visibleLocation = simulation().AgentVisibleLocation(agentId, z);
            Location agentLocation = simulation().AgentLocation(agentId);
            if (instantly)
            {
                FocusOnLocationInternal(visibleLocation, renderer.DefaultTileSize, instantly);
            }
            else
            {
                // While followingAgent is set, Update ignores this value, because following takes
                // priority.
                focusAgent = agentId;
            }

            tools.SelectedTool.MoveCursorTo(agentLocation);
            uiHandler.ShowLegend(simulation().AgentLegend(agentId));

            // In the current-level HONS view the camera shifts by the level gap; for example, real
            // Z 12 and visible Z 10 move it up by 2.
            if (renderer.ViewLevel == ViewLevel.Current && renderer.ViewAxis == ViewAxis.HONS)
            {
                var deltaZ = agentLocation.Z - visibleLocation.Z;
                renderer.MoveCameraBy(new Size(0, 0, deltaZ));
            }
        }

        /// <summary>
        /// Keeps the current zoom and glides rather than jumping.
        /// </summary>
        internal void FocusOnLocation(Location location)
        {
            StopFollowing();
            FocusOnLocationInternal(location, renderer.TileSize, false);
        }

        /// <summary>
        /// The selected tool may report a delta pushing the cursor back inside its allowed area.
        /// The delta is subtracted from the view location and the visible location is recomputed;
        /// for example, view (5,3,0) with delta (1,0,0) becomes (4,3,0).
        /// </summary>
        private Location ConstrainedVisibleCursorLocation(Location cursorViewLocation)
        {
            Location visibleCursorLocation = renderer.VisibleCursorLocation(cursorViewLocation);
            Location delta = tools.SelectedTool.ConstraintDelta(visibleCursorLocation);
            if (delta != Location.Zero)
            {
                cursorViewLocation -= delta;
                visibleCursorLocation = renderer.VisibleCursorLocation(cursorViewLocation);
            }
            return visibleCursorLocation;
        }

        private void FocusOnLocationInternal(Location location, int newTileSize, bool instantly)
        {
            // Centring may change the tile size, so acceleration is refreshed afterwards.
            renderer.CenterCameraOn(location, newTileSize, instantly);
            UpdateScrollAcceleration();
        }

        private void MoveCameraHorizontallyWithKey(KeyboardCommand command, float deltaSeconds)
        {
            var movement = horizontalKeyboardMovements[command];
            StopFollowing();
            // With acceleration 2750 and a 0.01667 s step, velocity rises by about 45.8 per step,
            // up to the 3500 cap.
            movement.Velocity += deltaSeconds * scrollAcceleration;
            if (movement.Velocity > MaxScrollVelocity)
                movement.Velocity = MaxScrollVelocity;

            // Starting from a carry of 1 with velocity 45.8, this gives 1.76, so one unit moves
            // now and 0.76 carries over.
            movement.Movement += deltaSeconds * movement.Velocity;                      
            var by = (int)movement.Movement;
            renderer.UpdateCameraPosition(movement.Direction, by);
            movement.Movement -= by;
        }

        private void CentreCameraOnWorld()
        {
            StopFollowing();
            // The zoom may change here, so acceleration is recalculated.
            renderer.CentreCameraOnWorld(true);
            UpdateScrollAcceleration();
        }

        private void TogglePause()
        {
            uiHandler.TogglePause();
        }
        
        /// <summary>
        /// Sets a glide to the next local agent and then follows it, so Update takes the following
        /// branch at speed 1 rather than the focus glide.
        /// </summary>
        private void CycleCentreCameraOnAgents()
        {
            StopFollowing();
            ThingId agentId = simulation().NextLocalAgent();
            FocusOnAgent(agentId, false);
            FollowAgent(agentId);
        }
        
        /// <summary>
        /// Scroll the camera in the given direction at an accelerating pace while the mouse cursor is at the edge of the window.
        /// </summary>
        /// <param name="deltaSeconds">Elapsed time since the last tick</param>
        private void UpdateScroll(float deltaSeconds, Point cursor)
        {
            // Same margin test as Scroll, so scrolling happens exactly when Scroll finds at least
            // one edge direction.
            if (cursor.X >= renderer.ScreenWidth - CursorScrollMarginSize - 1 || cursor.X <= CursorScrollMarginSize || cursor.Y >= renderer.ScreenHeight - CursorScrollMarginSize - 1 || cursor.Y <= CursorScrollMarginSize)
            {
                // A tool that forbids edge scrolling also resets the scroll state, so no built-up
                // speed remains when scrolling is allowed again.
                if (!tools.SelectedTool.IsScreenEdgeScrollingAllowed)
                {
                    scrollMovement = 1;
                    scrollVelocity = 0;
                    return;
                }

                // Edge scrolling overrides any follow camera.
                StopFollowing();
                scrollVelocity += deltaSeconds * scrollAcceleration;
                if (scrollVelocity > MaxScrollVelocity)
                    scrollVelocity = MaxScrollVelocity;

                scrollMovement += scrollVelocity * deltaSeconds;
                Scroll(cursor, (int)scrollMovement);
                // Only the fractional part is kept, and Scroll may receive 0 on frames where the
                // carry is below one.
                scrollMovement -= (int)scrollMovement;
            }
            else
            {
                scrollMovement = 1f;
                scrollVelocity = 0f;
            }
        }

        /// <summary>
        /// Returns Location.Anywhere when the agent cannot be resolved, which both follow and focus
        /// treat as ending.
        /// </summary>
        private Location FollowCameraTargetLocation(ThingId agentId)
        {
            var result = simulation().AgentVisibleLocation(agentId, renderer.ZPositionForFollowCamera());
            return result;
        }

        /// <summary>
        /// If the camera is following some animals, then we need to update the camera's location so the animals are still centred in the view.
        /// </summary>
        /// <param name="deltaSeconds">Time since last tick.</param>
        private bool UpdateMoveCameraToAnimals(float deltaSeconds, float speedMultiplier)
        {
            // Returns true when the animals are gone or when the renderer reports the camera has
            // arrived.
            var z = renderer.ZPositionForFollowCamera();
            Location targetLocation = simulation().AnimalsVisibleLocation(followingAnimals, z);
            if (targetLocation == Location.Anywhere)
            {
                StopFollowing();
                return true;
            }
            return renderer.UpdateMoveCameraToLocation(targetLocation, deltaSeconds, speedMultiplier);
        }

        /// <summary>
        /// Scroll the camera in a given direction, or diagonal direction
        /// </summary>
        /// <param name="cursor">Near the top edge scrolls north, left edge west, bottom edge south, right edge east.</param>
        private void Scroll(Point cursor, int distance)
        {
            // Directions add up, so a corner scrolls diagonally; for example, cursor (2,2) gives
            // West plus North. The right edge is checked before the left edge, and the bottom edge
            // before the top edge.
            Location direction = Location.Zero;
            if (cursor.X >= renderer.ScreenWidth - CursorScrollMarginSize - 1)
            {
                direction += Directions.East;
            }
            else if (cursor.X <= CursorScrollMarginSize)
            {
                direction += Directions.West;
            }
            if (cursor.Y >= renderer.ScreenHeight - CursorScrollMarginSize - 1)
            {
                direction += Directions.South;
            }
            else if (cursor.Y <= CursorScrollMarginSize)
            {
                direction += Directions.North;
            }
            renderer.UpdateCameraPosition(direction, distance);
        }

        /// <summary>
        /// Tells game what action the provided key corresponds to.
        /// </summary>
        /// <param name="key">The key pressed.</param>
        /// <param name="modifiers">Modifiers pressed that apply to the key, if any.</param>
        /// <returns>The command that was actioned, or null if the key is not bound to any game action</returns>
        private KeyboardCommand? ActionKeyBinding(Keys key, ushort modifiers)
        {
            // Try with any currently-held modifiers first. Note a key cannot be both modified and unmodified so only one match possible.
            if (keyBindings.TryGetValue((ushort)(modifiers | (ushort)key), out System.Action action))
            {
                // keyBindings is built from keyMappings, so a code found here always has a
                // mapping.
                action();
                return keyMappings[(ushort)(modifiers | (ushort)key)];
            }
            // If the input was a modifier then there's an extra trick.
            // If no bindings were found and the input was a modifier (Ctrl, Shift, Alt, etc.), then include the just-pressed key in the modifiers and try again.
            if (key.IsModifier())
            {
                // If the modifier on its own is mapped, then use that immediately.
                if (keyBindings.TryGetValue((ushort)key, out action))
                {
                    action();
                    return keyMappings[(ushort)key];
                }
                else
                {
                    // Strips the pressed modifier's own bit, as given by ModifierBits, so the
                    // lookup becomes the other held modifiers combined with this key's code.
                    ushort modifierToRemove = key.ModifierBits();
                    modifiers &= (ushort)~modifierToRemove;
                    if (keyBindings.TryGetValue((ushort)(modifiers | (ushort)key), out action))
                    {
                        action();
                        return keyMappings[(ushort)(modifiers | (ushort)key)];
                    }
                }
            }
            // Null means no binding matched under any of the three lookups.
            return null;
        }

        
        /// <summary>
        /// Runs only while at least one held key maps to a repeatable command under the current
        /// modifiers, so the timer advances only then.
        /// </summary>
        private void UpdateKeyRepeat(float deltaSeconds, ushort modifiers)
        {
            if (pressedKeys.Any(key => Is(IsRepeatable, key, modifiers)))
            {
                // Panning keys move every frame with the real frame time for smooth, accelerating
                // motion instead of stepping on the repeat tick.
                foreach (Keys key in pressedKeys.Where(key => Is(IsHorizontalMovement, key, modifiers)))
                {
                    // The indexer cannot fail here, because the filter has already confirmed the
                    // mapping.
                    KeyboardCommand command = keyMappings[(ushort)(modifiers | (ushort)key)];
                    MoveCameraHorizontallyWithKey(command, deltaSeconds);
                }
                
                keysRepeatTimer += deltaSeconds;
                // A long frame can fire several repeats. From zero, a 0.5 s frame fires four
                // times, at 0.5, 0.417, 0.333 and 0.25, before dropping below the threshold.
                while (keysRepeatTimer > KeyRepeatInitialDelay + KeyRepeatDelay)
                {
                    keysRepeatTimer -= KeyRepeatDelay;
                    
                    foreach (Keys key in pressedKeys)
                    {
                        if (Is(IsRepeatable, key, modifiers) && !Is(IsHorizontalMovement, key, modifiers))
                        {
                            // This calls ActionKeyBinding directly, bypassing the pressedKeys
                            // check in KeyPressed.
                            ActionKeyBinding(key, modifiers);
                        }
                    }
                }
            }
        }
        
        private bool Is(System.Func<KeyboardCommand, bool> isFunc, Keys key, ushort modifiers)
        {
            // False for any key plus modifier code that has no command.
            return keyMappings.TryGetValue((ushort)(modifiers | (ushort)key), out KeyboardCommand keyboardCommand)
                && isFunc(keyboardCommand);
        }
        
        private bool IsRepeatable(KeyboardCommand keyboardCommand)
        {
            // Toggles and one-shot commands are excluded so holding their key does not flip them
            // back and forth; zoom, vertical moves, tool selection and game speed still repeat.
            return keyboardCommand != KeyboardCommand.Cancel
                && keyboardCommand != KeyboardCommand.Pause
                && keyboardCommand != KeyboardCommand.ToggleLegendExtended
                && keyboardCommand != KeyboardCommand.ToggleHudVisibility
                && keyboardCommand != KeyboardCommand.SwitchDrawAxis
                && keyboardCommand != KeyboardCommand.SwitchDrawLevels;
        }
        
        private bool IsHorizontalMovement(KeyboardCommand keyboardCommand)
        {
            // Exactly the four keys of horizontalKeyboardMovements. MoveUp and MoveDown are not
            // included, so they repeat on the timer instead.
            return keyboardCommand == KeyboardCommand.MoveNorth
                 || keyboardCommand == KeyboardCommand.MoveSouth
                 || keyboardCommand == KeyboardCommand.MoveWest
                 || keyboardCommand == KeyboardCommand.MoveEast;
        }
    }
}
