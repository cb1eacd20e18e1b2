using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// One way of striking with a weapon: the damage it does and the words for it in both
    /// fighters' stories ("Stabbed Brin", "Brin stabbed me").
    /// </summary>
    internal class WeaponAttackStyle
    {
        internal readonly DamageType DamageType;
        private readonly string verb;

        internal WeaponAttackStyle(DamageType damageType, string verb)
        {
            DamageType = damageType;
            this.verb = verb;
        }

        internal string AttackDescription(string victimName) => char.ToUpper(verb[0]) + verb.Substring(1) + " " + victimName;

        internal string DefenceDescription(string attackerName) => attackerName + " " + verb + " me";
    }
}
