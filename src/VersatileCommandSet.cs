/*
 * Keeps one static table of template instruction objects and uses it to answer two questions about
 * a mnemonic string: whether it is recognized, and which instruction object to build for it. The
 * static constructor fills the supported table and derives the public descriptor list from it in
 * the same order. It then sets up a separate table of obsolete instructions. FindInSet searches
 * the descriptor list and then the obsolete table, returning a descriptor or null.
 * CreateInstruction searches the supported and obsolete templates and returns a clone, or a new
 * NullInstruction when nothing matches; all state is static, set once when the type is first used,
 * and both lookups are linear scans by == comparison.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using System;
    using System.Collections.Generic;
    using Agilent.B1500.DataModels;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

    /// <summary>
    /// Versatile instruction set pimitive
    /// </summary>
    public class VersatileCommandSet
    {
        #region Fields ......................................................................
        /// <summary>
        /// Supported resources
        /// </summary>
        private static readonly IInstruction[] Set;

        /// <summary>
        /// Obsolete resources
        /// </summary>
        private static readonly IInstruction[] Obsoletes;

        /// <summary>
        /// Supported mnemonics list
        /// </summary>
        public static readonly DescriptorSet Mnemonics;
        #endregion

        #region Constructor .................................................................
        /// <summary>
        /// static constructor
        /// </summary>
        static VersatileCommandSet()
        {
            // Each entry is a template that CreateInstruction clones. Order matters because the
            // descriptor list below follows it and both lookups return the first match, so if two
            // entries ever shared a mnemonic the earlier one would win. Most commands are wrapped
            // in VersatileCommandWriter, while End, St and the buffer reader use their own types.
            // A few commands are built with a parameter list or a mode option, and that configured
            // object is what gets cloned.
            Set = new IInstruction[]
            {
                // -----------------------------------------------------------------------------
                // Not defined commands
                // -----------------------------------------------------------------------------
                new NullInstruction(),

                // -----------------------------------------------------------------------------
                // Special commands
                // -----------------------------------------------------------------------------
                new VersatileDataBufferReader(),

                // -----------------------------------------------------------------------------
                // Stream instructions without parameters
                // -----------------------------------------------------------------------------
                new VersatileCommandWriter(new Aad()),
                new VersatileCommandWriter(new ActTypical()),
                new VersatileCommandWriter(new Acv()),
                new VersatileCommandWriter(new Adj()),
                new VersatileCommandWriter(new AitTypical()),
                new VersatileCommandWriter(new Av()),
                new VersatileCommandWriter(new Az()),
                new VersatileCommandWriter(new Bc()),
                new VersatileCommandWriter(new Bdm()),
                new VersatileCommandWriter(new Bdt()),
                new VersatileCommandWriter(new Bdv()),
                new VersatileCommandWriter(new Bgi()),
                new VersatileCommandWriter(new Bgv()),
                new VersatileCommandWriter(new Bsi()),
                new VersatileCommandWriter(new Bsm()),
                new VersatileCommandWriter(new Bssi()),
                new VersatileCommandWriter(new Bssv()),
                new VersatileCommandWriter(new Bst()),
                new VersatileCommandWriter(new Bsv()),
                new VersatileCommandWriter(new Bsvm()),
                new VersatileCommandWriter(new Cmm()),
                new VersatileCommandWriter(new Dcv()),
                new VersatileCommandWriter(new Di()),
                new VersatileCommandWriter(new Do(new DoParameterList())),
                new VersatileCommandWriter(new Dsmplarm()),
                new VersatileCommandWriter(new Dsmplflush()),
                new VersatileCommandWriter(new Dsmplsetup()),
                new VersatileCommandWriter(new Dv()),
                new VersatileCommandWriter(new Dz()),
                new VersatileEndCommandWriter(new End(new EndParameterList())),
                new VersatileCommandWriter(new Erc()),
                new VersatileCommandWriter(new Ercmaa()),
                new VersatileCommandWriter(new Ercmagrd()),
                new VersatileCommandWriter(new Ercmaio()),
                new VersatileCommandWriter(new Erhpa()),
                new VersatileCommandWriter(new Erhpe()),
                new VersatileCommandWriter(new Erhpl()),
                new VersatileCommandWriter(new Erhpp()),
                new VersatileCommandWriter(new Erhpqg(Erhpqg.ModeOption.Disable)),
                new VersatileCommandWriter(new Erhpr()),
                new VersatileCommandWriter(new Erhps()),
                new VersatileCommandWriter(new Erhvp()),
                new VersatileCommandWriter(new Erhvs()),
                new VersatileCommandWriter(new Erm()),
                new VersatileCommandWriter(new Ermod()),
                new VersatileCommandWriter(new Erpfda()),
                new VersatileCommandWriter(new Erpfdp()),
                new VersatileCommandWriter(new Erpfds()),
                new VersatileCommandWriter(new Erpfga()),
                new VersatileCommandWriter(new Erpfgp()),
                new VersatileCommandWriter(new Erpfgr()),
                new VersatileCommandWriter(new Erpfqg()),
                new VersatileCommandWriter(new Erpfuhca()),
                new VersatileCommandWriter(new Erssp()),
                new VersatileCommandWriter(new Fc()),
                new VersatileCommandWriter(new Fmt(new FmtParameterList())),
                new VersatileCommandWriter(new Hvsmuop(Hvsmuop.ModeOption.Enable)),
                new VersatileCommandWriter(new Lgi()),
                new VersatileCommandWriter(new Lgv()),
                new VersatileCommandWriter(new LimTypical()),
                new VersatileCommandWriter(new Lsi()),
                new VersatileCommandWriter(new Lsm()),
                new VersatileCommandWriter(new Lssi()),
                new VersatileCommandWriter(new Lssv()),
                new VersatileCommandWriter(new Lstm()),
                new VersatileCommandWriter(new Lsv()),
                new VersatileCommandWriter(new Lsvm()),
                new VersatileCommandWriter(new Mcc()),
                new VersatileCommandWriter(new Mcpnt()),
                new VersatileCommandWriter(new Mcpnx()),
                new VersatileCommandWriter(new Mcpt()),
                new VersatileCommandWriter(new Mcpwnx()),
                new VersatileCommandWriter(new Mcpws()),
                new VersatileCommandWriter(new Mdcv()),
                new VersatileCommandWriter(new Mi()),
                new VersatileCommandWriter(new Ml()),
                new VersatileCommandWriter(new MmTypical()),
                new VersatileCommandWriter(new Msc()),
                new VersatileCommandWriter(new Msp()),
                new VersatileCommandWriter(new Mt()),
                new VersatileCommandWriter(new Mtdcv()),
                new VersatileCommandWriter(new Mv()),
                new VersatileCommandWriter(new Odsw()),
                new VersatileCommandWriter(new Os()),
                new VersatileCommandWriter(new Osx()),
                new VersatileCommandWriter(new Pa()),
                new VersatileCommandWriter(new Pad()),
                new VersatileCommandWriter(new Pax()),
                new VersatileCommandWriter(new Pdcv()),
                new VersatileCommandWriter(new Pi()),
                new VersatileCommandWriter(new Pt()),
                new VersatileCommandWriter(new Ptdcv()),
                new VersatileCommandWriter(new Pv()),
                new VersatileCommandWriter(new Pwdcv()),
                new VersatileCommandWriter(new Pwi()),
                new VersatileCommandWriter(new Pwv()),
                new VersatileCommandWriter(new Qsc()),
                new VersatileCommandWriter(new Qsl()),
                new VersatileCommandWriter(new Qsm()),
                new VersatileCommandWriter(new Qso()),
                new VersatileCommandWriter(new Qsr()),
                new VersatileCommandWriter(new Qst()),
                new VersatileCommandWriter(new Qsv()),
                new VersatileCommandWriter(new Qsz()),
                new VersatileCommandWriter(new Rc()),
                new VersatileCommandWriter(new Ri()),
                new VersatileCommandWriter(new Rm()),
                new VersatileCommandWriter(new Ru(new RuParameterList())),
                new VersatileCommandWriter(new Rv()),
                new VersatileCommandWriter(new Rz()),
                new VersatileCommandWriter(new Sar()),
                new VersatileCommandWriter(new Scr(new ScrParameterList())),
                new VersatileCommandWriter(new Ser()),
                new VersatileCommandWriter(new Sim()),
                new VersatileCommandWriter(new Sopc()),
                new VersatileCommandWriter(new Sovc()),
                new VersatileCommandWriter(new Spm()),
                new VersatileCommandWriter(new Spp()),
                new VersatileCommandWriter(new Spper()),
                new VersatileCommandWriter(new SprmTypical()),
                new VersatileCommandWriter(new Spt()),
                new VersatileCommandWriter(new Spv()),
                new VersatileCommandWriter(new Spupd()),
                new VersatileCommandWriter(new Srp()),
                new VersatileStCommandWriter(new St(new StParameterList())),
                new VersatileCommandWriter(new Stgp()),
                new VersatileCommandWriter(new Tacv()),
                new VersatileCommandWriter(new Tc()),
                new VersatileCommandWriter(new Tdcv()),
                new VersatileCommandWriter(new Tdi()),
                new VersatileCommandWriter(new Tdv()),
                new VersatileCommandWriter(new Tgmo()),
                new VersatileCommandWriter(new Tgp()),
                new VersatileCommandWriter(new Tgpc()),
                new VersatileCommandWriter(new Tgsi()),
                new VersatileCommandWriter(new Tgso()),
                new VersatileCommandWriter(new Tgxo()),
                new VersatileCommandWriter(new Ti()),
                new VersatileCommandWriter(new Tiv()),
                new VersatileCommandWriter(new Tm()),
                new VersatileCommandWriter(new Tmacv()),
                new VersatileCommandWriter(new Tmdcv()),
                new VersatileCommandWriter(new Tsc()),
                new VersatileCommandWriter(new Tsq()),
                new VersatileCommandWriter(new Tsr()),
                new VersatileCommandWriter(new Ttc()),
                new VersatileCommandWriter(new Tti()),
                new VersatileCommandWriter(new Ttiv()),
                new VersatileCommandWriter(new Ttv()),
                new VersatileCommandWriter(new Tv()),
                new VersatileCommandWriter(new Var(new VarParameterList())),
                new VersatileCommandWriter(new Wacv()),
                new VersatileCommandWriter(new Wat()),
                new VersatileCommandWriter(new Wdcv()),
                new VersatileCommandWriter(new Wfc()),
                new VersatileCommandWriter(new Wi()),
                new VersatileCommandWriter(new Wm()),
                new VersatileCommandWriter(new Wmacv()),
                new VersatileCommandWriter(new Wmdcv()),
                new VersatileCommandWriter(new Wmfc()),
                new VersatileCommandWriter(new Wncc()),
                new VersatileCommandWriter(new Wnx()),
                new VersatileCommandWriter(new Ws()),
                new VersatileCommandWriter(new Wsi()),
                new VersatileCommandWriter(new Wsv()),
                new VersatileCommandWriter(new Wsx()),
                new VersatileCommandWriter(new Wt()),
                new VersatileCommandWriter(new Wtacv()),
                new VersatileCommandWriter(new Wtdcv()),
                new VersatileCommandWriter(new Wtfc()),
                new VersatileCommandWriter(new Wv()),
                new VersatileCommandWriter(new Xe()),
            };

            // The public descriptor list is derived from Set rather than written out separately,
            // with one Descriptor per entry built from that entry's mnemonic and added in Set's
            // order.
            Mnemonics = new DescriptorSet();
            // This loop must run after Set is assigned, since it reads every entry; run any
            // earlier, it would enumerate a null array.
            foreach (IInstruction instruction in Set)
            {
                // NullInstruction, placed first in Set, also adds a descriptor here, so its
                // mnemonic is reported as supported by FindInSet just like any real command.
                Mnemonics.Add(new Descriptor(instruction.Mnemonic));
            }
            
            // Obsolete Set
            Obsoletes = new IInstruction[]
            {
                new ObsoleteInstruction("AbortOnError"),
            };
        }
        #endregion ..............................................................................................

        #region Method.......................................................................
        /// <summary>
        /// Find in supported mnemonics
        /// </summary>
        /// <param name="mnemonic">mnemonic</param>
        /// <returns>enabled descriptor or null</returns>
        public static IDescriptor FindInSet(string mnemonic)
        {
            // A null mnemonic is rejected up front, so it can never match a descriptor.
            // CreateInstruction has no such guard and compares null like any other value.
            if(mnemonic == null)
            {
                return null;
            }
            
            // Supported instruction
            for (int index = 0; index < Mnemonics.Count; index++)
            {
                // Supported mnemonics are checked first, by == against each descriptor Name in
                // list order. No trimming or case folding is done, so the caller must pass the
                // mnemonic in exactly the form the instruction reports it.
                if (mnemonic == Mnemonics[index].Name)
                {
                    // The stored descriptor itself is returned, so repeated calls for the same
                    // supported mnemonic give back the same object from the shared static list.
                    return Mnemonics[index];
                }
            }

            // Obsolete instruction
            for (int index = 0; index < Obsoletes.Length; index++)
            {
                // Obsolete mnemonics are reached only when no supported descriptor matched. They
                // are looked up in Obsoletes directly because that table is built after the
                // descriptor loop and is never added to Mnemonics.
                if (mnemonic == Obsoletes[index].Mnemonic)
                {
                    // Unlike the supported case, a fresh Descriptor is built from the caller's
                    // string on every call. Two lookups of the same obsolete mnemonic therefore
                    // return distinct objects, and nothing is added to Mnemonics.
                    return new Descriptor(mnemonic);
                }
            }

            // Null signals an unrecognized mnemonic; CreateInstruction answers the same case with
            // a NullInstruction object instead.
            return null;
        }

        /// <summary>
        /// Create instruction
        /// </summary>
        /// <param name="mnemonic">mnemonic</param>
        /// <returns>instiantiated instruction</returns>
        /// <remarks>
        /// supported and obsolete mnemonic will be instiantiated, others will be NullInstruction
        /// </remarks>
        public static IInstruction CreateInstruction(string mnemonic)
        {
            // List from supported
            for (int index = 0; index < Set.Length; index++)
            {
                // The search runs over the instruction templates rather than the descriptor list,
                // in the same order, so a mnemonic FindInSet reports as supported resolves here to
                // the first template whose Mnemonic matches.
                if (Set[index].Mnemonic == mnemonic)
                {
                    // The template is cloned rather than returned, so the object kept in the
                    // static Set is not itself handed out to callers; the cast turns Clone's
                    // result back into IInstruction.
                    return (IInstruction)Set[index].Clone();
                }
            }

            // List from obsolete
            for (int index = 0; index < Obsoletes.Length; index++)
            {
                // Obsolete entries are consulted only after every supported template missed, so a
                // name present in both tables would always resolve to the supported one.
                if (Obsoletes[index].Mnemonic == mnemonic)
                {
                    // An obsolete mnemonic still yields a clone of its ObsoleteInstruction
                    // template rather than a NullInstruction, which is what the remarks mean by
                    // obsolete mnemonics being instantiated.
                    return (IInstruction)Obsoletes[index].Clone();
                }
            }

            // Any other input, including null unless some template reports a null mnemonic, gets a
            // new NullInstruction, so the caller receives an object rather than null for an
            // unknown mnemonic. This is a fresh instance, not a clone of the NullInstruction kept
            // in Set.
            return new NullInstruction();
        }
        #endregion
    }
}
