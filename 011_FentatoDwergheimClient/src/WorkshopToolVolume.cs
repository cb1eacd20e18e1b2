/*
 * Tool volume for placing a workshop that asks the template for each cell's tile based on its
 * place between From and To; the base gets the template's first tile, or the default tile when the
 * template has none.
 */
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Client
{
    class WorkshopToolVolume : ToolVolume
    {
        private readonly WorkshopTemplate template;
        
        public WorkshopToolVolume(Location from, ThingId workshopType, WorkshopTemplate template) :
            base(from, template.Tiles.FirstOrDefault(), UserToolId.WorkshopBuild, workshopType)
        {
            this.template = template;
        }

        public override Tile DrawTileAt(Location location)
        {
            return template.TileForLocationInVolume(From, To, location);
        }
    }
}
