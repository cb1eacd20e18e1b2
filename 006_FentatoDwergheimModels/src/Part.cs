namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// One input of a recipe: the provisions any one of which will do, told apart by material or
    /// by subtype.
    /// </summary>
    public class Part
    {
        public readonly ProvisionVariant Variant;
        public readonly List<Provision> Options;

        public Part(ProvisionVariant variant, List<Provision> options)
        {
            Variant = variant;
            Options = options;
        }
    }
}
