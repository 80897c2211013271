namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using System;
	using System.Xml.Serialization;


	using DataModels;
	using Generic.Primitives.ServiceInterface;
	using Intrinsics;
	using ServiceInterface;
	using Spa.Primitives;
	using Spa.Primitives.ServiceInterface;


	/// <summary>
	/// Represents voltage source setups of a CMU.
	///
	/// Applications provides data of this class type to RESOURCE, and fetches from it.
	///
	/// Applications call public methods and public properties in order to access data in this object's state.
	///
	/// Some objects RESOURCE passes to applications upon request are implemented by this class. They abstract the state of this object so that applications don't need to
	/// be aware of data format nor data validity.
	/// As methods and properties provided by this class can be considered interfaces to applications, there appear nominal mismatches to their implementations.
	/// I.e., implementation may be flexible, but application interface is fixed in order to provide a unified structure.
	/// </summary>
	[XmlRoot("CmuVBiasSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class CmuVBiasSetup : ChannelUnitBiasSetup, ICmuVBiasSetup
	{
		private CmuDescriptor cmuDscr;
		private CmuVBiasIntrinsic intrinsic;
		/// <summary>
		/// When true the setup is not mutable and WrapUp sends no command.
		/// </summary>
		private bool dependent;


        /// <summary>
        /// Returns a new instance.
        /// </summary>
		public CmuVBiasSetup() : this(new NullSetupContext(), CmuDescriptor.CreateVirtual())
        {
        }

        /// <summary>
        /// Returns a new instance.
        /// </summary>
		/// <param name="context">Context in which this setup operates.</param>
		/// <param name="cmuDscr">Module descriptor associated with this object.</param>
		public CmuVBiasSetup(ISetupContext context, CmuDescriptor cmuDscr) : base(context)
		{
			this.cmuDscr = Verify.NotNull(cmuDscr);
			// The intrinsic is built on a VirtualCmu first and then given the Cmu resolved from
			// the descriptor.
			intrinsic = new CmuVBiasIntrinsic();
			intrinsic.Cmu = SecureCmu(cmuDscr);
			dependent = false;
		}

        /// <summary>
        /// Returns a new instance from the specified one.
        /// </summary>
        /// <param name="x">The instance from which this instance creates.</param>
		protected CmuVBiasSetup(CmuVBiasSetup x) : base(x)
		{
			// Descriptor and intrinsic are both cloned so the copy can be edited independently.
			cmuDscr = x.cmuDscr.Clone();
			intrinsic = (CmuVBiasIntrinsic)x.intrinsic.Clone();
			dependent = x.dependent;
		}


		/// <summary>
		/// Represents Mutable. Read-only.
		/// </summary>
		public override bool Mutable
		{
			get
			{
				return !dependent;
			}
		}

		/// <summary>
		/// Gets or sets whether this object is dependent to another one.
		/// </summary>
		public override bool Dependent
		{
			get
			{
				return dependent;
			}

			set
			{
				dependent = value;
			}
		}


		/// <summary>
		/// Represents CmuDscr. Read-only.
		/// </summary>
		[XmlIgnore]
		ICmuDescriptor ICmuVBiasSetup.CmuDscr
		{
			get
			{
				return CmuDscr;
			}
		}

		/// <summary>
		/// Represents IName. Read-only.
		/// </summary>
		[XmlIgnore]
		public string IName
		{
			get
			{
				// This unit only sources voltage, so there is no current datum name.
				return string.Empty;
			}
		}

		/// <summary>
		/// Represents VName. Read-only.
		/// </summary>
		[XmlIgnore]
		public string VName
		{
			get
			{
				return CmuDscr.VName;
			}
		}


		/// <summary>
		/// Gets or sets CmuDescriptor of Cmu associated with this object.
		/// </summary>
		public CmuDescriptor CmuDscr
		{
			get
			{
				return cmuDscr;
			}

			set
			{
				cmuDscr = Verify.NotNull(value);
			}
		}

		/// <summary>
		/// Gets or sets inner representation of this object's state concerning I/O.
		/// </summary>
		public CmuVBiasIntrinsic IntrinsicIO
		{
			get
			{
				return (CmuVBiasIntrinsic)intrinsic.Clone();
			}

			set
			{
				// Storing a clone keeps later changes to the caller's object from reaching this
				// setup.
				intrinsic = (CmuVBiasIntrinsic)Verify.NotNull(value).Clone();
			}
		}

		/// <summary>
		/// Represents SourceMode. Read-only.
		/// </summary>
		[XmlIgnore]
		public IDescriptor SourceMode
		{
			get
			{
				return new Descriptor("V");
			}
		}

		/// <summary>
		/// Represents SourceModes. Read-only.
		/// </summary>
		[XmlIgnore]
		public IDescriptorSet SourceModes
		{
			get
			{
				var selection = new DescriptorSet();
				selection.Add(SourceMode);
				return selection;
			}
		}


		/// <summary>
		/// Gets or sets source value.
		/// </summary>
		[XmlIgnore]
		public virtual IQualifiedDouble Source
		{
			get
			{
				return intrinsic.Source;
			}

			set
			{
				intrinsic.Source = value;
			}
		}


		/// <summary>
		/// Collects supported data names to the argument collection.
		/// </summary>
		/// <param name="collection">Collection to which this method appends its output.</param>
		public override void CollectData(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			var dscr = CreateVSrcDatum();

			// A name already in the collection throws instead of being added twice.
			if (collection.IndexOf(dscr) >= 0)
			{
				throw new DuplicateDataNameException(dscr.Name);
			}

			collection.Add(dscr);
		}

		/// <summary>
		/// Returns a channel data generator that provides supporting data.
		/// </summary>
		/// <param name="selection">Selection of supporting data names.</param>
		/// <returns>Channel data generator that provides supporting data.</returns>
		public override ChannelDataGenerator SelectDatum(DatumDescriptorSet selection)
		{
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Presets this object's state.
		/// </summary>
		/// <param name="context">Setup context.</param>
		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			// The Cmu is resolved again from the descriptor after base preset, so a changed
			// context takes effect.
			Preset();
		}

		/// <summary>
		/// Inspects this object for its validity.
		/// </summary>
		public override void Inspect()
		{
			intrinsic.Inspect();
		}

		/// <summary>
		/// Sets this object up to the setup context specified at construction.
		/// </summary>
		public override void SetUp()
		{
			// Inspect runs before enqueueing so an out-of-range source throws before any command
			// is sent.
			intrinsic.Inspect();
			Context.Cuio.Enqueue(intrinsic.ToCommand());
		}

		/// <summary>
		/// Wraps up setup operation.
		/// </summary>
		public override void WrapUp()
		{
			// A dependent setup does no command enqueueing of its own here.
			if (dependent)
			{
				return;
			}

			SetUp();
		}

        /// <summary>
        /// Returns a copy of this object.
        /// </summary>
        /// <returns>Deep copy of this object, in which change of the original object does not affect the copy.</returns>
        public override object Clone()
        {
            return new CmuVBiasSetup(this);
        }


		/// <summary>
		/// Gets ResourceDescriptor of Cmu associated with this object.
		/// </summary>
		/// <returns>ResourceDescriptor of Cmu associated with this object.</returns>
		protected override ResourceDescriptor GetResDscr()
		{
			return cmuDscr;
		}

		/// <summary>
		/// Sets ResourceDescriptor of Cmu associated with this object.
		/// </summary>
		/// <param name="value">Descriptor object of ModuleElement to become associated with this object.</param>
		protected override void SetResDscr(ResourceDescriptor value)
		{
			Throw.ForNull(value);
            var cmuDscr = value as CmuDescriptor;

			if (cmuDscr == null)
			{
				// Only Cmu descriptors are accepted; other descriptor types throw rather than
				// being ignored.
				throw new ArgumentException();
			}

			CmuDscr = cmuDscr;
		}

		/// <summary>
		/// Gets channel unit.
		/// </summary>
		/// <returns>Channel unit.</returns>
		protected override ChannelUnit GetChannelUnit()
		{
			return intrinsic.Cmu;
		}


		/// <summary>
		/// Initializes resets instance data.
		/// </summary>
		private void Preset()
		{
			intrinsic.Cmu = SecureCmu(cmuDscr);
		}

		/// <summary>
		/// Creates datum descriptor of VSrc.
		/// </summary>
		/// <returns>Datum descriptor of VSrc.</returns>
		private DatumDescriptor CreateVSrcDatum()
		{
			var range = new QualifiedDoubleRange();
            double bound = intrinsic.Cmu.Traits.GetMaxVs();

            try
            {
                // The bound narrows to the range holding the current source; if none holds it, the
                // maximum source is kept.
                bound = intrinsic.Cmu.Traits.GetVsRange(intrinsic.Source.Value).AbsMaxValue;
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            
			// The datum range is symmetric, for example a bound of 5 gives -5 to 5.
			range.MinValue.Value = -1 * bound;
			range.MaxValue.Value = bound;
			return new DatumDescriptor(VName, (string)null, PhysicalUnit.Voltage, range);
		}
	}
}
