/*
 * Gives the host one object through which it drives camera, input, tools and rendering over a
 * simulation it reads through a delegate. The constructor sizes the renderer from the world, then
 * builds the tools, input and job indicators around it, and finally hands the indicators and tools
 * back to the renderer. Most members forward straight to one of these collaborators. Mouse
 * handlers first turn pixel points into view locations through the renderer and then pass them to
 * input. Each frame, Update runs input, then the job indicator sprites, then the renderer.
 */
using Fentato;
using Fentato.Dwergheim;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using Fentato.UI;
using Fentato.Dwergheim.Client;

namespace Fentato.Dwergheim.Client
{

public class DwergheimClient : LevelChanging, AgentFollowing
{
	// Properties
	public (int, int) DepthExtents { get { return (simulation().WaterTableHeight, simulation().HighestPeakLocation.Z); } }
	public int MaxTileSize { get { return renderer.MaxTileSize; } }
	public int MinTileSize { get { return renderer.MinTileSize; } }
	public ViewModel[] ViewModel { get { return renderer.ViewModel; } }
	public LevelsViewModel LevelsViewModel { get { return renderer.LevelsViewModel; } }
	public int TileSize { get { return renderer.TileSize; } }
	public int TileRenderSize { get { return renderer.TileRenderSize; } }
	public Size ViewRenderSize { get { return renderer.ViewRenderSize; } }
	public Location ViewRenderPosition { get { return renderer.RenderPosition; } }
	public Location ScreenRenderPosition { get { return renderer.ScreenRenderPosition; } }
	public Location RenderPixelOffset { get { return renderer.RenderPixelOffset; } }
	public Location PixelOffset { get { return renderer.PixelOffset; } }
	public Location ViewPosition { get { return renderer.Position; } }
	public Size RenderSize() { return renderer.RenderSize(); }
	public ViewAxis ViewAxis { get { return renderer.ViewAxis; } }
	public ViewLevel ViewLevel { get { return renderer.ViewLevel; } }
	public Size WorldSize { get { return simulation().Size; } }
	public Dictionary<Location, HashSet<Particle>> JobIndicatorParticles { get { return agentJobIndicators.JobIndicatorParticles; } }
	public UserToolId SelectedTool { get { return tools.PrimaryToolIndex(); } }
	internal ToolVolume HighlightVolume { get { return renderer.HighlightVolume; } set { renderer.HighlightVolume = value; } }

	// Fields
	readonly Func<SimReadable> simulation;
	readonly GameControlling gameController;
	readonly UIEventHandling uiHandler;
	readonly Input input;
	internal readonly Renderer renderer;
	internal readonly Tools tools;
	readonly AgentJobIndicators agentJobIndicators;
	internal TerrainFlags TerrainFlagsAt(Location location) { return simulation().TerrainFlagsAt(location); }
	internal ThingId AgentAt(Location location) { return simulation().AgentAt(location); }
	internal bool IsHostileAt(Location location) { return simulation().IsHostileAt(location); }
	internal bool IsHarvestablePlantAt(Location location) { return simulation().IsHarvestablePlantAt(location); }
	internal bool IsFieldAt(Location location) { return simulation().IsFieldAt(location); }

	// Constructor
	public DwergheimClient(Func<SimReadable> simulation, GameControlling gameController, UIEventHandling uiHandler, Dictionary<UInt16, KeyboardCommand> keyMappings, int screenWidth, int screenHeight, int defaultTileSize, int maxTileSize, int viewDepth = 1)
	{
		this.simulation = simulation;
		this.gameController = gameController;
		this.uiHandler = uiHandler;
		var worldSize = simulation().Size;
		// The renderer is built first because the tools, input and job indicators all take it as a
		// constructor argument.
		renderer = new Renderer(screenWidth, screenHeight, worldSize.Width, worldSize.Height, defaultTileSize, maxTileSize, viewDepth, simulation);
		tools = new Tools(this, uiHandler, renderer);
		input = new Input(simulation, uiHandler, renderer, tools, keyMappings);
		agentJobIndicators = new AgentJobIndicators(renderer, simulation);
		// These are assigned after construction because the indicators and tools themselves need
		// the renderer to exist first.
		renderer.agentJobIndicators = agentJobIndicators;
		renderer.Tools = tools;
	}

	// Camera setup and key bindings
	public void InitializeCamera()
	{
		renderer.InitializeCamera();
		// The tools are given the start location only after the renderer camera is set up. The
		// camera is then centred on the world with no transition.
		tools.OnCameraInitialised(simulation().StartLocation);
		renderer.CentreCameraOnWorld(isInstant: true);
	}

	public void AssignKeyBindings(Dictionary<UInt16, KeyboardCommand> keyMappings) { input.AssignKeyBindings(keyMappings); } // For the options menu to call

	// Camera control
	public void FollowAgent(ThingId agentId) { input.FollowAgent(agentId); }
	public void FollowAnimals(List<string> animalIds) { input.FollowAnimals(animalIds); }
	public void StopFollowing() { input.StopFollowing(); }
	public void FocusOnAgent(ThingId agentId, bool instantly) { input.FocusOnAgent(agentId, instantly); }
	public void FocusOnLocation(Location location) { input.FocusOnLocation(location); }

	// DwergheimClient functions
	public void LeftMouseButtonPressed(Location cursorViewLocation) { input.LeftMouseButtonPressed(cursorViewLocation); }
	/// <summary>
	/// Following is stopped before the camera moves, the same as MoveCameraByPixels does below.
	/// </summary>
	public void FrameCameraAround(List<Location> locations, bool isInstant)
	{
		input.StopFollowing();
		renderer.CenterCameraOn(locations, isInstant);
	}

	public void LeftMouseButtonPressed(System.Drawing.Point cursor)
	{
		// Turns a raw pixel position into a view location the same way the matching release does.
		Location at = renderer.CursorViewLocation(cursor);
		input.LeftMouseButtonPressed(at, cursor);
	}

	public void LeftMouseButtonReleased(System.Drawing.Point cursor)
	{
		Location target = renderer.CursorViewLocation(cursor);
		input.LeftMouseButtonReleased(target);

	}

	public void RightMouseButtonPressed(System.Drawing.Point cursor)
	{
		Location target = renderer.CursorViewLocation(cursor);
		input.RightMouseButtonPressed(target, cursor);
	}

	public void RightMouseButtonReleased(System.Drawing.Point cursor)
	{
		Location target = renderer.CursorViewLocation(cursor);
		input.RightMouseButtonReleased(target);
	}

	public void MouseWheelScrolled(int scrollDistance, UInt16 modifierKeys)
	{
		input.MouseWheelScrolled(scrollDistance, modifierKeys);
	}

	public void ZoomOut()
	{
		input.ZoomOut();
	}

	public void ZoomIn()
	{
		input.ZoomIn();
	}

	/// <summary>
	/// Passing 0 means no modifier keys are held. The command returned by the two-argument overload
	/// is discarded here.
	/// </summary>
	public void KeyPressed(Keys key) { KeyPressed(key, 0); }
	public KeyboardCommand? KeyPressed(Keys key, UInt16 modifiers) { return input.KeyPressed(key, modifiers); }

	public void KeyReleased(Keys key) { KeyReleased(key, 0); }
	public void KeyReleased(Keys key, UInt16 modifiers) { input.KeyReleased(key, modifiers); }

	public void SelectTool(UserToolId tool) { tools.SelectTool(tool); }
	public void SelectPreviousTool() { tools.SelectPreviousTool(); }

	public void SwitchDrawAxis()
	{
		// Toggles between the two axes by adding one modulo 2, so 0 becomes 1 and 1 becomes 0. It
		// is computed before SwitchDrawAxes, so it names the axis being switched to.
		ViewAxis newAxis = (ViewAxis)(((byte)renderer.ViewAxis + 1) % 2);
		Size worldSize = simulation().Size;
		renderer.SwitchDrawAxes();
		if (newAxis == ViewAxis.XY)
		{	// ViewAxis.XY, using level on Z plane
			// Clamp it, and then update the tool
			int z = renderer.Position.Z.Clamp(0, worldSize.Depth - 1);
			// Keeps the tool cursor's X and Y and replaces Z with the clamped level. For example,
			// with a world depth of 10 and a camera Z of 12, the clamp gives 9.
			Location target = new Location(tools.SelectedTool.CursorPosition.X, tools.SelectedTool.CursorPosition.Y, z);
			tools.SelectedTool.HandleCursorMove(target);
			return;
		}

		// ViewAxis.XZ, using level along Y axis (into / out of screen)
		// Clamp it, and then update the tool
		int y = renderer.Position.Y.Clamp(0, worldSize.Height - 1);
		// Mirrors the XY branch: the cursor keeps its X and Z, and Y becomes the camera Y clamped
		// to 0 through height minus 1.
		Location at = new Location(tools.SelectedTool.CursorPosition.X, y, tools.SelectedTool.CursorPosition.Z);
		tools.SelectedTool.HandleCursorMove(at);
	}

	public void SwitchDrawLevels()
	{
		// The level count to switch to comes from the tools rather than the renderer.
		int depth = tools.DepthForToolChange();
		renderer.SwitchDrawLevels(depth);
	}

	/// <summary>
	/// Simulates a full click at a world location by subtracting the camera position to reach view
	/// space. For example, at (10,5,3) with the camera at (4,2,3) gives (6,3,0), which is pressed
	/// and then released.
	/// </summary>
	public void TriggerTool(Location at)
	{
		input.LeftMouseButtonPressed(at - renderer.Position);
		input.LeftMouseButtonReleased(at - renderer.Position);
	}

	public void ScreenSizeDidChange(int screenWidth, int screenHeight)
	{
		renderer.ScreenSizeDidChange(screenWidth, screenHeight);
	}

	/// <summary>
	/// The cursor view location is worked out once and shared with input. The renderer runs last,
	/// using the zoom focus that input derives from the same cursor.
	/// </summary>
	public void Update(float deltaSeconds, System.Drawing.Point cursor, UInt16 modifierKeys, bool uiHandledCursor, bool uiHandledKeyboardInput)
	{
		// DwergheimClient fundamental updates
		Location cursorViewLocation = renderer.CursorViewLocation(cursor);
		input.Update(deltaSeconds, cursor, cursorViewLocation, modifierKeys, uiHandledCursor, uiHandledKeyboardInput);
		agentJobIndicators.UpdateJobIndicatorSprites(deltaSeconds);
		renderer.Update(deltaSeconds, input.GetZoomFocus(cursor));
	}

	public void UpdateViewModels()
	{
		renderer.UpdateViewModels();
	}

	public void EndUpdateViewModels()
	{
		renderer.EndUpdateViewModels();
	}

	public void DidFinishDrawingViewModels() { renderer.DidFinishDrawingViewModels(); }

	public void MoveCameraLevelBy(int difference)
	{
		// The level difference is sent as the third component of the move, with no change on the
		// other two.
		input.MoveCameraBy(new Size(0, 0, difference));
	}

	public void MoveCameraToLevel(int level)
	{
		// In XY view the level is a Z value, and otherwise it is a Y value. For example, level 7
		// with camera Z 4 moves the camera by 3.
		if (renderer.ViewAxis == ViewAxis.XY) {
			MoveCameraLevelBy(level - renderer.Position.Z);
		} else {
			MoveCameraLevelBy(level - renderer.Position.Y);
		}
	}

	public Information CollateInformationAtCursor()
	{
		// Uses the selected tool's cursor position, not a raw mouse point.
		return CollateInformation(tools.SelectedTool.CursorPosition);
	}

	public void SetToolMaterial(UserToolId toolId, ThingId material)
	{
		tools.SetToolMaterial(toolId, material);
	}

	public ThingId GetToolMaterial(UserToolId toolId)
	{
		return tools.GetToolMaterial(toolId);
	}

	public void SetToolBuilding(UserToolId toolId, ThingId building)
	{
		tools.SetToolBuilding(toolId, building);
	}

	public ThingId GetToolBuilding(UserToolId toolId)
	{
		return tools.GetToolBuilding(toolId);
	}

	public bool IsCentroidVisible(List<Location> locations)
	{
		// Only the centroid is tested, so this can return true even when some of the locations are
		// off screen.
		RenderCentroid centroid = new RenderCentroid(locations);
		return IsVisible(centroid.Centroid);
	}

	// Internals
	internal bool IsVisible(Location location) { return renderer.IsVisible(location); }
	internal Location ToViewSpace(Location at) { return renderer.ToViewSpace(at); }
	/// <summary>
	/// The game controller is passed with each query so the simulation can build its answer against
	/// it.
	/// </summary>
	internal Information CollateInformation(Location at) { return simulation().CollateInformation(at, gameController); }
	internal ContextDisplay ContextDisplay(Location at) { return simulation().ContextDisplay(at, gameController); }
	internal void HandleJobCommand(JobCommand command) { gameController.HandleJobCommand(command); }
	/// <summary>
	/// Following is cancelled before the pixel move is applied.
	/// </summary>
	internal void MoveCameraByPixels(Location pixelAmount) { input.StopFollowing(); renderer.MoveCameraByPixels(pixelAmount); }
	internal StockpileState HighlightedStockpile() { return simulation().HighlightedStockpile(); }
	internal WorkshopState HighlightedWorkshop() { return simulation().HighlightedWorkshop(); }
}

}
