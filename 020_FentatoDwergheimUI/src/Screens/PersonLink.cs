namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// A credited name with a link, shown under the name by its title and opened in the browser.
    /// </summary>
    public class PersonLink
    {
        public string Name { get; set; } = "";
        public string LinkTitle { get; set; } = "";
        public string Link { get; set; } = "";
    }
}
