/*
 * Kinds of damage numbered from None at zero; Thrust aliases Piercing.
 */
namespace Fentato.Dwergheim.Models
{
	public enum DamageType
	{
		None,
		Piercing,
		Slashing,
		Bludgeoning,
		Thrust = Piercing,
		Count
	}
}
