/*
 * Holds the fixed ratings of one virtual SMU model: its source and measure rangings, the range
 * each limited-auto ranging maps to, its power-limit tables and its lists of typical values. The
 * static constructor builds every table once, and the property and method overrides hand those
 * shared tables out or pass them to SmuTraits search helpers. The I-pulse-peak base and timing
 * lookups are instead done here, by linear scans over small key/value arrays. All tables are
 * static readonly and returned by reference, so every instance and every caller sees the same
 * arrays.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using System;
    using System.Collections.Generic;
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    
    
    /// <summary>
    /// 仮想SMU(B1505A)の特性値
    /// </summary>
    public class VirtualSmuAgB1505ATraits : SmuTraits
    {
        /// <summary>
        /// These constants are used only as numbers throughout the tables, often in the other unit.
        /// For example, Is500AOfIs2000A1ppm appears as 500 V in the typical voltage lists, and
        /// Vs60VOfVs100V1ppm is read only as the first key of pulsePeakPowerRanges.
        /// </summary>
        private const double Vs60VOfVs100V1ppm = 60.0;
        private const double Vs100VOfVs100V1ppm = 100.0;
        /// <summary>
        /// Besides the typical lists, this is the key of the fifth row of iPulsePeakTimings, so 500
        /// is the upper bound of the row that yields Uhcu7500WRange.
        /// </summary>
        private const double Is500AOfIs2000A1ppm = 500.0;
        /// <summary>
        /// Gives 1500 as the first number of the fourth power row in three of the power tables and
        /// the sixth row in vPulseBasePowerRanges, between the 200 and 3000 rows.
        /// </summary>
        private const double Is1500AOfIs2000A1ppm = 1500.0;
        /// <summary>
        /// Gives 2000 as the second number of the first rows of vPulseBasePowerRanges and
        /// pulsePeakPowerRanges, and as the last key of both iPulsePeakBases and iPulsePeakTimings,
        /// so it is the largest magnitude those two scans accept.
        /// </summary>
        private const double Is2000AOfIs2000A1ppm = 2000.0;
        
        /// <summary>
        /// One shared instance, handed out by the Qualifier property; it is set in the static
        /// constructor and so is never null when read.
        /// </summary>
        private static readonly VirtualSmuQualifier qualifier;
        
        /// <summary>
        /// DC source-current rangings offered to callers; GetIsRange passes this set to
        /// SearchIsRange together with isRangeMap.
        /// </summary>
        private static readonly SmuIsRangingSet isRangings;
        
        /// <summary>
        /// Resolution table wrapped by every value that CreateAutoRangingIsValue returns; its
        /// ranges match the targets of isRangeMap one for one.
        /// </summary>
        private static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface.ResolutionTable isResolutionTable;
        
        /// <summary>
        /// Pulsed counterpart of isRangings, read by PulsedIsRangings and GetPulsedIsRange.
        /// </summary>
        private static readonly SmuIsRangingSet pulsedIsRangings;
        
        /// <summary>
        /// Pulsed counterpart of isResolutionTable, wrapped by CreateAutoRangingPulsedIsValue.
        /// </summary>
        private static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface.ResolutionTable pulsedIsResolutionTable;
        
        /// <summary>
        /// Source-voltage rangings, passed with vsRangeMap to SearchVsRange by GetVsRange.
        /// </summary>
        private static readonly SmuVsRangingSet vsRangings;
        
        /// <summary>
        /// Resolution table wrapped by every value that CreateAutoRangingVsValue returns.
        /// </summary>
        private static readonly Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface.ResolutionTable vsResolutionTable;
        
        /// <summary>
        /// Unlike the source sets, this measure set holds both limited-auto and fixed rangings.
        /// </summary>
        private static readonly SmuImRangingSet imRangings;
        
        /// <summary>
        /// Voltage measure set; like imRangings it holds both limited-auto and fixed rangings.
        /// </summary>
        private static readonly SmuVmRangingSet vmRangings;
        
        /// <summary>
        /// Read by two methods: GetIsRange for the source range and GetImFixedRanging for the fixed
        /// current measure ranging.
        /// </summary>
        private static readonly IsPair[] isRangeMap;
        
        /// <summary>
        /// Read only by GetPulsedIsRange; GetImFixedRanging does not use it.
        /// </summary>
        private static readonly IsPair[] pulsedIsRangeMap;
        
        /// <summary>
        /// Read by GetVsRange and by GetVmFixedRanging.
        /// </summary>
        private static readonly VsPair[] vsRangeMap;
        
        /// <summary>
        /// GetMaxVsFor and GetMaxIsFor pass this same table to SearchMaxVs and SearchMaxIs, so
        /// editing a row changes both limits at once.
        /// </summary>
        private static readonly PowerRange[] powerRanges;
        
        /// <summary>
        /// Read by three methods: GetMaxVPulseBaseForICompliance, GetMaxVPulseBaseForVPulsePeak and
        /// GetMaxIComplianceForVPulseBase.
        /// </summary>
        private static readonly PowerRange[] vPulseBasePowerRanges;
        
        /// <summary>
        /// Read by GetMaxIPulseBaseForVCompliance and GetMaxVComplianceForIPulseBase.
        /// </summary>
        private static readonly PowerRange[] iPulseBasePowerRanges;
        
        /// <summary>
        /// In every power table the first numbers rise from row to row.
        /// </summary>
        private static readonly PowerRange[] pulsePeakPowerRanges;
        
        /// <summary>
        /// Scanned front to back by GetMaxIPulseBaseForIPulsePeak, which returns the value of the
        /// first key not below the input. The keys must therefore stay ascending; a larger key
        /// placed earlier would hide every row after it.
        /// </summary>
        private static readonly KeyValuePair<double, double>[] iPulsePeakBases;
        
        /// <summary>
        /// Scanned front to back by SearchIPulsePeakTiming. Each row's timing applies up to its
        /// key, and the key of the row before it is returned alongside, so both the ascending order
        /// and the neighbour of each row matter.
        /// </summary>
        private static readonly KeyValuePair<double, SmuPulseTimingTraits>[] iPulsePeakTimings;
        
        /// <summary>
        /// Returned by GetTypicalISources and also by GetTypicalIPulseBases.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalISources;
        
        /// <summary>
        /// Returned by three getters: GetTypicalVSources, GetTypicalVPulseBases and
        /// GetTypicalVPulsePeaks.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalVSources;
        
        /// <summary>
        /// Returned only by GetTypicalICompliances.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalICompliances;
        
        /// <summary>
        /// Returned by GetTypicalVCompliances and by GetTypicalPulsedVCompliances.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalVCompliances;
        
        /// <summary>
        /// Returned only by GetTypicalPowerCompliances.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPowerCompliances;
        
        /// <summary>
        /// Returned only by GetTypicalIPulsePeaks.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalIPulsePeaks;
        
        /// <summary>
        /// Returned only by GetTypicalPulsedICompliances.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPulsedICompliances;
        
        /// <summary>
        /// Returned only by GetTypicalPulsedPowerCompliances.
        /// </summary>
        private static readonly IQualifiedDouble[] typicalPulsedPowerCompliances;
        
        /// <summary>
        /// Runs once per type, before the first access to any member, so all instances share these
        /// tables. Each assignment builds its own arrays, so their order here does not matter.
        /// </summary>
        static VirtualSmuAgB1505ATraits()
        {
            qualifier = new VirtualSmuQualifier();
            // Twelve entries: IsAuto plus eleven limited-auto rangings from 1 nA to 2 A. Each
            // limited-auto entry has a pair in isRangeMap, and its range is in isResolutionTable.
            isRangings = new SmuIsRangingSet(new SmuIsRanging[] {
                        SmuIsRanging.IsAuto,
                        SmuIsRanging.Is1nALimitedAuto,
                        SmuIsRanging.Is10nALimitedAuto,
                        SmuIsRanging.Is100nALimitedAuto,
                        SmuIsRanging.Is1uALimitedAuto,
                        SmuIsRanging.Is10uALimitedAuto,
                        SmuIsRanging.Is100uALimitedAuto,
                        SmuIsRanging.Is1mALimitedAuto,
                        SmuIsRanging.Is10mALimitedAuto,
                        SmuIsRanging.Is100mALimitedAuto,
                        SmuIsRanging.Is1ALimitedAuto,
                        SmuIsRanging.Is2ALimitedAuto});
            // Eleven ranges from 1 nA to 2 A, in the same order as the targets of isRangeMap.
            isResolutionTable = SmuTraits.CreateResolutionTable(new SmuIsRange[] {
                        SmuIsRange.Is1nA1ppm,
                        SmuIsRange.Is10nA1ppm,
                        SmuIsRange.Is100nA1ppm,
                        SmuIsRange.Is1uA1ppm,
                        SmuIsRange.Is10uA1ppm,
                        SmuIsRange.Is100uA1ppm,
                        SmuIsRange.Is1mA1ppm,
                        SmuIsRange.Is10mA1ppm,
                        SmuIsRange.Is100mA1ppm,
                        SmuIsRange.Is1AMax1ppm,
                        SmuIsRange.Is2AMax1ppm});
            // Fourteen entries. Compared with the DC set it drops 1 nA and adds 20 A, 40 A and
            // 2000 A, which leaves thirteen limited-auto rangings.
            pulsedIsRangings = new SmuIsRangingSet(new SmuIsRanging[] {
                        SmuIsRanging.IsAuto,
                        SmuIsRanging.Is10nALimitedAuto,
                        SmuIsRanging.Is100nALimitedAuto,
                        SmuIsRanging.Is1uALimitedAuto,
                        SmuIsRanging.Is10uALimitedAuto,
                        SmuIsRanging.Is100uALimitedAuto,
                        SmuIsRanging.Is1mALimitedAuto,
                        SmuIsRanging.Is10mALimitedAuto,
                        SmuIsRanging.Is100mALimitedAuto,
                        SmuIsRanging.Is1ALimitedAuto,
                        SmuIsRanging.Is2ALimitedAuto,
                        SmuIsRanging.Is20ALimitedAuto,
                        SmuIsRanging.Is40ALimitedAuto,
                        SmuIsRanging.Is2000ALimitedAuto});
            // Thirteen ranges from 10 nA to 2000 A, matching the targets of pulsedIsRangeMap.
            pulsedIsResolutionTable = SmuTraits.CreateResolutionTable(new SmuIsRange[] {
                        SmuIsRange.Is10nA1ppm,
                        SmuIsRange.Is100nA1ppm,
                        SmuIsRange.Is1uA1ppm,
                        SmuIsRange.Is10uA1ppm,
                        SmuIsRange.Is100uA1ppm,
                        SmuIsRange.Is1mA1ppm,
                        SmuIsRange.Is10mA1ppm,
                        SmuIsRange.Is100mA1ppm,
                        SmuIsRange.Is1AMax1ppm,
                        SmuIsRange.Is2AMax1ppm,
                        SmuIsRange.Is20AMax1ppm,
                        SmuIsRange.Is40AMax1ppm,
                        SmuIsRange.Is2000AMax1ppm});
            // Ten entries: VsAuto plus nine limited-auto rangings from 200 mV to 3 kV.
            vsRangings = new SmuVsRangingSet(new SmuVsRanging[] {
                        SmuVsRanging.VsAuto,
                        SmuVsRanging.Vs200mVLimitedAuto,
                        SmuVsRanging.Vs2VLimitedAuto,
                        SmuVsRanging.Vs20VLimitedAuto,
                        SmuVsRanging.Vs40VLimitedAuto,
                        SmuVsRanging.Vs100VLimitedAuto,
                        SmuVsRanging.Vs200VLimitedAuto,
                        SmuVsRanging.Vs500VLimitedAuto,
                        SmuVsRanging.Vs1500VLimitedAuto,
                        SmuVsRanging.Vs3kVLimitedAuto});
            // Eight ranges from 200 mV to 3 kV, matching the eight targets of vsRangeMap.
            vsResolutionTable = SmuTraits.CreateResolutionTable(new SmuVsRange[] {
                        SmuVsRange.Vs200mV1ppm,
                        SmuVsRange.Vs2V1ppm,
                        SmuVsRange.Vs20V1ppm,
                        SmuVsRange.Vs40V1ppm,
                        SmuVsRange.Vs200V1ppm,
                        SmuVsRange.Vs500V1ppm,
                        SmuVsRange.Vs1500V1ppm,
                        SmuVsRange.Vs3kV1ppm});
            // Twenty-two entries: ImAuto, ten limited-auto rangings from 1 nA to 1 A, and eleven
            // fixed rangings from 1 nA to 2 A.
            imRangings = new SmuImRangingSet(new SmuImRanging[] {
                        SmuImRanging.ImAuto,
                        SmuImRanging.Im1nALimitedAuto,
                        SmuImRanging.Im10nALimitedAuto,
                        SmuImRanging.Im100nALimitedAuto,
                        SmuImRanging.Im1uALimitedAuto,
                        SmuImRanging.Im10uALimitedAuto,
                        SmuImRanging.Im100uALimitedAuto,
                        SmuImRanging.Im1mALimitedAuto,
                        SmuImRanging.Im10mALimitedAuto,
                        SmuImRanging.Im100mALimitedAuto,
                        SmuImRanging.Im1ALimitedAuto,
                        SmuImRanging.Im1nAFixed,
                        SmuImRanging.Im10nAFixed,
                        SmuImRanging.Im100nAFixed,
                        SmuImRanging.Im1uAFixed,
                        SmuImRanging.Im10uAFixed,
                        SmuImRanging.Im100uAFixed,
                        SmuImRanging.Im1mAFixed,
                        SmuImRanging.Im10mAFixed,
                        SmuImRanging.Im100mAFixed,
                        SmuImRanging.Im1AFixed,
                        SmuImRanging.Im2AFixed});
            // Nineteen entries: VmAuto, then nine limited-auto and nine fixed rangings, each set
            // covering 200 mV to 3 kV.
            vmRangings = new SmuVmRangingSet(new SmuVmRanging[] {
                        SmuVmRanging.VmAuto,
                        SmuVmRanging.Vm200mVLimitedAuto,
                        SmuVmRanging.Vm2VLimitedAuto,
                        SmuVmRanging.Vm20VLimitedAuto,
                        SmuVmRanging.Vm40VLimitedAuto,
                        SmuVmRanging.Vm100VLimitedAuto,
                        SmuVmRanging.Vm200VLimitedAuto,
                        SmuVmRanging.Vm500VLimitedAuto,
                        SmuVmRanging.Vm1500VLimitedAuto,
                        SmuVmRanging.Vm3kVLimitedAuto,
                        SmuVmRanging.Vm200mVFixed,
                        SmuVmRanging.Vm2VFixed,
                        SmuVmRanging.Vm20VFixed,
                        SmuVmRanging.Vm40VFixed,
                        SmuVmRanging.Vm100VFixed,
                        SmuVmRanging.Vm200VFixed,
                        SmuVmRanging.Vm500VFixed,
                        SmuVmRanging.Vm1500VFixed,
                        SmuVmRanging.Vm3kVFixed});
            // Eleven pairs, one per limited-auto ranging in isRangings; IsAuto has no pair.
            isRangeMap = new IsPair[] {
                    new IsPair(SmuIsRanging.Is1nALimitedAuto, SmuIsRange.Is1nA1ppm),
                    new IsPair(SmuIsRanging.Is10nALimitedAuto, SmuIsRange.Is10nA1ppm),
                    new IsPair(SmuIsRanging.Is100nALimitedAuto, SmuIsRange.Is100nA1ppm),
                    new IsPair(SmuIsRanging.Is1uALimitedAuto, SmuIsRange.Is1uA1ppm),
                    new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
                    new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
                    new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
                    new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
                    new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm),
                    new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
                    new IsPair(SmuIsRanging.Is2ALimitedAuto, SmuIsRange.Is2AMax1ppm)};
            // Thirteen pairs, one per limited-auto ranging in pulsedIsRangings; only this map
            // reaches the 20 A, 40 A and 2000 A ranges.
            pulsedIsRangeMap = new IsPair[] {
                    new IsPair(SmuIsRanging.Is10nALimitedAuto, SmuIsRange.Is10nA1ppm),
                    new IsPair(SmuIsRanging.Is100nALimitedAuto, SmuIsRange.Is100nA1ppm),
                    new IsPair(SmuIsRanging.Is1uALimitedAuto, SmuIsRange.Is1uA1ppm),
                    new IsPair(SmuIsRanging.Is10uALimitedAuto, SmuIsRange.Is10uA1ppm),
                    new IsPair(SmuIsRanging.Is100uALimitedAuto, SmuIsRange.Is100uA1ppm),
                    new IsPair(SmuIsRanging.Is1mALimitedAuto, SmuIsRange.Is1mA1ppm),
                    new IsPair(SmuIsRanging.Is10mALimitedAuto, SmuIsRange.Is10mA1ppm),
                    new IsPair(SmuIsRanging.Is100mALimitedAuto, SmuIsRange.Is100mA1ppm),
                    new IsPair(SmuIsRanging.Is1ALimitedAuto, SmuIsRange.Is1AMax1ppm),
                    new IsPair(SmuIsRanging.Is2ALimitedAuto, SmuIsRange.Is2AMax1ppm),
                    new IsPair(SmuIsRanging.Is20ALimitedAuto, SmuIsRange.Is20AMax1ppm),
                    new IsPair(SmuIsRanging.Is40ALimitedAuto, SmuIsRange.Is40AMax1ppm),
                    new IsPair(SmuIsRanging.Is2000ALimitedAuto, SmuIsRange.Is2000AMax1ppm)};
            // Eight pairs, each linking a limited-auto voltage ranging to a range of
            // vsResolutionTable.
            vsRangeMap = new VsPair[] {
                    new VsPair(SmuVsRanging.Vs200mVLimitedAuto, SmuVsRange.Vs200mV1ppm),
                    new VsPair(SmuVsRanging.Vs2VLimitedAuto, SmuVsRange.Vs2V1ppm),
                    new VsPair(SmuVsRanging.Vs20VLimitedAuto, SmuVsRange.Vs20V1ppm),
                    new VsPair(SmuVsRanging.Vs40VLimitedAuto, SmuVsRange.Vs40V1ppm),
                    new VsPair(SmuVsRanging.Vs200VLimitedAuto, SmuVsRange.Vs200V1ppm),
                    new VsPair(SmuVsRanging.Vs500VLimitedAuto, SmuVsRange.Vs500V1ppm),
                    new VsPair(SmuVsRanging.Vs1500VLimitedAuto, SmuVsRange.Vs1500V1ppm),
                    new VsPair(SmuVsRanging.Vs3kVLimitedAuto, SmuVsRange.Vs3kV1ppm)};
            // First numbers 40, 100, 200, 1500 and 3000 pair with 2.0, 0.125, 0.05, 0.008 and
            // 0.004. The first row's product, 40 × 2.0 = 80, is the value MaxPower returns; the
            // other rows' products are 12.5, 10, 12 and 12.
            powerRanges = new PowerRange[] {
                    new PowerRange(40, 2.0),
                    new PowerRange(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm, 0.125),
                    new PowerRange(200, 0.05),
                    new PowerRange(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm, 0.008),
                    new PowerRange(3000, 0.004)};
            // Adds the rows (0, 2000) and (20, 40) in front of the five DC rows, so this table is
            // seven rows long and begins at 0.
            vPulseBasePowerRanges = new PowerRange[] {
                    new PowerRange(0.0, VirtualSmuAgB1505ATraits.Is2000AOfIs2000A1ppm),
                    new PowerRange(20, 40),
                    new PowerRange(40, 2.0),
                    new PowerRange(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm, 0.125),
                    new PowerRange(200, 0.05),
                    new PowerRange(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm, 0.008),
                    new PowerRange(3000, 0.004)};
            // Has the same five rows as powerRanges, but as a separate array, so editing either
            // table leaves the other unchanged.
            iPulseBasePowerRanges = new PowerRange[] {
                    new PowerRange(40, 2.0),
                    new PowerRange(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm, 0.125),
                    new PowerRange(200, 0.05),
                    new PowerRange(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm, 0.008),
                    new PowerRange(3000, 0.004)};
            // This is the DC table with the first row replaced by (60, 2000). Four methods use
            // it: the peak limits for a compliance, and the compliance limits for a peak.
            pulsePeakPowerRanges = new PowerRange[] {
                    new PowerRange(VirtualSmuAgB1505ATraits.Vs60VOfVs100V1ppm, VirtualSmuAgB1505ATraits.Is2000AOfIs2000A1ppm),
                    new PowerRange(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm, 0.125),
                    new PowerRange(200, 0.05),
                    new PowerRange(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm, 0.008),
                    new PowerRange(3000, 0.004)};
            // Worked example: a peak of −30 A becomes 30, which is above 2 but not above 40, so
            // the maximum base is 0.2. A peak of exactly 2 gives 2, any peak up to 2000 that is
            // above 40 gives 0.0, and a peak above 2000 throws.
            iPulsePeakBases = new KeyValuePair<double, double>[] {
                    new KeyValuePair<double, double>(2, 2),
                    new KeyValuePair<double, double>(40, 0.2),
                    new KeyValuePair<double, double>(VirtualSmuAgB1505ATraits.Is2000AOfIs2000A1ppm, 0.0)};
            // Worked example: 1.5 A is above 0.11 and 1.1 but not above 2.5, so the search returns
            // (1.1, Hvcu937r5WRange). 600 A returns (500, Uhcu22500WRange), and 0.05 A returns
            // (NaN, Hvcu60r5WRange) because no earlier row exists.
            iPulsePeakTimings = new KeyValuePair<double, SmuPulseTimingTraits>[] {
                    new KeyValuePair<double, SmuPulseTimingTraits>(0.11, SmuPulseTimingTraits.Hvcu60r5WRange),
                    new KeyValuePair<double, SmuPulseTimingTraits>(1.1, SmuPulseTimingTraits.Hvcu605WRange),
                    new KeyValuePair<double, SmuPulseTimingTraits>(2.5, SmuPulseTimingTraits.Hvcu937r5WRange),
                    new KeyValuePair<double, SmuPulseTimingTraits>(40, SmuPulseTimingTraits.DualHcSmu40ARange),
                    new KeyValuePair<double, SmuPulseTimingTraits>(VirtualSmuAgB1505ATraits.Is500AOfIs2000A1ppm, SmuPulseTimingTraits.Uhcu7500WRange),
                    new KeyValuePair<double, SmuPulseTimingTraits>(VirtualSmuAgB1505ATraits.Is2000AOfIs2000A1ppm, SmuPulseTimingTraits.Uhcu22500WRange)};
            // Nineteen values, symmetric about zero, from ±1e-7 to ±2 A; the outer ±2 matches the
            // top of the 2 A range.
            typicalISources = new IQualifiedDouble[] {
                    new FullScaleQualifiedDouble(-2.000000),
                    new FullScaleQualifiedDouble(-1.000000),
                    new FullScaleQualifiedDouble(-0.100000),
                    new FullScaleQualifiedDouble(-0.010000),
                    new FullScaleQualifiedDouble(-0.001000),
                    new FullScaleQualifiedDouble(-0.000100),
                    new FullScaleQualifiedDouble(-0.000010),
                    new FullScaleQualifiedDouble(-0.000001),
                    new FullScaleQualifiedDouble(-0.000000100),
                    new FullScaleQualifiedDouble(0.000000000),
                    new FullScaleQualifiedDouble(0.000000100),
                    new FullScaleQualifiedDouble(0.000001),
                    new FullScaleQualifiedDouble(0.000010),
                    new FullScaleQualifiedDouble(0.000100),
                    new FullScaleQualifiedDouble(0.001000),
                    new FullScaleQualifiedDouble(0.010000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(2.000000)};
            // Nineteen values, symmetric about zero, from ±0.1 to ±3000 V; the outer ±3000 matches
            // the 3 kV range.
            typicalVSources = new IQualifiedDouble[] {
                    new FullScaleQualifiedDouble(-3000.000000),
                    new FullScaleQualifiedDouble(-1500.000000),
                    new FullScaleQualifiedDouble(-750.000000),
                    new FullScaleQualifiedDouble(-500.000000),
                    new FullScaleQualifiedDouble(-200.000000),
                    new FullScaleQualifiedDouble(-100.000000),
                    new FullScaleQualifiedDouble(-10.000000),
                    new FullScaleQualifiedDouble(-1.000000),
                    new FullScaleQualifiedDouble(-0.100000),
                    new FullScaleQualifiedDouble(0.000000000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(10.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm),
                    new FullScaleQualifiedDouble(200.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is500AOfIs2000A1ppm),
                    new FullScaleQualifiedDouble(750.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm),
                    new FullScaleQualifiedDouble(3000.000000)};
            // Ten non-negative values from 0 to 2, ending at the same 2 A as the largest DC
            // current range.
            typicalICompliances = new IQualifiedDouble[] {
                    new FullScaleQualifiedDouble(0.000000000),
                    new FullScaleQualifiedDouble(0.000000100),
                    new FullScaleQualifiedDouble(0.000001),
                    new FullScaleQualifiedDouble(0.000010),
                    new FullScaleQualifiedDouble(0.000100),
                    new FullScaleQualifiedDouble(0.001000),
                    new FullScaleQualifiedDouble(0.010000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(2.000000)};
            // Ten values, exactly the zero and positive half of typicalVSources.
            typicalVCompliances = new IQualifiedDouble[] {
                    new FullScaleQualifiedDouble(0.000000000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(10.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm),
                    new FullScaleQualifiedDouble(200.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is500AOfIs2000A1ppm),
                    new FullScaleQualifiedDouble(750.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm),
                    new FullScaleQualifiedDouble(3000.000000)};
            // The off entry comes first. The smallest number, 0.001, equals PowerResolution, and
            // the largest, 80, equals MaxPower.
            typicalPowerCompliances = new IQualifiedDouble[] {
                    CreatePowerComplianceOff(),
                    new FullScaleQualifiedDouble(0.001),
                    new FullScaleQualifiedDouble(0.010000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(4.000000),
                    new FullScaleQualifiedDouble(10.000000),
                    new FullScaleQualifiedDouble(20.000000),
                    new FullScaleQualifiedDouble(40.000000),
                    new FullScaleQualifiedDouble(80.000000)};
            // Thirty-three values: sixteen negative, zero, and sixteen positive mirroring the
            // negatives, from 1e-6 up to 1500.
            typicalIPulsePeaks = new IQualifiedDouble[] {
                    new FullScaleQualifiedDouble(-1500.000000),
                    new FullScaleQualifiedDouble(-1000.000000),
                    new FullScaleQualifiedDouble(-500.000000),
                    new FullScaleQualifiedDouble(-200.000000),
                    new FullScaleQualifiedDouble(-100.000000),
                    new FullScaleQualifiedDouble(-50.000000),
                    new FullScaleQualifiedDouble(-40.000000),
                    new FullScaleQualifiedDouble(-20.000000),
                    new FullScaleQualifiedDouble(-10.000000),
                    new FullScaleQualifiedDouble(-1.000000),
                    new FullScaleQualifiedDouble(-0.100000),
                    new FullScaleQualifiedDouble(-0.010000),
                    new FullScaleQualifiedDouble(-0.001000),
                    new FullScaleQualifiedDouble(-0.000100),
                    new FullScaleQualifiedDouble(-0.000010),
                    new FullScaleQualifiedDouble(-0.000001),
                    new FullScaleQualifiedDouble(0.000000000),
                    new FullScaleQualifiedDouble(0.000001),
                    new FullScaleQualifiedDouble(0.000010),
                    new FullScaleQualifiedDouble(0.000100),
                    new FullScaleQualifiedDouble(0.001000),
                    new FullScaleQualifiedDouble(0.010000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(10.000000),
                    new FullScaleQualifiedDouble(20.000000),
                    new FullScaleQualifiedDouble(40.000000),
                    new FullScaleQualifiedDouble(50.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm),
                    new FullScaleQualifiedDouble(200.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is500AOfIs2000A1ppm),
                    new FullScaleQualifiedDouble(1000.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm)};
            // Seventeen values, identical to the zero and positive half of typicalIPulsePeaks;
            // unlike the DC list it has no 1e-7 entry.
            typicalPulsedICompliances = new IQualifiedDouble[] {
                    new FullScaleQualifiedDouble(0.000000000),
                    new FullScaleQualifiedDouble(0.000001),
                    new FullScaleQualifiedDouble(0.000010),
                    new FullScaleQualifiedDouble(0.000100),
                    new FullScaleQualifiedDouble(0.001000),
                    new FullScaleQualifiedDouble(0.010000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(10.000000),
                    new FullScaleQualifiedDouble(20.000000),
                    new FullScaleQualifiedDouble(40.000000),
                    new FullScaleQualifiedDouble(50.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm),
                    new FullScaleQualifiedDouble(200.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is500AOfIs2000A1ppm),
                    new FullScaleQualifiedDouble(1000.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Is1500AOfIs2000A1ppm)};
            // The off entry is followed by steps from 0.001 to 800, then 22500, which equals
            // MaxPulsedPower.
            typicalPulsedPowerCompliances = new IQualifiedDouble[] {
                    CreatePowerComplianceOff(),
                    new FullScaleQualifiedDouble(0.001),
                    new FullScaleQualifiedDouble(0.010000),
                    new FullScaleQualifiedDouble(0.100000),
                    new FullScaleQualifiedDouble(1.000000),
                    new FullScaleQualifiedDouble(10.000000),
                    new FullScaleQualifiedDouble(20.000000),
                    new FullScaleQualifiedDouble(40.000000),
                    new FullScaleQualifiedDouble(VirtualSmuAgB1505ATraits.Vs100VOfVs100V1ppm),
                    new FullScaleQualifiedDouble(200.000000),
                    new FullScaleQualifiedDouble(400.000000),
                    new FullScaleQualifiedDouble(600.000000),
                    new FullScaleQualifiedDouble(800.000000),
                    new FullScaleQualifiedDouble(22500.000000)};
        }
        
        /// <summary>
        /// SMU情報を取得する。
        /// </summary>
        /// <value>If not supported null is set, not exception is thrown.</value>
        public override SmuQualifier Qualifier
        {
            // Returns the shared static instance, so every call yields the same object.
            get
            {
                return qualifier;
            }
        }
        
        /// <summary>
        /// 直接サンプリングをサポートするか
        /// </summary>
        public override bool SupportingDirectSampling
        {
            get
            {
                // Enables direct sampling; DirectSamplingResolution and MaxDirectSamplingCount
                // give its limits.
                return true;
            }
        }
        
        /// <summary>
        /// 測定分解能
        /// </summary>
        public override double DirectSamplingResolution
        {
            get
            {
                // A fixed value that does not depend on any range setting.
                return 2E-06;
            }
        }
        
        /// <summary>
        /// 直接サンプリングの最大回数
        /// </summary>
        public override int MaxDirectSamplingCount
        {
            get
            {
                // A fixed upper bound on the direct sampling count.
                return 4001;
            }
        }
        
        /// <summary>
        /// サポートしているIsレンジ
        /// </summary>
        public override SmuIsRangingSet IsRangings
        {
            get
            {
                // The set is shared by all instances and built once.
                return isRangings;
            }
        }
        
        /// <summary>
        /// サポートしているPulsedIsレンジ
        /// </summary>
        public override SmuIsRangingSet PulsedIsRangings
        {
            get
            {
                // The only set offering the 20 A, 40 A and 2000 A rangings.
                return pulsedIsRangings;
            }
        }
        
        /// <summary>
        /// サポートしているVsレンジ
        /// </summary>
        public override SmuVsRangingSet VsRangings
        {
            get
            {
                return vsRangings;
            }
        }
        
        /// <summary>
        /// サポートしているImレンジ
        /// </summary>
        public override SmuImRangingSet ImRangings
        {
            get
            {
                // Holds both limited-auto and fixed rangings, so callers can tell the two kinds
                // apart by entry.
                return imRangings;
            }
        }
        
        /// <summary>
        /// サポートしているVmレンジ
        /// </summary>
        public override SmuVmRangingSet VmRangings
        {
            get
            {
                return vmRangings;
            }
        }
        
        /// <summary>
        /// 最大出力電力
        /// </summary>
        /// <value>単位:[W]</value>
        public override double MaxPower
        {
            get
            {
                // Equals 40 × 2.0 from the first row of powerRanges and the last value of
                // typicalPowerCompliances.
                return 80.0;
            }
        }
        
        /// <summary>
        /// 最大出力電力(パルス)
        /// </summary>
        /// <value>単位:[W]</value>
        public override double MaxPulsedPower
        {
            get
            {
                // Equals the last value of typicalPulsedPowerCompliances.
                return 22500.0;
            }
        }
        
        /// <summary>
        /// 出力電力の分解能
        /// </summary>
        /// <value>［W］</value>
        public override double PowerResolution
        {
            get
            {
                // Equals the smallest nonzero entry of both typical power compliance lists.
                return 0.001;
            }
        }
        
        /// <summary>
        /// パワーコンプラインスが存在するか
        /// </summary>
        public override bool PowerComplianceApplicable
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// 出力電圧比較機能が実装されているか
        /// </summary>
        /// <remarks>SmuResourceClass.CommandTarget/Vmeasureが指定可能か。</remarks>
        public override bool OutputVoltageComparisonApplicable
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// 両極性Vsパルスの最大値
        /// </summary>
        public override double MaxBipolarPulsedVs
        {
            get
            {
                // Taken from the range object rather than written here, so it follows whatever
                // that range defines.
                return SmuVsRange.Vs1500V1ppm.AbsMaxValue;
            }
        }
        
        /// <summary>
        /// パルスのタイミングへの制約事項
        /// </summary>
        public override SmuPulseTimingTraits PulseTiming
        {
            get
            {
                // The same timing traits are returned for every call, independent of the pulse
                // values.
                return SmuPulseTimingTraits.VirtualSmuAgB1505A;
            }
        }
        
        /// <summary>
        /// Is測定レンジを取得する。
        /// </summary>
        /// <param name="ranging">指定測定レンジ</param>
        /// <param name="source">制限値の制限要因となる値</param>
        /// <returns>Is測定レンジ</returns>
        public override SmuIsRange GetIsRange(SmuIsRanging ranging, double source)
        {
            // The DC set and DC map go to the shared helper together, so the 20 A and above
            // rangings of the pulsed tables are not available here.
            return SmuTraits.SearchIsRange(isRangings, ranging, source, isRangeMap);
        }
        
        /// <summary>
        /// PulsedIs測定レンジを取得する。
        /// </summary>
        /// <param name="ranging">指定測定レンジ</param>
        /// <param name="source">制限値の制限要因となる値</param>
        /// <returns>Is測定レンジ</returns>
        public override SmuIsRange GetPulsedIsRange(SmuIsRanging ranging, double source)
        {
            // Uses the pulsed set and pulsed map as a pair; mixing one of them with its DC
            // counterpart would make rangings and their targets disagree.
            return SmuTraits.SearchIsRange(pulsedIsRangings, ranging, source, pulsedIsRangeMap);
        }
        
        /// <summary>
        /// Vs測定レンジを取得する。
        /// </summary>
        /// <param name="ranging">指定測定レンジ</param>
        /// <param name="source">制限値の制限要因となる値</param>
        /// <returns>Vs測定レンジ</returns>
        public override SmuVsRange GetVsRange(SmuVsRanging ranging, double source)
        {
            // Passes vsRangings and vsRangeMap to the shared search.
            return SmuTraits.SearchVsRange(vsRangings, ranging, source, vsRangeMap);
        }
        
        /// <summary>
        /// 最大Vs(絶対値)を取得する。
        /// </summary>
        /// <param name="isrc">Is</param>
        /// <returns>Vs</returns>
        public override double GetMaxVsFor(double isrc)
        {
            // Shares powerRanges with GetMaxIsFor.
            return SmuTraits.SearchMaxVs(powerRanges, isrc);
        }
        
        /// <summary>
        /// 最大Is(絶対値)を取得する。
        /// </summary>
        /// <param name="vsrc">Vs</param>
        /// <returns>Is</returns>
        public override double GetMaxIsFor(double vsrc)
        {
            // Reads the same rows as GetMaxVsFor, through SearchMaxIs.
            return SmuTraits.SearchMaxIs(powerRanges, vsrc);
        }
        
        /// <summary>
        /// ICompliance値に対する最大VPulseBaseを取得する
        /// </summary>
        /// <param name="value">value[A]</param>
        /// <returns>VPulseBase</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxVPulseBaseForICompliance(double value)
        {
            // Uses the seven-row base table, whose first two rows are not in the DC table.
            return SmuTraits.SearchMaxVs(vPulseBasePowerRanges, value);
        }
        
        /// <summary>
        /// ICompliance値に対する最大VPulsePeakを取得する
        /// </summary>
        /// <param name="value">value[A]</param>
        /// <returns>VPulsePeak</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxVPulsePeakForICompliance(double value)
        {
            // The peak limit uses pulsePeakPowerRanges, while the base limit above uses
            // vPulseBasePowerRanges.
            return SmuTraits.SearchMaxVs(pulsePeakPowerRanges, value);
        }
        
        /// <summary>
        /// VCompliance値に対する最大IPulseBaseを取得する
        /// </summary>
        /// <param name="value">value[V]</param>
        /// <returns>IPulseBase</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxIPulseBaseForVCompliance(double value)
        {
            // Uses iPulseBasePowerRanges, which has the same rows as the DC table.
            return SmuTraits.SearchMaxIs(iPulseBasePowerRanges, value);
        }
        
        /// <summary>
        /// VCompliance値に対する最大IPulsePeakを取得する
        /// </summary>
        /// <param name="value">value[V]</param>
        /// <returns>IPulsePeak</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxIPulsePeakForVCompliance(double value)
        {
            // Uses the same pulsePeakPowerRanges table as GetMaxVPulsePeakForICompliance.
            return SmuTraits.SearchMaxIs(pulsePeakPowerRanges, value);
        }
        
        /// <summary>
        /// VPulsePeak値に対する最大VPulseBaseを取得する
        /// </summary>
        /// <param name="value">Vpp[V]</param>
        /// <returns>Vpb</returns>
        /// <remarks>すべてのレンジで0Vが可能であるから、入力をしないタイプにする。</remarks>
        public override double GetMaxVPulseBaseForVPulsePeak(double value)
        {
            // The argument is ignored and 0.0 is always searched, so every call returns the same
            // result.
            return SmuTraits.SearchMaxVs(vPulseBasePowerRanges, 0.0);
        }
        
        /// <summary>
        /// IPulsePeak値に対する最大IPulseBaseを取得する
        /// </summary>
        /// <param name="value">Ipp[A]</param>
        /// <returns>Ipb</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxIPulseBaseForIPulsePeak(double value)
        {
            // Taking the magnitude first lets the scan treat negative and positive peaks alike.
            value = Math.Abs(value);
            // The first key at or above the magnitude wins, so the scan relies on ascending keys.
            for (int i = 0; (i < iPulsePeakBases.Length); i = (i + 1))
            {
                KeyValuePair<double, double> pair = iPulsePeakBases[i];
                if ((value <= pair.Key))
                {
                    return pair.Value;
                }
            }
            // Reached for magnitudes above 2000 and for NaN, since every comparison with NaN is
            // false.
            throw new ArgumentOutOfRangeException();
        }
        
        /// <summary>
        /// VPulseBase値に対する最大ICompliance
        /// </summary>
        /// <param name="value">Vpb[V]</param>
        /// <returns>Ic[A]</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxIComplianceForVPulseBase(double value)
        {
            // Inverse lookup of GetMaxVPulseBaseForICompliance over the same table, through
            // SearchMaxIs.
            return SmuTraits.SearchMaxIs(vPulseBasePowerRanges, value);
        }
        
        /// <summary>
        /// IPulseBase値に対する最大VCompliance
        /// </summary>
        /// <param name="value">Ipb[A]</param>
        /// <returns>Vc[V]</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxVComplianceForIPulseBase(double value)
        {
            // Inverse lookup of GetMaxIPulseBaseForVCompliance over the same iPulseBasePowerRanges
            // table.
            return SmuTraits.SearchMaxVs(iPulseBasePowerRanges, value);
        }
        
        /// <summary>
        /// VPulsePeak値に対する最大ICompliance
        /// </summary>
        /// <param name="value">Vpp[V]</param>
        /// <returns>Ic[A]</returns>
        /// <remarks>Parameter value specified timer with abs method.</remarks>
        public override double GetMaxIComplianceForVPulsePeak(double value)
        {
            // Third of the four methods reading pulsePeakPowerRanges.
            return SmuTraits.SearchMaxIs(pulsePeakPowerRanges, value);
        }
        
        /// <summary>
        /// IPulsePeak値に対する最大VCompliance
        /// </summary>
        /// <param name="value">Ipp[A]</param>
        /// <returns>Vc[V]</returns>
        /// <remarks>Parameter value specified timer with abs method. </remarks>
        public override double GetMaxVComplianceForIPulsePeak(double value)
        {
            // Fourth reader of pulsePeakPowerRanges; it uses the same call as
            // GetMaxVPulsePeakForICompliance, so both return the same result for the same value.
            return SmuTraits.SearchMaxVs(pulsePeakPowerRanges, value);
        }
        
        /// <summary>
        /// 出力電圧比較レベルの最大値
        /// </summary>
        /// <returns>[V]</returns>
        public override double GetMaxOutputVoltageComparison()
        {
            // A fixed upper bound, independent of the voltage ranges above.
            return 10000.0;
        }
        
        /// <summary>
        /// IPulsePeak値に対するパルスタイミング条件及びそのIPulseBase値を取得する。
        /// </summary>
        /// <param name="value">ipp[A]</param>
        /// <returns>IPulseBaseの最大値、パルスタイミング条件</returns>
        public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForIPulsePeak(double value)
        {
            // Delegates to SearchIPulsePeakTiming.
            return SearchIPulsePeakTiming(value);
        }

        /// <summary>
        /// ICompliance値に対するパルスタイミング条件及びそのIPulseBase値を取得する。
        /// </summary>
        /// <param name="value">icp[A]</param>
        /// <returns>IPulseBaseの最大値、パルスタイミング条件</returns>
        public override KeyValuePair<double, SmuPulseTimingTraits> GetPulseTimingForICompliance(double value)
        {
            // Shares the search with GetPulseTimingForIPulsePeak, so a compliance and a peak of
            // equal magnitude yield the same pair.
            return SearchIPulsePeakTiming(value);
        }
        
        /// <summary>
        /// オートレンジ時のIs値を生成する。
        /// </summary>
        public override IQualifiedDouble CreateAutoRangingIsValue(double value)
        {
            // A new wrapper is made on each call, but all wrappers share the one static resolution
            // table.
            return new Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface.ResolutionRangingQualifiedDouble(isResolutionTable, value);
        }
        
        /// <summary>
        /// オートレンジ時のIsValue値を生成する。
        /// </summary>
        public override IQualifiedDouble CreateAutoRangingPulsedIsValue(double value)
        {
            // Wraps the pulsed table, which reaches 2000 A, rather than the DC one.
            return new Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface.ResolutionRangingQualifiedDouble(pulsedIsResolutionTable, value);
        }
        
        /// <summary>
        /// オートレンジ時のVs値を生成する。
        /// </summary>
        public override IQualifiedDouble CreateAutoRangingVsValue(double value)
        {
            // A new wrapper on each call around the shared vsResolutionTable.
            return new Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ServiceInterface.ResolutionRangingQualifiedDouble(vsResolutionTable, value);
        }
        
        /// <summary>
        /// 電流出力最大を取得する
        /// </summary>
        public override IQualifiedDouble[] GetTypicalISources()
        {
            // Returns the shared array itself, not a copy; changing an element would also change
            // what GetTypicalIPulseBases returns.
            return typicalISources;
        }
        
        /// <summary>
        /// 電圧出力最大を取得する
        /// </summary>
        public override IQualifiedDouble[] GetTypicalVSources()
        {
            // Same array as the two V pulse getters below.
            return typicalVSources;
        }
        
        /// <summary>
        /// 電流制限機能設定値最大を取得する
        /// </summary>
        public override IQualifiedDouble[] GetTypicalICompliances()
        {
            // Returns the shared array, not a copy.
            return typicalICompliances;
        }
        
        /// <summary>
        /// 電圧制限機能設定値最大を取得する
        /// </summary>
        public override IQualifiedDouble[] GetTypicalVCompliances()
        {
            // Also returned by GetTypicalPulsedVCompliances.
            return typicalVCompliances;
        }
        
        /// <summary>
        /// パワー制限機能設定値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalPowerCompliances()
        {
            // Returns the shared array, not a copy.
            return typicalPowerCompliances;
        }
        
        /// <summary>
        /// 電流パルスベース値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalIPulseBases()
        {
            // Pulse bases reuse the DC source list and have no table of their own.
            return typicalISources;
        }
        
        /// <summary>
        /// 電流パルスピーク値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalIPulsePeaks()
        {
            // Returns the shared array, not a copy.
            return typicalIPulsePeaks;
        }
        
        /// <summary>
        /// パルス時の電圧制限機能設定値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalPulsedVCompliances()
        {
            // Pulsed voltage compliances reuse the DC compliance list.
            return typicalVCompliances;
        }
        
        /// <summary>
        /// 電圧パルスベース値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalVPulseBases()
        {
            // Shares typicalVSources with GetTypicalVSources and GetTypicalVPulsePeaks.
            return typicalVSources;
        }
        
        /// <summary>
        /// 電圧パルスピーク値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalVPulsePeaks()
        {
            // Voltage pulse peaks use the DC source list, while current pulse peaks have their own
            // wider list.
            return typicalVSources;
        }
        
        /// <summary>
        /// パルス時の電流制限機能設定値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalPulsedICompliances()
        {
            // Returns the shared array, not a copy.
            return typicalPulsedICompliances;
        }
        
        /// <summary>
        /// パルス時のパワー制限機能設定値最大を取得する。
        /// </summary>
        public override IQualifiedDouble[] GetTypicalPulsedPowerCompliances()
        {
            // Returns the shared array, not a copy.
            return typicalPulsedPowerCompliances;
        }
        
        /// <summary>
        /// ADC種別を取得する。
        /// </summary>
        public override AdcTypeSet GetAdcTypes()
        {
            // Returns the library's AdcType.Set as is.
            return AdcType.Set;
        }
        
        /// <summary>
        /// モニタモードを取得する。
        /// </summary>
        public override Agilent.B1500.DataModels.ISet<Cmm.Modes> GetMonitorables()
        {
            // Every mode in Cmm.AllModes is offered, while GetDefaultMonitorable picks None.
            return Cmm.AllModes;
        }
        
        /// <summary>
        /// デフォルトのモニタモードを取得する。
        /// </summary>
        public override Cmm.Modes GetDefaultMonitorable()
        {
            // None is the starting mode.
            return Cmm.Modes.None;
        }
        
        /// <summary>
        /// デフォルトのImレンジを取得する。
        /// </summary>
        public override SmuImRanging GetDefaultImRanging()
        {
            // The default is the auto ranging, which heads imRangings.
            return SmuImRanging.ImAuto;
        }
        
        /// <summary>
        /// 直列抵抗切替器種別を取得する。
        /// </summary>
        public override SwitchSet GetSeriesResistorSwitches()
        {
            // Returns the library's Switch.Set as is.
            return Switch.Set;
        }
        
        /// <summary>
        /// デフォルトのパルスフィルタ切替器を取得する。
        /// </summary>
        public override Switch GetDefaultPulseFilterSwitch()
        {
            // The pulse filter starts off.
            return Switch.Off;
        }
        
        /// <summary>
        /// Is値から固定Imレンジを特定する。
        /// </summary>
        /// <param name="source">指定出力値</param>
        /// <returns>Im測定レンジ</returns>
        public override SmuImRanging GetImFixedRanging(double source)
        {
            // Searches the DC isRangeMap, so only the 1 nA to 2 A targets are considered.
            return SmuTraits.SearchImFixedRanging(isRangeMap, source);
        }
        
        /// <summary>
        /// VS値から固定Vmレンジを特定するメソッド
        /// </summary>
        /// <param name="source">指定出力値</param>
        /// <returns>Vm測定レンジ</returns>
        public override SmuVmRanging GetVmFixedRanging(double source)
        {
            // Searches vsRangeMap, the same map that GetVsRange uses.
            return SmuTraits.SearchVmFixedRanging(vsRangeMap, source);
        }
        
        /// <summary>
        /// value値を探す。
        /// </summary>
        /// <param name="value">検索を開始する値[A]</param>
        /// <returns>IPulseBaseの最大値、パルスタイミング条件</returns>
        private KeyValuePair<double, SmuPulseTimingTraits> SearchIPulsePeakTiming(double value)
        {
            // The magnitude is used, so −600 and 600 give the same result.
            value = Math.Abs(value);
            // Starts as NaN, so a match on the first row reports NaN as its lower key.
            double prev = double.NaN;
            for (int i = 0; (i < iPulsePeakTimings.Length); i = (i + 1))
            {
                KeyValuePair<double, SmuPulseTimingTraits> pair = iPulsePeakTimings[i];
                if ((value <= pair.Key))
                {
                    // Pairs the previous row's key with this row's timing, not this row's key.
                    return new KeyValuePair<double, SmuPulseTimingTraits>(prev, pair.Value);
                }
                // Set only after the comparison, so it holds the key of the row before the one
                // tested next.
                prev = pair.Key;
            }
            // Reached for magnitudes above 2000 or for NaN input.
            throw new ArgumentOutOfRangeException();
        }
    }
}
