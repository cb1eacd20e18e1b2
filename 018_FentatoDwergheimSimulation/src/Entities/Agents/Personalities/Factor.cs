namespace Fentato.Dwergheim.Simulation.Entities.Agents.Personalities
{
	/// <summary>
	/// Personality factors; Count is not a factor and holds how many there are, so it must stay
	/// last.
	/// </summary>
	internal enum Factor
	{
        Extraversion,//v
        Agreeableness,//a
        Conscientiousness,//c
        Stability,//s
        Openness,//o
        Count
	}
}
