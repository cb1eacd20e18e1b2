using System.Collections.Generic;

namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// A heading of the credits, with the people who have a link and the plain names under it.
    /// </summary>
    public class CreditGroup
    {
        public string Title { get; set; } = "";
        public List<PersonLink> PeopleLinks { get; set; } = new List<PersonLink>();
        public List<string> People { get; set; } = new List<string>();
    }
}
