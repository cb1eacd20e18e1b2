namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// Serialised by number, so inserting or reordering members changes the meaning of stored or
    /// sent commands.
    /// </summary>
    [ProtoContract]
    public enum JobCommandId
	{
		Mine,
		JobVolume,
		Build,
		RemoveJobs,
		Toggle,
		Stairs,
		/// <summary>
		/// Kept as a placeholder so that the members after it keep their numbers.
		/// </summary>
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
	}
}
