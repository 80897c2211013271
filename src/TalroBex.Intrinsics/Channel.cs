using System;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics
{
    /// <summary>
    /// A channel number as commands take it: the slot number (1 to 10) for a one-channel module, or
    /// slot * 100 + sub-slot (101, 102...) for a two-channel module; Null (0) for none; -1 to -10
    /// (Null1 to Null10) for the placeholder slots of ModuleSlot.NullEnumerate.
    /// </summary>
    public class Channel : MbrIntegralAsciiCommandParameter, IChannel, IComparable<Channel>
    {
        private Channel(int code) : base(code, code <= 0 ? "Null" + (code == 0 ? "" : (-code).ToString()) : "Ch" + code)
        {
        }

        public static Channel Null
        {
            get { return nul; }
        }

        public int Number
        {
            get { return Code; }
        }

        public int CompareTo(Channel other)
        {
            return CompareTo((object)other);
        }

        /// <summary>The channel of the given number.</summary>
        public static Channel Decode(int code)
        {
            int slot = code >= 100 ? code / 100 : code;
            int sub = code >= 100 ? code % 100 : 0;
            if (code < 0 || slot > 10 || sub > 2 || (code >= 100 && sub == 0))
                throw new ArgumentException("No channel has the number " + code + ".", "code");
            return code == 0 ? nul : new Channel(code);
        }

        /// <summary>The channel of a module slot and sub-slot.</summary>
        public static Channel FromSlot(ModuleSlot slot, ModuleSubSlot subSlot)
        {
            if (slot.Number <= 0) return slot.Number == 0 ? nul : new Channel(slot.Number);
            return Decode(subSlot.Code == 0 ? slot.Number : slot.Number * 100 + subSlot.Code);
        }

        private static readonly Channel nul = new Channel(0);
    }
}
