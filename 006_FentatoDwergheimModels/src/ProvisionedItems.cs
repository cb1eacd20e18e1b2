namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Adds items named by id to a list of provisions, one Provision.ForItem each.
    /// </summary>
    public readonly struct ProvisionedItems
    {
        private readonly List<Provision> provisions;

        public ProvisionedItems(List<Provision> provisions)
        {
            this.provisions = provisions;
        }

        public void Add(ThingId item) => provisions.Add(Provision.ForItem(item));
    }
}
