/*
 * Limits for MfCmu sources: there is only the Vs25V voltage range, and seven fixed typical source
 * values from -25 to 25.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using DataModels;
    using ServiceInterface;
    using Intrinsics;
    public class MfCmuTraits : CmuTraits {
        /// <summary>
        /// Created once in the static constructor; GetTypicalSources returns this same array to
        /// every caller.
        /// </summary>
        private readonly static IQualifiedDouble[] typicalSources;
        static MfCmuTraits() {
            typicalSources = new IQualifiedDouble[] {
                new FullScaleQualifiedDouble(-25),
                new FullScaleQualifiedDouble(-10),
                new FullScaleQualifiedDouble(-1),
                new FullScaleQualifiedDouble(0),
                new FullScaleQualifiedDouble(1),
                new FullScaleQualifiedDouble(10),
                new FullScaleQualifiedDouble(25)
            };
        }
        public override CmuQualifier Qualifier {
            get { return new MfCmuQualifier(); }
        }
        /// <summary>
        /// Vs25V is the only range; a source with an absolute value above Vs25V.AbsMaxValue, of
        /// either sign, throws ArgumentOutOfRangeException.
        /// </summary>
        public override CmuVsRange GetVsRange(double source) {
            var range = CmuVsRange.Vs25V;
            if (range.AbsMaxValue >= System.Math.Abs(source)) {
                return range;
            }
            throw new System.ArgumentOutOfRangeException();
        }
        public override double GetMaxVs() {
            return CmuVsRange.Vs25V.AbsMaxValue;
        }
        public override IQualifiedDouble[] GetTypicalSources() {
            return MfCmuTraits.typicalSources;
        }
    }
}
