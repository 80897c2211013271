/*
 * Checks whether SMUs named for a combination command are free to use, given the current unit
 * configuration. Each public AssertAvailability overload takes a command object and one or two SMU
 * descriptors; overloads taking two SMUs first reject the same SMU given twice, then check each
 * SMU on its own. The per-SMU check maps the descriptor to its channel number and throws
 * AssertAvailabilityException when that number already belongs to a combination, skipping the
 * combination the command itself builds. Results are reported only through exceptions; a passing
 * call returns nothing.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    using System;

    using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

    public class UnitComposition
    {
        /// <summary>
        /// Display text handed to AssertAvailabilityException to name the combination that already
        /// holds the SMU.
        /// </summary>
        private static readonly string dualHCSMUText = "Dual HCSMU Combination";
        private static readonly string uhcText = "N1265A Ultra High Current Expander";
        private static readonly string gateText = "N1265A Gate Control";
        private static readonly string hvText = "N1266A HVSMU Current Expander";
        private static readonly string uhvText = "N1268A Ultra High Voltage Expander";
        private static readonly string cmaText = "N1272A Device Capacitance Selector";
        /// <summary>
        /// Source of the SMU map and of the combination lists searched below; the constructor
        /// stores it without a null check.
        /// </summary>
        private UnitConfiguration unitConfig;

        public UnitComposition(UnitConfiguration unitConfig)
        {
            this.unitConfig = unitConfig;
        }

        /// <summary>
        /// Pch is exempt only from the dual HC SMU check, and the two SMUs are not compared with
        /// each other.
        /// </summary>
        public void AssertAvailability(Pch pch, SmuDescriptor smu1, SmuDescriptor smu2)
        {
            AssertNoDuplicateUse(pch, smu1);
            AssertNoDuplicateUse(pch, smu2);
        }

        /// <summary>
        /// The identity check runs first, so passing the same SMU twice fails with the
        /// identical-control exception before any availability check.
        /// </summary>
        public void AssertAvailability(Erpfuhca erpfuhca, SmuDescriptor smu1, SmuDescriptor smu2)
        {
            AssertIdentical(erpfuhca, smu1, smu2);
            AssertNoDuplicateUse(erpfuhca, smu1);
            AssertNoDuplicateUse(erpfuhca, smu2);
        }

        public void AssertAvailability(Erpfhca erpfhca, SmuDescriptor smu)
        {
        }

        public void AssertAvailability(Erpfga erpfga, SmuDescriptor smu)
        {
            AssertNoDuplicateUse(erpfga, smu);
        }

        public void AssertAvailability(Erhvca erhvca, SmuDescriptor smu1, SmuDescriptor smu2)
        {
            AssertIdentical(erhvca, smu1, smu2);
            AssertNoDuplicateUse(erhvca, smu1);
            AssertNoDuplicateUse(erhvca, smu2);
        }

        public void AssertAvailability(Eruhva eruhva, SmuDescriptor smu1, SmuDescriptor smu2)
        {
            AssertIdentical(eruhva, smu1, smu2);
            AssertNoDuplicateUse(eruhva, smu1);
            AssertNoDuplicateUse(eruhva, smu2);
        }

        public void AssertAvailability(Erpfda erpfda, SmuDescriptor smu)
        {
        }

        public void AssertAvailability(Ercmaa ercmaa, SmuDescriptor smu)
        {
        }

        /// <summary>
        /// Throws only when both SMUs are non-null and CompareTo reports equality; for commands
        /// other than the three listed it does nothing even on a match.
        /// </summary>
        private void AssertIdentical(AsciiCommand command, SmuDescriptor smu1, SmuDescriptor smu2)
        {
            if (smu1 != null && smu2 != null && smu1.CompareTo(smu2) == 0)
            {
                if (command is Erpfuhca)
                {
                    throw new IdenticalUhcuControlSmuException();
                }
                else if (command is Erhvca)
                {
                    throw new IdenticalHvcuControlSmuException();
                }
                else if (command is Eruhva)
                {
                    throw new IdenticalUhvuControlSmuException();
                }
            }
        }

        /// <summary>
        /// A null SMU passes silently. Otherwise the channel number is tested against each
        /// combination in turn and the first hit throws; each command is exempt from the check for
        /// the combination it builds itself. Example: for Erhvca a channel already in an Hvcu
        /// passes that check, but the same channel in a Uhcu throws.
        /// </summary>
        private void AssertNoDuplicateUse(AsciiCommand command, SmuDescriptor smu)
        {
            int smuNumber;

            if (smu == null)
            {
                return;
            }

            // SMUs absent from the maskless map pass, and only mapped descriptors reach the
            // indexer below.
            if (!this.unitConfig.MasklessMap.SmuDescriptors.Contains(smu))
            {
                return;
            }

            smuNumber = this.unitConfig.MasklessMap[smu].Channel.Number;

            if (!(command is Pch))
            {
                if (this.IsUsedInDualHcSmu(smuNumber))
                {
                    throw new AssertAvailabilityException(smu.Name.ToString(), dualHCSMUText);
                }
            }

            // Erpfuhca and Erpfga both skip the Uhcu and gate-control checks.
            if (!(command is Erpfuhca) && !(command is Erpfga))
            {
                if (this.IsUsedInUhcu(smuNumber))
                {
                    throw new AssertAvailabilityException(smu.Name.ToString(), uhcText);
                }

                if (this.IsUsedInN1265AGateControlSmu(smuNumber))
                {
                    throw new AssertAvailabilityException(smu.Name.ToString(), gateText);
                }
            }

            if (!(command is Erhvca))
            {
                if (this.IsUsedInHvcu(smuNumber))
                {
                    throw new AssertAvailabilityException(smu.Name.ToString(), hvText);
                }
            }

            if (!(command is Eruhva))
            {
                if (this.IsUsedInUhvu(smuNumber))
                {
                    throw new AssertAvailabilityException(smu.Name.ToString(), uhvText);
                }
            }

            if (!(command is Ercmaa))
            {
                if (this.IsUsedInCma(smuNumber))
                {
                    throw new AssertAvailabilityException(smu.Name.ToString(), cmaText);
                }
            }

            if (!(command is Erpfda))
            {
                if (this.IsUsedInN1265ASmu(smuNumber))
                {
                    throw new AssertAvailabilityException(smu.Name.ToString(), uhcText);
                }
            }
        }

        /// <summary>
        /// A channel counts as used if it matches either the Slot or the Slave number of any pair.
        /// </summary>
        private bool IsUsedInDualHcSmu(int number)
        {
            for (int i = 0; i < this.unitConfig.DualHcSmusCore.Count; i++)
            {
                DualHcSmu smu = this.unitConfig.DualHcSmusCore[i];

                if (smu.Slot.Number == number || smu.Slave.Number == number)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches either the unit's own slot or its ISmu number; IsUsedInHvcu and IsUsedInUhvu
        /// follow the same rule.
        /// </summary>
        private bool IsUsedInUhcu(int number)
        {
            for (int i = 0; i < this.unitConfig.UhcusCore.Count; i++)
            {
                Uhcu uhcu = this.unitConfig.UhcusCore[i];

                if (uhcu.Slot.Number == number || uhcu.ISmu.Number == number)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches both the HC and PF gate-control lists; a slot match in either counts.
        /// </summary>
        private bool IsUsedInN1265AGateControlSmu(int number)
        {
            for (int i = 0; i < this.unitConfig.N1265AGateControlHcSmusCore.Count; i++)
            {
                N1265AGateControlHcSmu smu = this.unitConfig.N1265AGateControlHcSmusCore[i];

                if (smu.Slot.Number == number)
                {
                    return true;
                }
            }

            for (int i = 0; i < this.unitConfig.N1265AGateControlPfSmusCore.Count; i++)
            {
                PfSmu smu = this.unitConfig.N1265AGateControlPfSmusCore[i];

                if (smu.Slot.Number == number)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsUsedInHvcu(int number)
        {
            for (int i = 0; i < this.unitConfig.HvcusCore.Count; i++)
            {
                Hvcu hvcu = this.unitConfig.HvcusCore[i];

                if (hvcu.Slot.Number == number || hvcu.ISmu.Number == number)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsUsedInUhvu(int number)
        {
            for (int i = 0; i < this.unitConfig.UhvusCore.Count; i++)
            {
                Uhvu uhvu = this.unitConfig.UhvusCore[i];

                if (uhvu.Slot.Number == number || uhvu.ISmu.Number == number)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Looks only at slot numbers in N1272AGateControlMpSmusCore.
        /// </summary>
        private bool IsUsedInCma(int number)
        {
            for (int i = 0; i < this.unitConfig.N1272AGateControlMpSmusCore.Count; i++)
            {
                MpSmu mpSmu = this.unitConfig.N1272AGateControlMpSmusCore[i];

                if (mpSmu.Slot.Number == number)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Searches the N1265AHpSmusCore and N1265AMpSmusCore lists; a slot match in either counts.
        /// </summary>
        private bool IsUsedInN1265ASmu(int number)
        {
            for (int i = 0; i < this.unitConfig.N1265AHpSmusCore.Count; i++)
            {
                HpSmu hpSmu = this.unitConfig.N1265AHpSmusCore[i];

                if (hpSmu.Slot.Number == number)
                {
                    return true;
                }
            }

            for (int i = 0; i < this.unitConfig.N1265AMpSmusCore.Count; i++)
            {
                MpSmu mpSmu = this.unitConfig.N1265AMpSmusCore[i];

                if (mpSmu.Slot.Number == number)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
