using System;
using System.Xml.Serialization;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Setup for "VersatileObservable".
    /// </summary>
    [XmlRoot("VersatileObservableSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class VersatileObservableSetup : Setup, IVersatileObservableSetup
    {
        /// <summary>
        /// Supplies the resources this setup may observe; the Units property keeps only the SMU and
        /// CMU descriptors from its result.
        /// </summary>
        public delegate ResourceDescriptorSet CandidatesQuery();

        private ResourceDescriptor unit;
        private VersatileObservableType type;
        private string name;
        private CandidatesQuery queryCandidates;

        /// <summary>
        /// Initializes a instance of the <see cref="VersatileObservableSetup"/> class.
        /// </summary>
        public VersatileObservableSetup()
            : this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
        {
        }

        /// <summary>
        /// Initializes a instance of the <see cref="VersatileObservableSetup"/> class.
        /// </summary>
        /// <param name="unit">The observable SMU/CMU resource.</param>
        public VersatileObservableSetup(ResourceDescriptor unit)
            : this(new NullSetupContext(), unit)
        {
        }

        /// <summary>
        /// Initializes a instance of the <see cref="VersatileObservableSetup"/> class.
        /// </summary>
        /// <param name="context">The service context of this setup.</param>
        /// <param name="unit">The observable SMU/CMU resource.</param>
        public VersatileObservableSetup(ISetupContext context, ResourceDescriptor unit)
            : base(context)
        {
            // The unit is assigned before the type because the default type depends on its kind.
            // Only an SmuDescriptor or CmuDescriptor is accepted here; any other kind makes
            // GetDefaultType throw ArgumentException.
            this.unit = Verify.NotNull(unit);
            this.type = GetDefaultType(this.unit);
            this.name = string.Empty;
            // Starts with a query that yields an empty set, so Units is empty rather than failing
            // until a real query is supplied.
            this.queryCandidates = new CandidatesQuery(Fallback);
        }

        /// <summary>
        /// Initializes a instance of the <see cref="VersatileObservableSetup"/> class.
        /// </summary>
        /// <param name="x">The instance to be copied.</param>
        protected VersatileObservableSetup(VersatileObservableSetup x)
            : base(x)
        {
            this.unit = x.unit;
            this.type = x.type;
            this.name = x.name;
            // The source's query is not carried over, so the copy's Units stays empty until
            // SetCandidatesQuery is called, as the sequence copy constructor does.
            this.queryCandidates = new CandidatesQuery(Fallback);
        }

        [XmlIgnore]
        IResourceDescriptor IVersatileObservableSetup.Unit
        {
            get
            {
                return this.Unit;
            }

            set
            {
                // A null value throws before the unit changes, and a descriptor that is not a
                // ResourceDescriptor throws InvalidCastException.
                this.Unit = VerifyUnit(value);
            }
        }

        /// <summary>
        /// Gets or sets observable SMU/CMU resource.
        /// </summary>
        /// <value>The observable SMU/CMU resource.</value>
        [XmlIgnore]
        public ResourceDescriptor Unit
        {
            get
            {
                return this.unit;
            }

            set
            {
                this.unit = Verify.NotNull(value);
                // Keeps the type when it is still valid for the new unit and otherwise resets it.
                // For example, switching from an SMU to a CMU turns SmuC into CmuF.
                this.UpdateType();
            }
        }

        /// <summary>
        /// Gets or sets observable SMU/CMU resource.
        /// </summary>
        /// <value>The observable SMU/CMU resource.</value>
        [XmlElement(typeof(CmuDescriptor))]
        [XmlElement(typeof(SmuDescriptor))]
        public ResourceDescriptor UnitIO
        {
            get
            {
                return this.unit;
            }

            // Unlike Unit, this setter does not call UpdateType, so a type read from XML is not
            // reset to the unit's default.
            set
            {
                // Unit can be changed while the observables are ready.
                this.unit = Verify.NotNull(value);
            }
        }

        [XmlIgnore]
        IResourceDescriptorSet IVersatileObservableSetup.Units
        {
            get
            {
                return this.Units;
            }
        }

        /// <summary>
        /// Gets a set of availible observable SMU/CMUs.
        /// </summary>
        /// <value>The set of the observable SMU/CMUs.</value>
        [XmlIgnore]
        public ResourceDescriptorSet Units
        {
            get
            {
                return this.GetUnits();
            }
        }

        [XmlIgnore]
        IDescriptor IVersatileObservableSetup.Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.SetType(value);
            }
        }

        /// <summary>
        /// Gets or sets the versatile observable data type.
        /// </summary>
        /// <value>The versatile observable data type.</value>
        [XmlIgnore]
        public VersatileObservableType Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.SetType(value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the versatile observable data type.
        /// </summary>
        /// <value>The name of the versatile observable data type.</value>
        public string TypeIO
        {
            get
            {
                // Always null, so XmlSerializer writes no element for it and only TypeCodeIO
                // carries the type; the setter still accepts a name when one is read.
                return null;
            }

            set
            {
                // Matches against the obsolete names, not Name: "CMU F" finds CmuF, while "CMU
                // Frequency" does not. A null or unmatched value gives the default for the unit
                // already held.
                if (value != null)
                {
                    // Find by obsolete name.
                    VersatileObservableType type = VersatileObservableType.FindInSet(value);
                    if (type != null)
                    {
                        this.type = type;
                        return;
                    }
                }

                this.type = GetDefaultType(this.unit);
            }
        }

        /// <summary>
        /// Gets or sets the code of the versatile observable data type.
        /// </summary>
        /// <value>The code of the versatile observable data type.</value>
        public int TypeCodeIO
        {
            get
            {
                return this.type.Code;
            }

            set
            {
                // Searches every known type, not only those valid for the current unit, so code 7
                // yields CmuF even when the unit is an SMU. An unmatched code gives the unit's
                // default.
                VersatileObservableType type = VersatileObservableType.FindInSet(value);
                if (type != null)
                {
                    this.type = type;
                    return;
                }

                this.type = GetDefaultType(this.unit);
            }
        }

        /// <summary>
        /// Gets a set of the custom observable computation types.
        /// </summary>
        /// <value>The set of the custom observable computation types.</value>
        [XmlIgnore]
        public IDescriptorSet Types
        {
            get
            {
                return GetTypeCandidates();
            }
        }

        /// <summary>
        /// Gets or sets the user-friendly name.
        /// </summary>
        /// <value>An user-friendly name.</value>
        [XmlIgnore]
        public virtual string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                // Name is never null; null is stored as an empty string.
                this.name = value == null ? string.Empty : value;
            }
        }

        /// <summary>
        /// Gets or sets the user-friendly name.
        /// </summary>
        /// <value>An user-friendly name.</value>
        public string NameIO
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value == null ? string.Empty : value;
            }
        }

        public void SetCandidatesQuery(CandidatesQuery value)
        {
            // A null argument restores the empty fallback, so the query is never null.
            this.queryCandidates = value == null ? new CandidatesQuery(Fallback) : value;
        }

        /// <summary>
        /// Makes a shallow or deep copy of the object.
        /// </summary>
        /// <returns>A new copy of the <see cref="VersatileObservableSetup"/> object.</returns>
        public override object Clone()
        {
            return new VersatileObservableSetup(this);
        }

        /// <summary>
        /// Processes the measurement setting.
        /// </summary>
        public override void SetUp()
        {
            /* This setup does not have any setting. */
        }

        private ResourceDescriptor VerifyUnit(IResourceDescriptor value)
        {
            Throw.ForNull(value);                                       // ex. ArgumentNullException
            return (ResourceDescriptor)value;                           // ex. InvalidCastException
        }

        /// <summary>
        /// SMU units allow only SmuC. Any other unit kind yields an empty set, which makes every
        /// SetType call throw.
        /// </summary>
        private IDescriptorSet GetTypeCandidates()
        {
            if (this.unit is SmuDescriptor)
            {
                return VersatileObservableType.SmuSet;
            }

            if (this.unit is CmuDescriptor)
            {
                return VersatileObservableType.CmuSet;
            }

            return new DescriptorSet();
        }

        private void SetType(IDescriptor value)
        {
            Throw.ForNull(value);

            // IndexOf relies on Equals, which compares names, so any VersatileObservableType with
            // a candidate's name is accepted; anything else throws ArgumentException.
            int index = this.GetTypeCandidates().IndexOf(value);
            if (index < 0)
            {
                throw new ArgumentException();
            }

            // Stores the shared instance from All, not the argument, so the field always refers to
            // a predefined instance.
            this.type = VersatileObservableType.FindInSet(this.Types[index]);
        }

        private void UpdateType()
        {
            int index = this.GetTypeCandidates().IndexOf(this.type);
            if (index < 0)
            {
                this.type = GetDefaultType(this.unit);
            }
        }

        private ResourceDescriptorSet GetUnits()
        {
            // Calls the query on each access and returns a new filtered set; editing the result
            // does not change the queried set.
            var all = this.queryCandidates();
            var candidates = new ResourceDescriptorSet();

            for (int i = 0; i < all.Count; i++)
            {
                if (all[i] is SmuDescriptor || all[i] is CmuDescriptor)
                {
                    candidates.Add(all[i]);
                }
            }

            return candidates;
        }

        private static ResourceDescriptorSet Fallback()
        {
            return new ResourceDescriptorSet();
        }

        /// <summary>
        /// SMU defaults to SmuC and CMU to CmuF. Null throws ArgumentNullException and any other
        /// kind throws ArgumentException.
        /// </summary>
        private static VersatileObservableType GetDefaultType(ResourceDescriptor unit)
        {
            if (unit == null)
            {
                throw new ArgumentNullException();
            }

            if (unit is SmuDescriptor)
            {
                return VersatileObservableType.SmuC;
            }

            if (unit is CmuDescriptor)
            {
                return VersatileObservableType.CmuF;
            }

            throw new ArgumentException();
        }
    }
}
