/*
 * ResourceMap turns the instrument's module collections into numbered descriptors and a
 * descriptor-to-unit lookup. The constructor fills the shared Hashtable `map` one module family at
 * a time: SMUs (with composite units merged in), CMUs, SPGUs, WGFMUs, the single GNDU and optional
 * null SMUs. It then concatenates every family's descriptors and units into combined arrays in
 * that same order. The order of these steps matters: null SMUs are sized from the finished SMU
 * array, and the combined arrays read every family's results. A second, unmerged SMU table is
 * built last into `rawMap`, and callers read everything through indexers, getters and `BuildProc`.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
    using Agilent.B1500.InterOpModels;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Holds, for one slot configuration, the per-family descriptor sets, the unit arrays and the
    /// descriptor-keyed lookup. All of these are fixed once the constructor returns.
    /// </summary>
    public class ResourceMap : AutoMarshalByRefObject {
        /// <summary>
        /// Maps each descriptor created during construction to its unit, whatever its family.
        /// Lookup depends on the descriptor types' Equals and GetHashCode, as Hashtable requires.
        /// </summary>
        private Hashtable map;
        private SmuDescriptorSet smuDescriptors;
        private Smu[] smus;
        private SmuDescriptorSet gnduDescriptors;
        private GnduSmu[] gndus;
        private CmuDescriptorSet cmuDescriptors;
        private Cmu[] cmus;
        private SpguDescriptorSet spguDescriptors;
        private Spgu[] spgus;
        private WgfmuDescriptorSet wgfmuDescriptors;
        private Wgfmu[] wgfmus;
        /// <summary>
        /// Static, so it is shared by every instance. It is read only inside the constructor, so
        /// changing it affects only maps built afterwards.
        /// </summary>
        private static bool useNullSmus;
        private SmuDescriptorSet nullSmuDescriptors;
        private NullSmu[] nullSmus;
        private ResourceDescriptorSet resourceDescriptors;
        private ChannelUnit[] units;
        /// <summary>
        /// Second descriptor-to-SMU table built without merging composite units. It is kept apart
        /// from `map`, so the indexers never see it.
        /// </summary>
        private Hashtable rawMap;
        private SmuDescriptorSet rawSmuDescriptors;
        private Smu[] rawSmus;

        /// <summary>
        /// Each slot in `mask` is left out of every family. The Init calls must stay in this order,
        /// because later steps read fields that earlier steps assign.
        /// </summary>
        public ResourceMap(HpSmuCollection hpSmus, MpSmuCollection mpSmus, HrSmuCollection hrSmus, AsHrSmuCollection asHrSmus, HcSmuCollection hcSmus, N1265AGateControlHcSmuCollection n1265AGateControlHcSmus, DualHcSmuCollection dualHcSmus, UhcuCollection uhcus, HvcuCollection hvcus, UhvuCollection uhvus, PfSmuCollection pfSmus, HvSmuCollection hvSmus, MfCmuCollection mfCmus, ScuuMfCmuCollection scuuMfCmus, HvSpguCollection hvSpgus, RsWgfmuCollection rsWgfmus, Slot[] mask) {
            map = new Hashtable();
            InitSmuDescriptorsAndSmus(hpSmus, mpSmus, hrSmus, asHrSmus, hcSmus, n1265AGateControlHcSmus, dualHcSmus, uhcus, hvcus, uhvus, pfSmus, hvSmus, mask);
            InitCmuDescriptorsAndCmus(mfCmus, scuuMfCmus, mask);
            InitSpguDescriptorsAndSpgus(hvSpgus, mask);
            InitWgfmuDescriptorsAndWgfmus(rsWgfmus, mask);
            InitGnduDescriptorsAndGndu();
            // Must run after InitSmuDescriptorsAndSmus, because it sizes its array from
            // `smus.Length`.
            InitNullSmuDescriptorsAndNullSmus();
            // InitDescriptors and InitUnits read every family's set and array, so they must follow
            // all family initialisers.
            InitDescriptors();
            InitUnits();
            // Created here because InitRawSmuDescriptorsAndRawSmus writes into it.
            rawMap = new Hashtable();
            InitRawSmuDescriptorsAndRawSmus(hpSmus, mpSmus, hrSmus, asHrSmus, hcSmus, pfSmus, hvSmus, mask);
        }

        public IResourceDescriptorSet ResourceDescriptors {
            get {
                return resourceDescriptors;
            }
        }

        public ISmuDescriptorSet SmuDescriptors {
            get {
                return smuDescriptors;
            }
        }

        public ICmuDescriptorSet CmuDescriptors {
            get {
                return cmuDescriptors;
            }
        }

        public ISpguDescriptorSet SpguDescriptors {
            get {
                return spguDescriptors;
            }
        }

        public IWgfmuDescriptorSet WgfmuDescriptors {
            get {
                return wgfmuDescriptors;
            }
        }

        public ISmuDescriptorSet GnduDescriptors {
            get {
                return gnduDescriptors;
            }
        }

        public ISmuDescriptorSet NullSmuDescriptors {
            get {
                return nullSmuDescriptors;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a descriptor that was never registered, instead
        /// of returning Hashtable's null.
        /// </summary>
        public ChannelUnit this[IResourceDescriptor dsc] {
            get {
                if(!map.ContainsKey(dsc)) {
                    throw new ArgumentOutOfRangeException();
                }
                return (ChannelUnit)map[dsc];
            }
        }

        /// <summary>
        /// The overload is chosen by the argument's static type, and the stored value is cast to
        /// Smu. A GNDU or null SMU descriptor also resolves here.
        /// </summary>
        public Smu this[ISmuDescriptor dsc] {
            get {
                if(!map.ContainsKey(dsc)) {
                    throw new ArgumentOutOfRangeException();
                }
                return (Smu)map[dsc];
            }
        }

        public Cmu this[ICmuDescriptor dsc] {
            get {
                if(!map.ContainsKey(dsc)) {
                    throw new ArgumentOutOfRangeException();
                }
                return (Cmu)map[dsc];
            }
        }

        public Spgu this[ISpguDescriptor dsc] {
            get {
                if(!map.ContainsKey(dsc)) {
                    throw new ArgumentOutOfRangeException();
                }
                return (Spgu)map[dsc];
            }
        }

        public Wgfmu this[IWgfmuDescriptor dsc] {
            get {
                if(!map.ContainsKey(dsc)) {
                    throw new ArgumentOutOfRangeException();
                }
                return (Wgfmu)map[dsc];
            }
        }

        public ResourceDescriptor GetResourceDescriptor(int index) {
            return resourceDescriptors[index];
        }

        public ResourceDescriptorSet GetResourceDescriptors() {
            return resourceDescriptors.Clone();
        }

        public ChannelUnit[] GetChannelUnits() {
            // Array.Clone is shallow: callers get a new array they can reorder, but the units
            // themselves are the same objects held by this map.
            return (ChannelUnit[])units.Clone();
        }

        public SmuDescriptor GetSmuDescriptor(int index) {
            return smuDescriptors[index];
        }

        public SmuDescriptorSet GetSmuDescriptors() {
            return smuDescriptors.Clone();
        }

        /// <summary>
        /// Keeps descriptors whose Qualifier is T or derives from T, in the order of the full SMU
        /// set. If none match, it returns an empty set.
        /// </summary>
        public SmuDescriptorSet GetSmuDescriptors<T>() where T : SmuQualifier {
            SmuDescriptorSet sets = new SmuDescriptorSet();
            SmuDescriptorSet descriptors = GetSmuDescriptors();
            for(int i = 0; i < descriptors.Count; i++) {
                SmuDescriptor dsc = descriptors[i];
                if(dsc.Qualifier is T) {
                    sets.Add(dsc);
                }
            }
            return sets;
        }

        /// <summary>
        /// For each ScuuMfCmu in slot 3 or higher, it drops the SMUs in the two slots just below
        /// it. For example, a CMU in slot 5 removes the SMUs in slots 4 and 3, while CMUs in slots
        /// 1 or 2 remove nothing. It only looks at `cmus`, which already excludes masked slots.
        /// </summary>
        public SmuDescriptorSet GetScuuIndependentSmuDescriptors() {
            SmuDescriptorSet sets = smuDescriptors.Clone();
            // check scuu independent settings
            foreach(Cmu cmu in cmus) {
                if(cmu is ScuuMfCmu) {
                    int cmuSlot = cmu.Slot.Number;
                    if(cmuSlot >= 3) { // scuu independent
                        for(int i = 0; i < smuDescriptors.Count; i++) {
                            // Goes through the SMU indexer to reach the unit's slot, since the
                            // descriptor alone does not give it here.
                            int smuSlot = this[smuDescriptors[i]].Slot.Number;
                            if((smuSlot == (cmuSlot - 1)) || (smuSlot == (cmuSlot - 2))) {
                                // It removes from the clone while indexing the untouched
                                // `smuDescriptors`, so the loop index stays valid.
                                sets.Remove(smuDescriptors[i]);
                            }
                        }
                    }
                }
            }
            return sets;
        }

        public Smu[] GetSmus() {
            return (Smu[])smus.Clone();
        }

        public SmuDescriptorSet GetNullSmuDescriptors() {
            return nullSmuDescriptors.Clone();
        }

        public SmuDescriptorSet GetGnduDescriptors() {
            return gnduDescriptors.Clone();
        }

        public CmuDescriptor GetCmuDescriptor(int index) {
            return cmuDescriptors[index];
        }

        public CmuDescriptorSet GetCmuDescriptors() {
            return cmuDescriptors.Clone();
        }

        public Cmu[] GetCmus() {
            return (Cmu[])cmus.Clone();
        }

        public SpguDescriptor GetSpguDescriptor(int index) {
            return spguDescriptors[index];
        }

        public SpguDescriptorSet GetSpguDescriptors() {
            return spguDescriptors.Clone();
        }

        public Spgu[] GetSpgus() {
            return (Spgu[])spgus.Clone();
        }

        public WgfmuDescriptor GetWgfmuDescriptor(int index) {
            return wgfmuDescriptors[index];
        }

        public WgfmuDescriptorSet GetWgfmuDescriptors() {
            return wgfmuDescriptors.Clone();
        }

        public Wgfmu[] GetWgfmus() {
            return (Wgfmu[])wgfmus.Clone();
        }

        /// <summary>
        /// Writes each descriptor with its unit's channel number, in combined descriptor order. The
        /// using block disposes the writer when the loop ends or throws.
        /// </summary>
        public void BuildProc() {
            using(ModuleDescriptorsWriter writer = new ModuleDescriptorsWriter()) {
                for(int i = 0; i < resourceDescriptors.Count; i++) {
                    IResourceDescriptor dsc = resourceDescriptors[i];
                    if(map.ContainsKey(dsc)) {
                        writer.Append(dsc, ((ChannelUnit)map[dsc]).Channel.Number);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the seven basic SMU kinds and sorts them by channel. Merge then swaps in
        /// composite units, and the loop filters masked and repeated slots. Composite kinds enter
        /// only by replacing a basic SMU whose slot they share, so a composite with no matching
        /// basic entry is never listed.
        /// </summary>
        private void InitSmuDescriptorsAndSmus(HpSmuCollection hpSmus, MpSmuCollection mpSmus, HrSmuCollection hrSmus, AsHrSmuCollection asHrSmus, HcSmuCollection hcSmus, N1265AGateControlHcSmuCollection n1265AGateControlHcSmus, DualHcSmuCollection dualHcSmus, UhcuCollection uhcus, HvcuCollection hvcus, UhvuCollection uhvus, PfSmuCollection pfSmus, HvSmuCollection hvSmus, Slot[] mask) {
            smuDescriptors = new SmuDescriptorSet();
            List<Smu> list = new List<Smu>();
            list.AddRange(hpSmus.ToArray());
            list.AddRange(mpSmus.ToArray());
            list.AddRange(hrSmus.ToArray());
            list.AddRange(asHrSmus.ToArray());
            list.AddRange(hcSmus.ToArray());
            list.AddRange(pfSmus.ToArray());
            list.AddRange(hvSmus.ToArray());
            list.Sort(delegate(Smu x, Smu y) {
                return ChannelUnitComparer.CompareChannel(x, y);
            });
            // Runs after sorting, so a composite unit takes the position of its earliest matched
            // basic SMU, and it may appear more than once.
            Merge(list, n1265AGateControlHcSmus, dualHcSmus, uhcus, hvcus, uhvus);
            List<Smu> list2 = new List<Smu>();
            for(int i = 0; i < list.Count; i++) {
                // Array.IndexOf uses Slot.Equals, so any slot equal to a mask entry is skipped.
                if(Array.IndexOf(mask, list[i].Slot) < 0) {
                    Smu item = list[i];
                    // Keeps only the first entry for each slot. After Merge, a composite that
                    // replaced the entries for two of its slots occupies both positions with the
                    // same Slot, so the second copy is dropped.
                    if(list.FindIndex(x => item.Slot.Equals(x.Slot)) == i) {
                        list2.Add(item);
                        // Numbers descriptors by position in the merged, sorted list, counting
                        // skipped entries. With four entries where index 1 is masked, the
                        // descriptors are 1, 3 and 4.
                        SmuDescriptor key = item.CreateDescriptor(i + 1);
                        map[key] = item;
                        smuDescriptors.Add(key);
                    }
                }
            }
            smus = list2.ToArray();
        }

        /// <summary>
        /// Set before constructing a ResourceMap for the change to take effect on it.
        /// </summary>
        public static bool UseNullSmus {
            get {
                return useNullSmus;
            }
            set {
                useNullSmus = value;
            }
        }

        /// <summary>
        /// Makes one null SMU per kept real SMU, numbered 1 to n, with slots taken in order from
        /// ModuleSlot.NullEnumerate. When disabled, an empty array is still assigned, because
        /// InitUnits reads its Length.
        /// </summary>
        private void InitNullSmuDescriptorsAndNullSmus() {
            nullSmuDescriptors = new SmuDescriptorSet();
            if(useNullSmus) {
                nullSmus = new NullSmu[smus.Length];
                for(int i = 0; i < nullSmus.Length; i++) {
                    ModuleSlot slot = ModuleSlot.NullEnumerate()[i];
                    NullSmu unit = new NullSmu(slot);
                    SmuDescriptor dsc = unit.CreateDescriptor(i + 1);
                    map[dsc] = unit;
                    nullSmuDescriptors.Add(dsc);
                    nullSmus[i] = unit;
                }
            }
            else {
                nullSmus = new NullSmu[0];
            }
        }

        /// <summary>
        /// Creates the single GNDU with descriptor number 0, apart from the 1-based numbering of
        /// the other families.
        /// </summary>
        private void InitGnduDescriptorsAndGndu() {
            gnduDescriptors = new SmuDescriptorSet();
            GnduSmu unit = new GnduSmu();
            SmuDescriptor dsc = unit.CreateDescriptor(0);
            map[dsc] = unit;
            gnduDescriptors.Add(dsc);
            gndus = new GnduSmu[] { unit };
        }

        /// <summary>
        /// Masked slots are skipped, but unlike SMUs there is no duplicate-slot check. Numbering is
        /// again the sorted position plus one, so masked entries leave gaps.
        /// </summary>
        private void InitCmuDescriptorsAndCmus(MfCmuCollection mfCmus, ScuuMfCmuCollection scuuMfCmus, Slot[] mask) {
            cmuDescriptors = new CmuDescriptorSet();
            ChannelUnitSequence list = new ChannelUnitSequence();
            list.AddRange(mfCmus.ToArray());
            list.AddRange(scuuMfCmus.ToArray());
            // ChannelUnitSequence.Sort applies that sequence's own ordering, not the channel
            // comparer used for SMUs.
            list.Sort();
            ArrayList list2 = new ArrayList();
            for(int i = 0; i < list.Count; i++) {
                if(Array.IndexOf(mask, list[i].Slot) < 0) {
                    Cmu item = (Cmu)list[i];
                    list2.Add(item);
                    CmuDescriptor key = item.CreateDescriptor(i + 1);
                    map[key] = item;
                    cmuDescriptors.Add(key);
                }
            }
            cmus = (Cmu[])list2.ToArray(typeof(Cmu));
        }

        /// <summary>
        /// Same pattern as the CMU initialiser, for the single SPGU collection: sort, skip masked
        /// slots, number by sorted position plus one.
        /// </summary>
        private void InitSpguDescriptorsAndSpgus(HvSpguCollection hvSpgus, Slot[] mask) {
            spguDescriptors = new SpguDescriptorSet();
            ChannelUnitSequence list = new ChannelUnitSequence();
            list.AddRange(hvSpgus.ToArray());
            list.Sort();
            ArrayList list2 = new ArrayList();
            for(int i = 0; i < list.Count; i++) {
                if(Array.IndexOf(mask, list[i].Slot) < 0) {
                    Spgu item = (Spgu)list[i];
                    list2.Add(item);
                    SpguDescriptor key = item.CreateDescriptor(i + 1);
                    map[key] = item;
                    spguDescriptors.Add(key);
                }
            }
            spgus = (Spgu[])list2.ToArray(typeof(Spgu));
        }

        /// <summary>
        /// Same pattern again for WGFMUs. Each kept unit is registered in `map` and in
        /// `wgfmuDescriptors`, and it goes into the array.
        /// </summary>
        private void InitWgfmuDescriptorsAndWgfmus(RsWgfmuCollection rsWgfmus, Slot[] mask) {
            wgfmuDescriptors = new WgfmuDescriptorSet();
            ChannelUnitSequence list = new ChannelUnitSequence();
            list.AddRange(rsWgfmus.ToArray());
            list.Sort();
            ArrayList list2 = new ArrayList();
            for(int i = 0; i < list.Count; i++) {
                if(Array.IndexOf(mask, list[i].Slot) < 0) {
                    Wgfmu item = (Wgfmu)list[i];
                    list2.Add(item);
                    WgfmuDescriptor key = item.CreateDescriptor(i + 1);
                    map[key] = item;
                    wgfmuDescriptors.Add(key);
                }
            }
            wgfmus = (Wgfmu[])list2.ToArray(typeof(Wgfmu));
        }

        /// <summary>
        /// Concatenates the families in the fixed order SMU, CMU, SPGU, WGFMU, GNDU, null SMU. This
        /// order decides the indices used by GetResourceDescriptor and the sequence written by
        /// BuildProc.
        /// </summary>
        private void InitDescriptors() {
            int count = 0;
            count += smuDescriptors.Count;
            count += cmuDescriptors.Count;
            count += spguDescriptors.Count;
            count += wgfmuDescriptors.Count;
            count += gnduDescriptors.Count;
            count += nullSmuDescriptors.Count;
            ResourceDescriptor[] dscs = new ResourceDescriptor[count];

            int index = 0;
            Array.Copy(smuDescriptors.ToArray(), 0, dscs, index, smuDescriptors.Count);
            index += smuDescriptors.Count;
            Array.Copy(cmuDescriptors.ToArray(), 0, dscs, index, cmuDescriptors.Count);
            index += cmuDescriptors.Count;
            Array.Copy(spguDescriptors.ToArray(), 0, dscs, index, spguDescriptors.Count);
            index += spguDescriptors.Count;
            Array.Copy(wgfmuDescriptors.ToArray(), 0, dscs, index, wgfmuDescriptors.Count);
            index += wgfmuDescriptors.Count;
            Array.Copy(gnduDescriptors.ToArray(), 0, dscs, index, gnduDescriptors.Count);
            index += gnduDescriptors.Count;
            Array.Copy(nullSmuDescriptors.ToArray(), 0, dscs, index, nullSmuDescriptors.Count);
            index += nullSmuDescriptors.Count;
            resourceDescriptors = new ResourceDescriptorSet(dscs);
        }

        /// <summary>
        /// Uses the same family order as InitDescriptors. Each family's array has as many units as
        /// its descriptor set, because both are filled in the same loop.
        /// </summary>
        private void InitUnits() {
            int count = 0;
            count += smus.Length;
            count += cmus.Length;
            count += spgus.Length;
            count += wgfmus.Length;
            count += gndus.Length;
            count += nullSmus.Length;
            units = new ChannelUnit[count];

            int index = 0;
            Array.Copy(smus, 0, units, index, smus.Length);
            index += smus.Length;
            Array.Copy(cmus, 0, units, index, cmus.Length);
            index += cmus.Length;
            Array.Copy(spgus, 0, units, index, spgus.Length);
            index += spgus.Length;
            Array.Copy(wgfmus, 0, units, index, wgfmus.Length);
            index += wgfmus.Length;
            Array.Copy(gndus, 0, units, index, gndus.Length);
            index += gndus.Length;
            Array.Copy(nullSmus, 0, units, index, nullSmus.Length);
            index += nullSmus.Length;
        }

        /// <summary>
        /// For each sorted entry, it tries the composite collections in a fixed precedence:
        /// N1265AGateControlHcSmu, DualHcSmu, Uhcu, Hvcu, then Uhvu. The first match replaces the
        /// entry and `continue` skips the rest, so a slot claimed by two kinds goes to the earlier
        /// one.
        /// </summary>
        private static void Merge(List<Smu> sorted, N1265AGateControlHcSmuCollection n1265AGateControlHcSmus, DualHcSmuCollection duals, UhcuCollection uhcus, HvcuCollection hvcus, UhvuCollection uhvus) {
            for(int i = 0; i < sorted.Count; i++) {
                N1265AGateControlHcSmu ut1 = FindMerger(n1265AGateControlHcSmus, sorted[i].Slot);
                if(ut1 != null) {
                    sorted[i] = ut1;
                    continue;
                }

                DualHcSmu ut = FindMerger(duals, sorted[i].Slot);
                if(ut != null) {
                    sorted[i] = ut;
                    continue;
                }

                Uhcu ut2 = FindMerger(uhcus, sorted[i].Slot);
                if(ut2 != null) {
                    sorted[i] = ut2;
                    continue;
                }

                Hvcu ut3 = FindMerger(hvcus, sorted[i].Slot);
                if(ut3 != null) {
                    sorted[i] = ut3;
                    continue;
                }

                Uhvu ut4 = FindMerger(uhvus, sorted[i].Slot);
                if(ut4 != null) {
                    sorted[i] = ut4;
                    continue;
                }
            }
        }

        /// <summary>
        /// Matches on either the dual unit's own slot or its Slave slot, so both halves of the pair
        /// map to the same unit. It returns null when nothing matches.
        /// </summary>
        private static DualHcSmu FindMerger(DualHcSmuCollection duals, Slot slot) {
            for(int i = 0; i < duals.Count; i++) {
                DualHcSmu u = duals[i];
                if(slot.Equals(u.Slot) || slot.Equals(u.Slave)) {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches either the Uhcu's Slot or its ISmu slot, and returns the first such unit in
        /// collection order.
        /// </summary>
        private static Uhcu FindMerger(UhcuCollection uhcus, Slot slot) {
            for(int i = 0; i < uhcus.Count; i++) {
                Uhcu u = uhcus[i];
                if(slot.Equals(u.Slot) || slot.Equals(u.ISmu)) {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches only the unit's own Slot; this kind has no second slot to check.
        /// </summary>
        private static N1265AGateControlHcSmu FindMerger(N1265AGateControlHcSmuCollection n1265AGateControlHcSmus, Slot slot) {
            for(int i = 0; i < n1265AGateControlHcSmus.Count; i++) {
                N1265AGateControlHcSmu u = n1265AGateControlHcSmus[i];
                if(slot.Equals(u.Slot)) {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// Same two-slot match as the Uhcu overload, applied to the Hvcu collection.
        /// </summary>
        private static Hvcu FindMerger(HvcuCollection hvcus, Slot slot) {
            for(int i = 0; i < hvcus.Count; i++) {
                Hvcu u = hvcus[i];
                if(slot.Equals(u.Slot) || slot.Equals(u.ISmu)) {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// Same two-slot match applied to the Uhvu collection, despite the parameter name.
        /// </summary>
        private static Uhvu FindMerger(UhvuCollection uhcus, Slot slot) {
            for(int i = 0; i < uhcus.Count; i++) {
                Uhvu u = uhcus[i];
                if(slot.Equals(u.Slot) || slot.Equals(u.ISmu)) {
                    return u;
                }
            }
            return null;
        }

        /// <summary>
        /// Repeats the SMU initialiser without Merge and without the composite collections, so each
        /// basic SMU keeps its own entry. Masking, duplicate-slot filtering and sorted-position
        /// numbering follow the same rules as InitSmuDescriptorsAndSmus.
        /// </summary>
        private void InitRawSmuDescriptorsAndRawSmus(HpSmuCollection hpSmus, MpSmuCollection mpSmus, HrSmuCollection hrSmus, AsHrSmuCollection asHrSmus, HcSmuCollection hcSmus, PfSmuCollection pfSmus, HvSmuCollection hvSmus, Slot[] mask) {
            rawSmuDescriptors = new SmuDescriptorSet();
            List<Smu> list = new List<Smu>();
            list.AddRange(hpSmus.ToArray());
            list.AddRange(mpSmus.ToArray());
            list.AddRange(hrSmus.ToArray());
            list.AddRange(asHrSmus.ToArray());
            list.AddRange(hcSmus.ToArray());
            list.AddRange(pfSmus.ToArray());
            list.AddRange(hvSmus.ToArray());
            list.Sort(delegate(Smu x, Smu y) {
                return ChannelUnitComparer.CompareChannel(x, y);
            });
            List<Smu> list2 = new List<Smu>();
            for(int i = 0; i < list.Count; i++) {
                if(Array.IndexOf(mask, list[i].Slot) < 0) {
                    Smu item = list[i];
                    // As in the merged version, only the first entry for each slot is kept.
                    if(list.FindIndex(x => item.Slot.Equals(x.Slot)) == i) {
                        list2.Add(item);
                        SmuDescriptor key = item.CreateDescriptor(i + 1);
                        // Registers into `rawMap` only, so these SMUs are never returned by the
                        // indexers.
                        rawMap[key] = item;
                        rawSmuDescriptors.Add(key);
                    }
                }
            }
            rawSmus = list2.ToArray();
        }

        public SmuDescriptorSet GetRawSmuDescriptors() {
            return rawSmuDescriptors.Clone();
        }

        /// <summary>
        /// Returns the Hashtable itself, not a copy, so changes made by callers show up in this
        /// map.
        /// </summary>
        public Hashtable RawMap {
            get {
                return rawMap;
            }
        }
    }
}
