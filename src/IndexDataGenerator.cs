/*
 * Produces a running integer sequence as qualified values. The constructor seeds a counter from
 * the rounded minimum of the descriptor's range, and each Generate call returns the counter and
 * then advances it.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class IndexDataGenerator : ChannelDataGenerator
    {
        public IndexDataGenerator()
            : this(CreateDatum("Index", 1, 2))
        { }

        public IndexDataGenerator(DatumDescriptor datumDscr)
            : base(datumDscr)
        {
            // Math.Round decides the first value, so a minimum of 1.6 starts at 2. The range
            // maximum is never read, so the generated values keep rising past it.
            index = (int)Math.Round(((QualifiedDoubleRangeBase)datumDscr.Range).MinValue.Value);
        }

        public override DataModels.IQualifiedDouble Generate()
        {
            // Post-increment returns the current value first, so the default "Index" datum yields
            // 1, then 2, then 3.
            return new QualifiedDouble(index++, int.MaxValue, 1, validity);
        }

        public static DatumDescriptor CreateDatum(String name, Int32 minimum, Int32 maximum)
        {
            var range = new QualifiedDoubleRange(new IntegralQualifiedDouble(minimum), new IntegralQualifiedDouble(maximum));
            return new DatumDescriptor(name, null, PhysicalUnit.None, range);
        }

        private Int32 index;
        private static readonly ValidValidityQualifier validity = new ValidValidityQualifier();
    }
}
