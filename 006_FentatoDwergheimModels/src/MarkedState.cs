/*
 * Holds two lists of tribe mark states for protobuf serialization, kept apart on the wire by
 * member numbers 1 and 2.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class MarkedState
    {
        [ProtoMember(1)]
        public List<TribeMarksState> TribeMarks { get; } = new List<TribeMarksState>();
        [ProtoMember(2)]
        public List<TribeMarksState> SavedTribeMarks { get; } = new List<TribeMarksState>();
    }
}
