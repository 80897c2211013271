using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Versatile observable type.
    /// </summary>
    public abstract class VersatileObservableType : AutoMarshalByRefObject, IDescriptor, IComparable, ICloneable
    {
        public static readonly VersatileObservableType SmuV = null;

        public static readonly VersatileObservableType SmuI = null;

        public static readonly VersatileObservableType SmuC = new SmuCType();

        public static readonly VersatileObservableType CmuReZ = new CmuReZType();

        public static readonly VersatileObservableType CmuImZ = new CmuImZType();

        public static readonly VersatileObservableType CmuReY = new CmuReYType();

        public static readonly VersatileObservableType CmuImY = new CmuImYType();

        public static readonly VersatileObservableType CmuF = new CmuFreqType();

        public static readonly VersatileObservableType CmuAc = new CmuAcType();

        public static readonly VersatileObservableType CmuDc = null;

        public static readonly VersatileObservableType CmuDcMonitor = new CmuDcMonitorType();

        public static readonly VersatileObservableType CmuAcMonitor = new CmuAcMonitorType();

        /// <summary>
        /// The search space of all three FindInSet overloads. A type missing here cannot be found
        /// by code, obsolete name or descriptor, and the setup falls back to its default. The first
        /// match in this order wins.
        /// </summary>
        public static readonly DescriptorSet All = new DescriptorSet
        {
            SmuC,
            CmuReZ,
            CmuImZ,
            CmuReY,
            CmuImY,
            CmuF,
            CmuAc,
            CmuDcMonitor,
            CmuAcMonitor,
        };

        /// <summary>
        /// Candidates for SMU units. With only SmuC here, an SMU setup can hold no other type
        /// through SetType or UpdateType.
        /// </summary>
        public static readonly DescriptorSet SmuSet = new DescriptorSet { SmuC };

        /// <summary>
        /// Candidates for CMU units, in the order that SetType's index refers to.
        /// </summary>
        public static readonly DescriptorSet CmuSet = new DescriptorSet
        {
            CmuReZ,
            CmuImZ,
            CmuReY,
            CmuImY,
            CmuF,
            CmuAc,
            CmuDcMonitor,
            CmuAcMonitor,
        };

        /// <summary>
        /// Gets the name of the computation type.
        /// </summary>
        /// <value>A localized name of the computation type.</value>
        public string Name
        {
            get
            {
                return this.GetName();
            }
        }

        /// <summary>
        /// Gets the description of the computation type.
        /// </summary>
        /// <value>Some description.</value>
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the computation type tag.
        /// </summary>
        /// <value>An instrument specific tag.</value>
        public string Tag
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets an integer code.
        /// </summary>
        /// <value>An integer value.</value>
        public int Code
        {
            get
            {
                return this.GetCode();
            }
        }

        /// <summary>
        /// Gets a non-translated name.
        /// </summary>
        /// <value>A non-translated name.</value>
        public string DefaultName
        {
            get
            {
                return this.GetDefaultName();
            }
        }

        /// <summary>
        /// Gets the physical unit of the computation type.
        /// </summary>
        /// <value>The physical unit.</value>
        public PhysicalUnit PhysicalUnit
        {
            get
            {
                return this.GetPhysicalUnit();
            }
        }

        /// <summary>
        /// Makes a shallow copy of this instance.
        /// </summary>
        /// <returns>A shallow copy of the object.</returns>
        public object Clone()
        {
            // Instances hold no state, so returning this serves as a copy and keeps identity with
            // the static fields.
            return this;
        }

        /// <summary>
        /// Compares the name to another.
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>
        /// Zero if this two instance have the same name; <br/>
        /// Minus if the name of this instance is less than the name of another instance; <br/>
        /// Plus if the name of this instance is greater than the name of another instance.
        /// </returns>
        /// <exception cref="ArgumentException"><paramref name="obj"/> isn't a <see cref="VersatileObservableType"/> instance.</exception>
        public int CompareTo(object obj)
        {
            try
            {
                VersatileObservableType type = (VersatileObservableType)obj;
                // Orders by the display name using the current culture's string comparison; a
                // non-VersatileObservableType argument becomes ArgumentException.
                return this.GetName().CompareTo(type.GetName());
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Determines whether this instance equals to the specified object.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance equals to the specified object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            try
            {
                // Equality is by name, so two instances of one subclass are equal. Any exception,
                // such as for another type or null, yields false.
                return this.CompareTo(obj) == 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a hash code which is calculated by its <see cref="GetName"/>.
        /// This method exactly returns the hash code of the name.
        /// </summary>
        /// <returns>A hash code.</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with Equals: both rest on GetName, so equal types hash alike.
            return this.GetName().GetHashCode();
        }

        /// <summary>
        /// Returns a localized name.
        /// </summary>
        /// <returns>
        /// A localized name.
        /// </returns>
        public override string ToString()
        {
            return this.GetName();
        }

        /// <summary>
        /// Returns an instance that equals to a specified code.
        /// </summary>
        /// <param name="code">An integer value that is returned by <see cref="Code"/>.</param>
        /// <returns>
        /// A type instance of <see cref="VersatileObservableType"/> equals to the specified code,
        /// or <c>null</c>, if there is no instance equals to the specified code.
        /// </returns>
        public static VersatileObservableType FindInSet(int code)
        {
            // Only instances in All are searched, in order. For example, 7 returns CmuF and 12
            // returns CmuReZ; a code that no listed instance returns, such as 0, gives null.
            for (int i = 0; i < All.Count; i++)
            {
                VersatileObservableType type = (VersatileObservableType)All[i];
                if (type.GetCode() == code)
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an instance that equals to a specified name.
        /// </summary>
        /// <param name="value">A user-friendly name that is returned by <see cref="Name"/>.</param>
        /// <returns>
        /// A type instance of <see cref="VersatileObservableType"/> equals to the specified name,
        /// or <c>null</c>, if there is no instance equals to the specified name.
        /// </returns>
        public static VersatileObservableType FindInSet(string value)
        {
            for (int i = 0; i < All.Count; i++)
            {
                VersatileObservableType type = (VersatileObservableType)All[i];
                // Compares with the obsolete name using ordinal, case-sensitive equality. For
                // example, "SMU C" returns SmuC and "CMU F" returns CmuF, but "SMU Quasi-Static C"
                // returns null.
                if (type.GetObsoleteName() == value)
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an instance that equals to a specified type.
        /// </summary>
        /// <param name="type">An <see cref="IDescriptor"/> instance that is returned by <see cref="Type"/>.</param>
        /// <returns>
        /// A type instance of <see cref="VersatileObservableType"/> equals to the specified type,
        /// or <c>null</c>, if there is no instance equals to the specified type.
        /// </returns>
        public static VersatileObservableType FindInSet(IDescriptor type)
        {
            for (int i = 0; i < All.Count; i++)
            {
                // Uses the element's Equals, so only a VersatileObservableType with the same name
                // matches and any other descriptor gives false. The shared instance from All is
                // returned, not the argument.
                if (All[i].Equals(type))
                {
                    return (VersatileObservableType)All[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Display name that drives equality, ordering and hashing, so it must be unique among the
        /// types in All.
        /// </summary>
        protected abstract string GetName();

        /// <summary>
        /// Prefix for names created by the sequence's Add, followed by a one-based position, such
        /// as "R1".
        /// </summary>
        protected abstract string GetDefaultName();

        protected abstract PhysicalUnit GetPhysicalUnit();

        /// <summary>
        /// Name matched when TypeIO is read from XML; it may differ from GetName, as for SmuC and
        /// CmuF.
        /// </summary>
        protected abstract string GetObsoleteName();

        /// <summary>
        /// Persisted through TypeCodeIO and looked up by FindInSet, so it must be unique within All
        /// and stay unchanged for saved setups to load.
        /// </summary>
        protected abstract int GetCode();
    }

    /// <summary>
    /// SMU Quasi-Static C type.
    /// </summary>
    public class SmuCType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "SMU Quasi-Static C";
        }

        protected override string GetDefaultName()
        {
            return "C";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Capacitance;
        }

        /// <summary>
        /// Differs from GetName; FindInSet by name matches this string, not the displayed one.
        /// </summary>
        protected override string GetObsoleteName()
        {
            return "SMU C";
        }

        protected override int GetCode()
        {
            return 2;
        }
    }

    /// <summary>
    /// CMU Re(Z) type
    /// </summary>
    public class CmuReZType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU Re(Z)";
        }

        protected override string GetDefaultName()
        {
            return "R";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Impedance;
        }

        protected override string GetObsoleteName()
        {
            return "CMU Re(Z)";
        }

        protected override int GetCode()
        {
            return 12;
        }
    }

    /// <summary>
    /// CMU Im(Z) type
    /// </summary>
    public class CmuImZType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU Im(Z)";
        }

        protected override string GetDefaultName()
        {
            return "X";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Impedance;
        }

        protected override string GetObsoleteName()
        {
            return "CMU Im(Z)";
        }

        protected override int GetCode()
        {
            return 13;
        }
    }

    /// <summary>
    /// CMU Re(Y) type.
    /// </summary>
    public class CmuReYType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU Re(Y)";
        }

        protected override string GetDefaultName()
        {
            return "G";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Admittance;
        }

        protected override string GetObsoleteName()
        {
            return "CMU Re(Y)";
        }

        protected override int GetCode()
        {
            return 14;
        }
    }

    /// <summary>
    /// CMU Im(Y) type
    /// </summary>
    public class CmuImYType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU Im(Y)";
        }

        protected override string GetDefaultName()
        {
            return "B";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Admittance;
        }

        protected override string GetObsoleteName()
        {
            return "CMU Im(Y)";
        }

        protected override int GetCode()
        {
            return 15;
        }
    }

    /// <summary>
    /// CMU Frequency type.
    /// </summary>
    public class CmuFreqType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU Frequency";
        }

        protected override string GetDefaultName()
        {
            // Yields names such as "Freq1" for new CMU setups, since CmuF is the CMU default.
            return "Freq";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Frequency;
        }

        protected override string GetObsoleteName()
        {
            // Differs from GetName, so only "CMU F" selects this type when read by name.
            return "CMU F";
        }

        protected override int GetCode()
        {
            return 7;
        }
    }

    /// <summary>
    /// CMU AC Level Output Data.
    /// </summary>
    public class CmuAcType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU AC Level Output Data";
        }

        protected override string GetDefaultName()
        {
            return "AcLevel";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Voltage;
        }

        protected override string GetObsoleteName()
        {
            return "CMU AC Level Output Data";
        }

        protected override int GetCode()
        {
            return 8;
        }
    }

    /// <summary>
    /// CMU DC Bias Output Data.
    /// </summary>
    public class CmuDcType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU DC Bias Output Data";
        }

        protected override string GetDefaultName()
        {
            return "VBias";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Voltage;
        }

        protected override string GetObsoleteName()
        {
            return "CMU DC Bias Output Data";
        }

        protected override int GetCode()
        {
            return 9;
        }
    }

    /// <summary>
    /// CMU AC Level Monitor Data.
    /// </summary>
    public class CmuAcMonitorType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU AC Level Monitor Data";
        }

        protected override string GetDefaultName()
        {
            return "AcMonitor";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Voltage;
        }

        protected override string GetObsoleteName()
        {
            return "CMU AC Level Monitor Data";
        }

        protected override int GetCode()
        {
            return 10;
        }
    }

    /// <summary>
    /// CMU DC Bias Monitor Data.
    /// </summary>
    public class CmuDcMonitorType : VersatileObservableType
    {
        protected override string GetName()
        {
            return "CMU DC Bias Monitor Data";
        }

        protected override string GetDefaultName()
        {
            return "DcMonitor";
        }

        protected override PhysicalUnit GetPhysicalUnit()
        {
            return PhysicalUnit.Voltage;
        }

        protected override string GetObsoleteName()
        {
            return "CMU DC Bias Monitor Data";
        }

        protected override int GetCode()
        {
            return 11;
        }
    }
}
