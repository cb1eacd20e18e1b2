/*
 * Holds the saved settings of one placed workshop, which protobuf-net writes and reads by the
 * numbers on its members. Create gives a new workshop its defaults and turns the two corner
 * Locations into ProtoLocations. The fuel count starts at zero, RepeatQueue starts false and the
 * queue starts empty.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class WorkshopState
    {
        [ProtoMember(1)]
        public ThingId Id { get; set; }
        [ProtoMember(2)]
        public string Guid { get; set; }
        [ProtoMember(3)]
        public string TribeId { get; set; }
        [ProtoMember(4)]
        public string Name { get; set; }
        [ProtoMember(5)]
        public ProtoLocation From { get; set; }
        [ProtoMember(6)]
        public ProtoLocation To { get; set; }
        [ProtoMember(7)]
        public int Fuel { get; set; }
        [ProtoMember(8)]
        public StockpilePriority Priority { get; set; }
        [ProtoMember(9)]
        public SkillLevel MinWorkerSkill { get; set; }
        [ProtoMember(10)]
        public SkillLevel MaxWorkerSkill { get; set; }
        [ProtoMember(11)]
        public bool RepeatQueue { get; set; }
        [ProtoMember(12)]
        public bool IsEnabled { get; set; }
        /// <summary>
        /// This list has no setter and exists from construction. Deserializing adds the saved
        /// orders to it, so a workshop with no orders reads back as an empty list rather than null.
        /// </summary>
        [ProtoMember(13)]
        public List<WorkshopQueueItem> WorkQueues { get; } = new List<WorkshopQueueItem>();

        /// <summary>
        /// A new, enabled workshop of normal priority open to workers of any skill.
        /// </summary>
        public static WorkshopState Create(string guid, string tribeId, ThingId workshop, string name, Location from, Location to)
        {
            return new WorkshopState
            {
                Id = workshop,
                Guid = guid,
                TribeId = tribeId,
                Name = name,
                From = new ProtoLocation(from),
                To = new ProtoLocation(to),
                Priority = StockpilePriority.Normal,
                MinWorkerSkill = SkillLevel.Poor,
                MaxWorkerSkill = SkillLevel.Legendary,
                IsEnabled = true
            };
        }
    }
}
