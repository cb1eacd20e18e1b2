using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// What a change in a relationship is put down to, for the things said in conversation.
    /// </summary>
    internal static class Topics
    {
        internal const ThingId Insults = ThingId.Insulted;
        internal const ThingId Joking = ThingId.Joke;
        internal const ThingId Jokes = ThingId.BadJoke;
        internal const ThingId Mocking = ThingId.Mocked;
        internal const ThingId Opinions = ThingId.Disagreement;
        internal const ThingId Agreement = ThingId.Agreement;
        internal const ThingId Sympathy = ThingId.Sympathy;
        internal const ThingId Thanks = ThingId.Thanks;
        internal const ThingId PraiseThis = ThingId.Compliment;
        internal const ThingId Scowling = ThingId.Scowl;
    }
}
