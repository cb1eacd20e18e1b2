namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// Serialised by number, so new commands must be added at the end to keep existing bindings
    /// valid.
    /// </summary>
    [ProtoContract]
    public enum KeyboardCommand
	{
		ViewTool,
		ChopTreesTool,
		HarvestTool,
		MineTool,
		BuildTool,
		FloorTool,
		StairsTool,
		DoorTool,
		CancelJobsTool,
		PauseToggle,
		PlayOneTick,
		Play,
		PlayX2,
		PlayX4,
		PlayX8,
		Cancel,
		LegendToggle,
		MoveCameraNorth,
		MoveCameraSouth,
		MoveCameraWest,
		MoveCameraEast,
		MoveCameraUp,
		MoveCameraDown,
		ZoomIn,
		ZoomOut,
		CentreCameraOnWorld,
		CycleAgents,
		ViewPlanWithDepth,
		ViewPlanOneLevel,
		ViewElevationWithDepth,
		ViewElevationOneLevel,
		StockpileTool,
		MoveToTool,
		SwitchDrawAxis,
		SwitchDrawLevels,
		SelectAll,
		DeselectAll,
		FarmTool,
		WorkshopTool,
		ToggleHud,
	}
}
