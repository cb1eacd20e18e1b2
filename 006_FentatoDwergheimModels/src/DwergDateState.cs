namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class DwergDateState
    {
        [ProtoMember(1)]
        public int Day { get; set; }
        [ProtoMember(2)]
        public int Season { get; set; }
        [ProtoMember(3)]
        public int Year { get; set; }

        /// <summary>
        /// The first day (days count from 1) of the first season of year zero; a new instance each
        /// time.
        /// </summary>
        public static DwergDateState Zero => new DwergDateState { Day = 1 };
    }
}
