/*
 * Maps each impedance measurement mode to a singleton mapper object. The static constructor
 * creates twenty mappers, one for each mode, storing each in its public field and in a lookup
 * table, and GetMapper finds a mapper by comparing a mode descriptor with each entry. Every
 * subclass supplies, for its two measured quantities A and B, the labels, the get and set of names
 * on a CmuImpedanceModeSetting, the units, the ranges and the data decoders. Labels, Range and
 * Ranges hold the shared constants those subclasses draw on.
 */
using System;
using System.Collections.Generic;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.DataModels;
using EM = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ImpedanceMode;


namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    internal abstract class ImpedanceModeMapper
    {
        public static readonly ImpedanceModeMapper RX;
        public static readonly ImpedanceModeMapper GB;
        public static readonly ImpedanceModeMapper ZTh;
        public static readonly ImpedanceModeMapper ZThDeg;
        public static readonly ImpedanceModeMapper YTh;
        public static readonly ImpedanceModeMapper YThDeg;
        public static readonly ImpedanceModeMapper CpG;
        public static readonly ImpedanceModeMapper CpD;
        public static readonly ImpedanceModeMapper CpQ;
        public static readonly ImpedanceModeMapper CpRp;
        public static readonly ImpedanceModeMapper CsRs;
        public static readonly ImpedanceModeMapper CsD;
        public static readonly ImpedanceModeMapper CsQ;
        public static readonly ImpedanceModeMapper LpG;
        public static readonly ImpedanceModeMapper LpD;
        public static readonly ImpedanceModeMapper LpQ;
        public static readonly ImpedanceModeMapper LpRp;
        public static readonly ImpedanceModeMapper LsRs;
        public static readonly ImpedanceModeMapper LsD;
        public static readonly ImpedanceModeMapper LsQ;

        /// <summary>
        /// Ordered table of mode and mapper pairs searched by GetMapper; its entries are the same
        /// instances as the public fields.
        /// </summary>
        private static readonly KeyValuePair<EM, ImpedanceModeMapper>[] modeMaps;


        #region mapper
        static ImpedanceModeMapper()
        {
            // Each entry assigns its public field inline, so all twenty fields and the table are
            // filled in one pass and the table holds those same instances. Adding a mode needs
            // both a new field and a new entry here, or GetMapper cannot find it.
            KeyValuePair<EM, ImpedanceModeMapper>[] maps = 
            {
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.RX,     RX     = new RXImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.GB,     GB     = new GBImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.ZTh,    ZTh    = new ZThImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.ZThDeg, ZThDeg = new ZThDegImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.YTh,    YTh    = new YThImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.YThDeg, YThDeg = new YThDegImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.CpG,    CpG    = new CpGImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.CpD,    CpD    = new CpDImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.CpQ,    CpQ    = new CpQImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.CpRp,   CpRp   = new CpRpImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.CsRs,   CsRs   = new CsRsImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.CsD,    CsD    = new CsDImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.CsQ,    CsQ    = new CsQImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.LpG,    LpG    = new LpGImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.LpD,    LpD    = new LpDImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.LpQ,    LpQ    = new LpQImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.LpRp,   LpRp   = new LpRpImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.LsRs,   LsRs   = new LsRsImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.LsD,    LsD    = new LsDImpedanceModeMapper()),
                new KeyValuePair<EM, ImpedanceModeMapper>(EM.LsQ,    LsQ    = new LsQImpedanceModeMapper())
            };

            modeMaps = maps;
        }

        public static ImpedanceModeMapper GetMapper(IDescriptor mode)
        {
            // Linear search in table order; the first entry whose key descriptor compares equal
            // wins. For example, a CsD descriptor is checked against RX, GB and the other entries
            // in order and matches at the twelfth, returning the CsD mapper.
            for (int i = 0; i < modeMaps.Length; i++)
            {
                KeyValuePair<EM, ImpedanceModeMapper> map = modeMaps[i];

                // The mode is cast to IComparable, so a descriptor that does not implement it
                // throws InvalidCastException.
                if (((IComparable)mode).CompareTo(map.Key.Descriptor) == 0)
                {
                    return map.Value;
                }
            }

            // Reached when no entry matches; the ArgumentException carries no message or parameter
            // name.
            throw new System.ArgumentException();
        }
        #endregion mapper


        #region constructor
        /// <summary>
        /// Protected so that instances come only from subclasses; the twenty created in the static
        /// constructor are shared by all callers.
        /// </summary>
        protected ImpedanceModeMapper()
        {
        }
        #endregion constructor


        #region GetXxxDescriptor

        /// <summary>
        /// Display labels for the two measured quantities, for example RLabel and XLabel for the
        /// R-X mode.
        /// </summary>
        public abstract string MeasLabelA { get; }
        public abstract string MeasLabelB { get; }

        /// <summary>
        /// Read and write the names of quantities A and B on the given setting, letting each mode
        /// pick the matching setting member.
        /// </summary>
        public abstract string GetMeasNameA(CmuImpedanceModeSetting setting);
        public abstract void   SetMeasNameA(CmuImpedanceModeSetting setting, string name);
        public abstract string GetMeasNameB(CmuImpedanceModeSetting setting);
        public abstract void   SetMeasNameB(CmuImpedanceModeSetting setting, string name);

        public abstract PhysicalUnit MeasUnitA { get; }
        public abstract PhysicalUnit MeasUntiB { get; }

        public abstract QualifiedDoubleRange MeasRangeA { get; }
        public abstract QualifiedDoubleRange MeasRangeB { get; }

        /// <summary>
        /// Builds the decoder for quantity A, using getFrequency to find the frequency of each
        /// datum; the second overload also takes a compensator.
        /// </summary>
        public abstract ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency);
        public abstract ChannelDataDecoder CreateMeasADataDecorder(DatumDescriptor dscr, CmuCmDataConverter.GetFrequency getFrequency, IImpedanceCompensator compensator);
        /// <summary>
        /// The decoder for quantity B takes a whole CmuCmDataConverter instead of a frequency
        /// delegate.
        /// </summary>
        public abstract ChannelDataDecoder CreateMeasBDataDecorder(DatumDescriptor dscr, CmuCmDataConverter converter);
        #endregion GetXxxDescriptor


        #region protected members
        /// <summary>
        /// Shared label text for the quantities, one constant each for R, X, G, B, Z, Y, Th, C, L,
        /// D and Q.
        /// </summary>
        protected class Labels
        {
            #region R
            public static readonly string RLabel  = "R Name :";
            #endregion R

            #region X
            public static readonly string XLabel  = "X Name :";
            #endregion X

            #region G
            public static readonly string GLabel  = "G Name :";
            #endregion G

            #region B
            public static readonly string BLabel  = "B Name :";
            #endregion B

            #region Z
            public static readonly string ZLabel  = "Z Name :";
            #endregion Z

            #region Y
            public static readonly string YLabel  = "Y Name :";
            #endregion Y

            #region Th
            public static readonly string ThLabel = "Th Name :";
            #endregion Th

            #region C
            public static readonly string CLabel  = "C Name :";
            #endregion C

            #region L
            public static readonly string LLabel  = "L Name :";
            #endregion L

            #region D
            public static readonly string DLabel  = "D Name :";
            #endregion D

            #region Q
            public static readonly string QLabel  = "Q Name :";
            #endregion Q
        }

        protected class Range
        {
            private double max;
            private double min;

            /// <summary>
            /// Takes the maximum first and the minimum second, which is the reverse of the usual
            /// order, so new Range(180, -180) means -180 to 180.
            /// </summary>
            public Range(double max, double min)
            {
                this.max = max;
                this.min = min;                
            }

            public double Max { get { return this.max; } }
            public double Min { get { return this.min; } }
        }

        protected class Ranges
        {
            #region R
            /// <summary>
            /// Fixed default bounds for each quantity; every range except ThRange and ThDegRange
            /// has a minimum of zero.
            /// </summary>
            public static readonly Range RRange  = new Range(10000, 0);
            #endregion R
            #region X
            public static readonly Range XRange  = new Range(10000, 0);
            #endregion X
            #region G
            public static readonly Range GRange  = new Range(1e-3, 0);
            #endregion G
            #region B
            public static readonly Range BRange  = new Range(1e-3, 0);
            #endregion B
            #region Z
            public static readonly Range ZRange  = new Range(1e+9, 0);
            #endregion Z
            #region Y
            public static readonly Range YRange  = new Range(1.0, 0);   
            #endregion Y
            #region Th
            /// <summary>
            /// Spans -π to π, the radian counterpart of ThDegRange's -180 to 180.
            /// </summary>
            public static readonly Range ThRange = new Range(3.141592653589793, -3.141592653589793);
            #endregion Th
            #region ThDeg
            public static readonly Range ThDegRange = new Range(180, -180);
            #endregion ThDeg
            #region C
            public static readonly Range CRange  = new Range(1e-10, 0);
            #endregion C
            #region L
            public static readonly Range LRange  = new Range(1e-3, 0);
            #endregion L
            #region D
            public static readonly Range DRange  = new Range(0.1, 0);
            #endregion D
            #region Q
            public static readonly Range QRange  = new Range(1e+3, 0);
            #endregion Q
        }
        #endregion protected members
    }
}
