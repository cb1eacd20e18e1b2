/*
 * Story selection callback reporting a chosen event's location; it extends a calendar callback
 * reporting a selected date.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.UI
{
    internal interface StoryDelegate : CalendarDelegate
    {
        void DidSelectStoryEvent(Location storyEventLocation);
    }

    internal interface CalendarDelegate
    {
        void DidSelectDate(DwergDate date);
    }
}
