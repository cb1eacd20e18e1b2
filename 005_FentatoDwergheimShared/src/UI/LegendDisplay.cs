/*
 * Gathers everything a legend panel shows about one agent: an id, a name, a title and one display
 * object for each section, from needs and relationships to health and inventory. The parameterless
 * constructor builds a blank legend from each section's own default. Equals walks the fields in a
 * fixed order and stops at the first mismatch, leaving each section to decide how it compares
 * itself.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class LegendDisplay : System.IEquatable<LegendDisplay>
    {
        public readonly ThingId AgentId;
        public readonly string Name;
        public readonly string Title;
        public readonly NeedsDisplay Needs;
        public readonly ResponsibilitiesDisplay Responsibilities;
        public readonly RelationshipsDisplay Relationships;
        public readonly SkillsDisplay Skills;
        public readonly CharacteristicsDisplay Characteristics;
        public readonly KnowledgeDisplay Knowledge;
        public readonly PreferencesDisplay Preferences;
        public readonly StoryDisplay Story;
        public readonly PersonalityDisplay Personality;
        public readonly HealthDisplay Health;
        public readonly InventoryDisplay Inventory;
        
        /// <summary>
        /// The literal 0 is accepted as the ThingId, so the blank legend carries id 0 with empty
        /// name and title. Each section default is a fresh object, so two blank legends share no
        /// section instances.
        /// </summary>
        public LegendDisplay() : this(0, "", "", 
            new NeedsDisplay(), 
            new ResponsibilitiesDisplay(),
            new RelationshipsDisplay(),
            new SkillsDisplay(),
            new CharacteristicsDisplay(),
            new KnowledgeDisplay(),
            new PreferencesDisplay(),
            new StoryDisplay(),
            new PersonalityDisplay(),
            new HealthDisplay(),
            new InventoryDisplay())
        {
        }

        public LegendDisplay(
            ThingId agentId, 
            string name,
            string title,
            NeedsDisplay needs,
            ResponsibilitiesDisplay responsibilities,
            RelationshipsDisplay relationships,
            SkillsDisplay skills,
            CharacteristicsDisplay characteristics,
            KnowledgeDisplay knowledge,
            PreferencesDisplay preferences,
            StoryDisplay story,
            PersonalityDisplay personality,
            HealthDisplay health,
            InventoryDisplay inventory)
        {
            AgentId = agentId;
            Name = name;
            Title = title;
            Needs = needs;
            Responsibilities = responsibilities;
            Relationships = relationships;
            Skills = skills;
            Characteristics = characteristics;
            Knowledge = knowledge;
            Preferences = preferences;
            Story = story;
            Personality = personality;
            Health = health;
            Inventory = inventory;
        }

        public bool Equals(LegendDisplay other)
        {
            // The id and the two strings are checked first, so most differing agents are rejected
            // before any section list is walked. Other and this object's sections must not be
            // null, because each section's Equals is called on this object's member with the
            // other's member as its argument.
            return AgentId == other.AgentId
                   && Name == other.Name
                   && Title == other.Title
                   && Needs.Equals(other.Needs)
                   && Responsibilities.Equals(other.Responsibilities)
                   && Relationships.Equals(other.Relationships)
                   && Skills.Equals(other.Skills)
                   && Characteristics.Equals(other.Characteristics)
                   && Knowledge.Equals(other.Knowledge)
                   && Preferences.Equals(other.Preferences)
                   && Story.Equals(other.Story)
                   && Personality.Equals(other.Personality)
                   && Health.Equals(other.Health)
                   && Inventory.Equals(other.Inventory);
        }
    }
}
