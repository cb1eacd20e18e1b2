/*
 * A protobuf key binding for one command that can be cloned and compared by value. The shorter
 * constructors fill any key not given with code zero and empty text. Equals compares all five
 * fields, while the hash uses only the command and the two codes, so equal maps always hash alike.
 */
namespace Fentato.Dwergheim.Models
{
    using System;

    using ProtoBuf;

    /// <summary>
    /// The keys bound to a keyboard command: each key is a key code with modifier bits, zero when
    /// unbound, with the text shown for it.
    /// </summary>
    [ProtoContract]
    public class KeyCommandMap : ICloneable, IEquatable<KeyCommandMap>
    {
        /// <summary>
        /// Tags 1 to 5 fix the wire layout; renumbering them stops data already written from
        /// reading back.
        /// </summary>
        [ProtoMember(1)]
        public KeyboardCommand Command { get; set; }
        [ProtoMember(2)]
        public uint PrimaryKey { get; set; }
        [ProtoMember(3)]
        public string PrimaryKeyString { get; set; }
        [ProtoMember(4)]
        public uint SecondaryKey { get; set; }
        [ProtoMember(5)]
        public string SecondaryKeyString { get; set; }

        public KeyCommandMap() { }

        /// <summary>
        /// A command with no keys bound: both codes zero, both texts empty.
        /// </summary>
        public KeyCommandMap(KeyboardCommand command) : this(command, 0, "") { }

        public KeyCommandMap(KeyboardCommand command, uint primaryKey, string primaryKeyString) : this(command, primaryKey, primaryKeyString, 0, "") { }

        public KeyCommandMap(KeyboardCommand command, uint primaryKey, string primaryKeyString, uint secondaryKey, string secondaryKeyString)
        {
            Command = command;
            PrimaryKey = primaryKey;
            PrimaryKeyString = primaryKeyString;
            SecondaryKey = secondaryKey;
            SecondaryKeyString = secondaryKeyString;
        }

        /// <summary>
        /// A shallow copy, but the fields are an enum, two numbers and two strings, so the copy
        /// shares nothing that can change.
        /// </summary>
        public object Clone() => MemberwiseClone();

        public bool Equals(KeyCommandMap other)
        {
            // A null other is unequal; the strings compare by value.
            return other != null && Command == other.Command && PrimaryKey == other.PrimaryKey && SecondaryKey == other.SecondaryKey
                && PrimaryKeyString == other.PrimaryKeyString && SecondaryKeyString == other.SecondaryKeyString;
        }

        public override bool Equals(object obj) => Equals(obj as KeyCommandMap);

        /// <summary>
        /// Leaves out the two texts: maps that differ only in text share a hash, and Equals then
        /// tells them apart.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Command, PrimaryKey, SecondaryKey);

        public override string ToString() => $"{Command}: {PrimaryKeyString} {SecondaryKeyString}";
    }
}
