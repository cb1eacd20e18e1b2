using System.Collections.Generic;

namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// The credits read from Content/Credits.json, one group per heading.
    /// </summary>
    public class Credits
    {
        public List<CreditGroup> CreditGroups { get; set; } = new List<CreditGroup>();
    }
}
