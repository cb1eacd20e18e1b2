/*
 * Builds the detail lines shown for a chosen user tool. ForTool starts an empty result and fills
 * Details in place according to the tool. Build and workshop tools count the provisions their
 * building templates are built from, plough lists facts from the seed's plant template, stockpile
 * adds the material name, and any other tool leaves Details empty. Equality compares tool,
 * building and the detail lines in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class ToolInformation: IEquatable<ToolInformation>
    {        
        public readonly UserToolId Tool;
        public readonly ThingId Building;
        public readonly List<string> Details;

        public static ToolInformation ForTool(UserToolId toolId, ThingId building, ThingId material)
        {
            ToolInformation result = new ToolInformation(toolId, building);
            switch (toolId)
            {
                // The Add helpers change result and also return it; the returned value is ignored
                // here.
                case UserToolId.Build: AddBuildingInformation(building, material, result); break;
                case UserToolId.Plough: AddPloughFieldInformation(material, result); break;
                case UserToolId.Workshop: AddWorkshopInformation(building, material, result); break;
                case UserToolId.Stockpile: result.Details.Add(Words.NameOf(material)); break;
            }
                
            return result;
        }

        private static ToolInformation AddBuildingInformation(ThingId building, ThingId material, ToolInformation result)
        {
            // The keys are each provision's text for this material, so provisions that render the
            // same way merge into one counted entry.
            var provisionCounts = new Dictionary<string, (Provision, int)>();
            AddProvisionCountsForBuilding(building, material, provisionCounts);

            AddDetailsForProvisionCounts(material, result, provisionCounts);
            return result;
        }

        private static void AddDetailsForProvisionCounts(
            ThingId material,
            ToolInformation result,
            Dictionary<string, (Provision, int)> provisionCounts
            )
        {
            foreach (var pair in provisionCounts)
            {
                Provision provision = pair.Value.Item1;
                int count = pair.Value.Item2;
                // Re-renders the first provision stored under each key. A count above one appends
                // a multiplier, so text T seen twice becomes "T x2".
                string candidate = provision.ToStringWith(material);
                if (count > 1)
                {
                    candidate = $"{candidate} x{count}";
                }
                result.Details.Add(candidate);
            }
        }

        private static void AddProvisionCountsForBuilding(
            ThingId building,
            ThingId material,
            Dictionary<string, (Provision, int)> provisionCounts
        ) {
            // The template is indexed directly here, unlike the TryGetValue used for plant
            // templates.
            var template = BuildingTemplate.Templates[building];
            
            foreach (Provision provision in template.BuiltFrom)
            {
                string candidate = provision.ToStringWith(material);
                if (provisionCounts.TryGetValue(candidate, out var count))
                {
                    // Keeps the first provision seen for this text and only raises its count.
                    provisionCounts[candidate] = (count.Item1, count.Item2 + 1);
                }
                else
                {
                    provisionCounts[candidate] = (provision, 1);
                }
            }
        }
        
        private static ToolInformation AddWorkshopInformation(ThingId workshopType, ThingId material, ToolInformation result)
        {
            var template = WorkshopTemplate.Templates[workshopType];
            // One dictionary is shared across all the workshop's buildings, so identical
            // provisions from different buildings merge into one count.
            var provisionCounts = new Dictionary<string, (Provision, int)>();
            
            foreach (ThingId building in template.Buildings)
            {
                AddProvisionCountsForBuilding(building, material, provisionCounts);
                // ExactPlank's provisions are added once per building, so a workshop with three
                // buildings counts each of them three times.
                AddProvisionCountsForBuilding(ThingId.ExactPlank, material, provisionCounts);
            }

            AddDetailsForProvisionCounts(material, result, provisionCounts);
            // Caps the list at six lines. With 9 details, RemoveRange(6, 3) keeps the first six,
            // and exactly 6 details are left as they are.
            if (result.Details.Count >= 7)
            {
                result.Details.RemoveRange(6, result.Details.Count - 6);
            }

            return result;
        }
        
        private static ToolInformation AddPloughFieldInformation(ThingId seedMaterial, ToolInformation result)
        {
            // The seed's plural name is added even when no plant template exists, and then it is
            // the only line.
            result.Details.Add(Words.PluralOf(seedMaterial));
            if (PlantTemplate.Templates.TryGetValue(seedMaterial, out PlantTemplate template))
            {
                result.Details.Add($"Grow Temperature: {template.MinGrowingTemperature}-{template.MaxGrowingTemperature}C");
                // A positive fruit ripening age is shown in parentheses after the maturation age;
                // a value of zero or less shows the maturation age alone.
                if (template.FruitRipeningAge > 0)
                {
                    result.Details.Add($"Maturity: {template.MaturationAge} ({template.FruitRipeningAge}) days");
                }
                else
                {
                    result.Details.Add($"Maturity: {template.MaturationAge} days");
                }
                result.Details.Add("Minimum Fertility: " + Words.SoilFertility(template.MinimumSoilFertility));
                result.Details.Add("Disease Resistance: " + Words.PlantDiseaseResistance(template.DiseaseResistance));
            }
            return result;
        }
        
        public ToolInformation(UserToolId tool): this(tool, ThingId.None){}
        public ToolInformation(UserToolId tool, ThingId building): this(tool, building, new List<string>()){}
        public ToolInformation(UserToolId tool, ThingId building, List<string> details)
        {
            Tool = tool;
            Building = building;
            Details = details;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ToolInformation);
        }

        public bool Equals(ToolInformation other)
        {
            // A null argument, or one of another type reaching here as null through
            // Equals(object), compares unequal.
            return other != null &&
                   Tool == other.Tool &&
                   Building == other.Building &&
                   Details.SequenceEqual(other.Details);
        }
    }
}
