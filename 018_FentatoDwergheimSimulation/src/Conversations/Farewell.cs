/*
 * A parting statement that sets only its sound cue and otherwise relies wholly on what it inherits
 * from Statement.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Conversations
{
    class Farewell : Statement
    {
        public Farewell(Agent speaker) : base(speaker) 
        {
            Sound = "InGame/Dwerg/dwergFarewell";
        }
    }
}
