/*
 * Extends UhcuImDataDecoder with a required SmuIOffsetInfo and refuses the 4-byte binary format,
 * while 8-byte values come from the base decoder unchanged.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    public class UhcuImAdjustedDataDecoder : UhcuImDataDecoder {
        SmuIOffsetInfo offsetInfo;

        public UhcuImAdjustedDataDecoder(DatumDescriptor datumDscr) : this (datumDscr, new SmuIOffsetInfo()) {}

        public UhcuImAdjustedDataDecoder(DatumDescriptor datumDscr, SmuIOffsetInfo offsetInfo) : base(datumDscr) {
            // A null offsetInfo throws here; the one-argument constructor supplies a new
            // SmuIOffsetInfo instead.
            Throw.ForNull(offsetInfo);
            this.offsetInfo = offsetInfo;
        }

        public override IQualifiedDouble Decode(DataFmtXBin4B data) {
            // Always throws, so only DataFmt1XBin8B data can be decoded through this class.
            throw new NotSupportedException();
        }

        protected override IQualifiedDouble CreateValue(DataFmt1XBin8B data, ValidityQualifier validity) {
            return base.CreateValue(data, validity);
        }
    }
}
