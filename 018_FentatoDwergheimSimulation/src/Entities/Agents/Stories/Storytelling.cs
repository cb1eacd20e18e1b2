using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories
{
    /// <summary>
    /// A model representing a character's journey through the game. All characters have a story
    /// that the player can see, but some characters will have their own 'special' days which the
    /// player can access if they are in a position to trigger them. Some characters will also have
    /// their 'special' events happen automatically without prompting.
    /// <para />
    /// In almost all cases, only 1 model will be visible, i.e. the model relating to the date
    /// which has just passed on game time. However, there are some exceptions. Firstly, if the
    /// day has just been invalidated by world/story events. In this case, the story will speak of
    /// two days at once. Produce a new story along the lines of "I awoke sick in my long berth by
    /// the southern shore...", "...Next morning, Oedmund found me ...". A similar line way of thinking
    /// should be taken for an un-invalidated day which spanned time (such as a battle day).
    /// <para />
    /// The final exception is when the player is capable of instigating an event (like a long hunt)
    /// but hasn't done it yet. So what would otherwise be a page of "Erik went hunting..." becomes
    /// "... Today is the day I would like to go hunting ...". Similarly with avoidance.
    /// <para />
    /// If the player performs an event of the day which is different to the character's story (e.g.
    /// they want a wedding day, but instead they buy a car) then the story will change to the car in
    /// the first instance but the next story will go back to the normal one (with the wedding).
    /// </summary>
    interface Storytelling
    {
        /// <summary>
        /// The year the character is deemed to be in currently.
        /// </summary>
        int CurrentYear { get; }

        /// <summary>
        /// Updates the story of this character, and changes the display model if this story has
        /// changed from what it previously was.
        /// </summary>
        void Update(FixedPoint deltaSeconds);

        /// <summary>
        /// Adds a story event.
        /// </summary>
        void AddEvent(StoryEvent storyEvent);

        /// <summary>
        /// Returns the current display model of this story.
        /// </summary>
        StoryDisplay DisplayModel();

        /// <summary>
        /// Shows the story for a chosen date instead of the day that has just passed.
        /// </summary>
        StoryDisplay DisplayModel(DwergDate displayDate);

        /// <summary>
        /// Score of this story, i.e. what page it plays on (story progress)
        /// </summary>
        StoryState State(ThingId agentId);
    }
}
