/*
 * Serialized identifiers for player commands, numbered by position: Mine is 0 and each later base
 * member one more, up to Script at 32, with Invalid at -1. The alias block maps workshop,
 * stockpile and other command names onto those base numbers, so several names serialize as one
 * number and cannot be told apart once read back.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public enum JobCommandId
	{
		Mine,
		JobVolume,
		Build,
		RemoveJobs,
		Toggle,
		Stairs,
		Unused1,
		ToggleAgentResponsibility,
		ScriptContinue,
		MoveTo,
		ScriptChose,
		Designate,
		StartEdit,
		EndEdit,
		SetName,
		Paste,
		Enable,
		AllowRotten,
		AllowFresh,
		ItemCondition,
		ItemQuality,
        Priority,
        Radius,
        Color,
        WorkQueue,
        Repeat,
		WorkerSkill,
		Inventory,
		PauseSimulation,
		PlaySimulation,
		SetFastestPlaySpeed,
		SpawnTribe,
		/// <summary>
		/// Inserting a member above Script renumbers every member after it and changes what stored
		/// or sent numbers mean.
		/// </summary>
		Script,

		/// <summary>
		/// No command: below every real one, so no member above moves.
		/// </summary>
		Invalid = -1,

		/// <summary>
		/// Other names the callers use for the commands above.
		/// </summary>
		Job = Mine,
		/// <summary>
		/// A switch may list only one name per value; case labels for, say, Mine and ExcavateFromTo
		/// together do not compile.
		/// </summary>
		ExcavateFromTo = Mine,
		NoJob = JobVolume,
		HarvestFromTo = JobVolume,
		BuildFromTo = Build,
		BuildX1 = Toggle,
		PlaceBlueprint = Build,
		Remove = RemoveJobs,
		RemoveJobsFromTo = RemoveJobs,
		ToggleBuilding = Toggle,
		ChangeBuildingType = Toggle,
		UpdateStockpileProvisions = Toggle,
		BuildStairsFromTo = Stairs,
		ToggleSpecialization = ToggleAgentResponsibility,
		ToggleResponsibility = ToggleAgentResponsibility,
		Select = ToggleAgentResponsibility,
		ContinueScript = ScriptContinue,
		RunScript = ScriptContinue,
		Move = MoveTo,
		MakeScriptChoice = ScriptChose,
		ScriptFlagged = ScriptChose,
		TriggerOnScriptEvent = ScriptChose,
		Stockpile = Designate,
		StockpileCreate = Designate,
		EditWorkshopStart = StartEdit,
		BeginEdit = StartEdit,
		EditWorkshopEnd = EndEdit,
		EditWorkshopName = SetName,
		SetStockpileName = SetName,
		EditWorkshopPasteDetails = Paste,
		PasteStockpileDetails = Paste,
		EditWorkshopToggleEnabled = Enable,
		EnableStockpile = Enable,
		EditWorkshopRotten = AllowRotten,
		StockpileAllowRotten = AllowRotten,
		EditWorkshopFresh = AllowFresh,
		StockpileAllowFresh = AllowFresh,
		EditWorkshopCondition = ItemCondition,
		StockpileItemCondition = ItemCondition,
		EditWorkshopQuality = ItemQuality,
		StockpileItemQuality = ItemQuality,
		EditWorkshopPriority = Priority,
		StockpilePriority = Priority,
		EditWorkshopRadius = Radius,
		StockpileItemCollection = Radius,
		EditWorkshopColor = Color,
		StockpileColor = Color,
		EditWorkshopQueue = WorkQueue,
		UpdateWorkshopQueue = WorkQueue,
		EditWorkshopRepeat = Repeat,
		WorkshopRepeatQueue = Repeat,
		EditWorkshopSkill = WorkerSkill,
		WorkshopWorkingSkill = WorkerSkill,
		EquipmentToggle = Inventory,
		/// <summary>
		/// A member appended here without a value would take Inventory + 1, which is
		/// PauseSimulation's 28, so give new commands explicit numbers.
		/// </summary>
		UseItem = Inventory,
	}
}
