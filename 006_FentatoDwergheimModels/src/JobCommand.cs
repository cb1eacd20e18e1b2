namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// A player's order to the simulation, sent from the client to the simulation and, in a
    /// network game, to every peer, to be carried out on TickToExecuteOn.
    /// </summary>
    [ProtoContract]
    public class JobCommand
    {
        [ProtoMember(1)]
        public JobCommandId Cmd { get; set; }
        [ProtoMember(2)]
        public string TribeId { get; set; }
        [ProtoMember(3)]
        public UserToolId Tool { get; set; }
        [ProtoMember(4)]
        public ProtoLocation LocationFrom { get; set; }
        [ProtoMember(5)]
        public ProtoLocation LocationTo { get; set; }
        [ProtoMember(6)]
        public List<Provision> Provisions { get; } = new List<Provision>();
        /// <summary>
        /// Items a command names by id alone (a building, then its toggle): each one added joins
        /// Provisions as Provision.ForItem, where the simulation reads them.
        /// </summary>
        public ProvisionedItems Materials => new ProvisionedItems(Provisions);
        [ProtoMember(8)]
        public ItemState Item { get; set; }
        [ProtoMember(9)]
        public StockpileState Stockpile { get; set; }
        [ProtoMember(10)]
        public WorkshopState Workshop { get; set; }
        [ProtoMember(11)]
        public ulong TickToExecuteOn { get; set; }

        public JobCommand() { }

        /// <summary>
        /// A copy of command for the given tribe, to be carried out on the given tick. The lists
        /// are copied; the states in them are shared.
        /// </summary>
        public JobCommand(JobCommand command, string tribeId, ulong tickToExecuteOn)
        {
            Cmd = command.Cmd;
            TribeId = tribeId;
            Tool = command.Tool;
            LocationFrom = command.LocationFrom;
            LocationTo = command.LocationTo;
            Provisions.AddRange(command.Provisions);
            Item = command.Item;
            Stockpile = command.Stockpile;
            Workshop = command.Workshop;
            TickToExecuteOn = tickToExecuteOn;
        }

        public override string ToString() => $"{Cmd} {Tool} by {TribeId} on {TickToExecuteOn}";
    }
}
