namespace Fentato.Dwergheim.Shared
{
	/// <summary>
	/// Job icon shown over an agent or tile; the order sets the int values, so append new entries
	/// at the end.
	/// </summary>
	public enum JobIndicatorId: int
	{
		Idle,
		Mine,
		BuildWall,
		BuildFloor,
		BuildDoor,
		Stairs,
		Harvest,
		Move,
		Stockpile,
		Farm,
		Social,
		Eat,
		Drink,
		Melee,
		Sleep,
		SowSeeds,
		Craft,
		Stoke,
		Build,
		Butcher,
		SocialInsult,
		SocialLove,
		Flee
	}
}
