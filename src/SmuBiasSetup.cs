/*
 * Base for SMU DC-bias setups: it keeps the SMU descriptor and the masking flag, and turns the
 * descriptor into a concrete Smu through SecureSmu and the subclass's SetSmu. Subclasses supply
 * the source, compliance, pulse and sampling state and the data collection, inspection and
 * set-up/wrap-up steps. Each time the descriptor is assigned, and each time Preset is called, the
 * Smu is resolved again, so the unit follows the current descriptor and context. Of the properties
 * declared here, only MaskingComplianceSide and SmuDscr are written to XML, along with whatever
 * the base class exposes.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.Resources;
using Agilent.B1500.Primitives;
using Agilent.B1500.DataModels;
using IData = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using SDBI = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Represents an TalroBex SMU setup for a Dc bias.
	/// </summary>
	[XmlRoot("SmuBiasSetup", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public abstract class SmuBiasSetup : Setup, IData.ISmuBiasSetup
	{
		private SDBI.SmuDescriptor smuDscr;
		protected bool maskingComplianceSide;
		protected ChannelDataGenerator.IndexQuery stepIndexQuery;
		
		/// <summary>
		/// XmlSerializer needs this parameterless constructor; it builds the object against a
		/// NullSetupContext and a virtual SMU descriptor.
		/// </summary>
		public SmuBiasSetup()
			: this(new NullSetupContext(), SmuDescriptor.CreateVirtual())
		{
		}

		public SmuBiasSetup(ISetupContext context, SmuDescriptor smuDscr)
			: base(context)
		{
			// A null descriptor throws here, so GetSmuDscr never returns null.
			this.smuDscr = Verify.NotNull(smuDscr);
			this.maskingComplianceSide = false;
			this.stepIndexQuery = null;
		}

		protected SmuBiasSetup(SmuBiasSetup x)
			: base(x)
		{
			// The descriptor is cloned, not shared, and the step index query is not copied, so it
			// must be set again with SetStepIndexQuery on the copy.
			this.smuDscr = x.smuDscr.Clone();
			this.maskingComplianceSide = x.maskingComplianceSide;
			this.stepIndexQuery = null;
		}

		// Properties required by preserving and restoring.

		public bool MaskingComplianceSide
		{
			get { return this.maskingComplianceSide; }
			set { this.maskingComplianceSide = value; }
		}

		public SmuDescriptor SmuDscr
		{
			get { return this.smuDscr; }
			// The order matters: the verified value is stored first, then passed through
			// SecureSmu, and the resulting Smu goes to the subclass; a null value throws before
			// the field changes.
			set { this.SetSmu(this.SecureSmu(this.smuDscr = Verify.NotNull(value))); }
		}

		// Properties specific to SmuBiasSetup.

		public Smu Smu
		{
			get { return this.GetSmu(); }
		}

		/// <summary>
		/// The abstract state below is excluded from XML, so subclasses must keep it in their own
		/// serialized members.
		/// </summary>
		[XmlIgnore]
		public abstract bool Pulsed
		{
			get;set;
		}

		[XmlIgnore]
		public abstract bool MultiChannelPulsed
		{
			get;set;
		}

		[XmlIgnore]
		public abstract bool Sampling
		{
			get;set;
		}

		[XmlIgnore]
		public abstract string DatumName
		{
			get;
		}

		[XmlIgnore]
		public abstract string IName
		{
			get;
		}

		[XmlIgnore]
		public abstract string VName
		{
			get;
		}
		
		[XmlIgnore]
		public abstract IDescriptor SourceMode
		{
			get;
		}

		[XmlIgnore]
		public abstract IQualifiedDouble Base
		{
			get;set;
		}
		
		[XmlIgnore]
		public abstract IQualifiedDouble Source
		{
			get;set;
		}
		
		[XmlIgnore]
		public abstract IQualifiedDouble Compliance
		{
			get;set;
		}

		// Methods specific to SmuBiasSetup.

		public virtual void ConfineSourceRange() {}

		// Methods specific to SourceMonitorSetup.

		public abstract void CollectData(DatumDescriptorSet collection);

		public abstract SmuSourceDataGenerator SelectDatum(DatumDescriptorSet selection);

		/// <exception cref="SmuVSrcRangeMismatchException"/>
		/// <exception cref="SmuMeasRangeMismatchException"/>
		public abstract void Inspect();

		protected Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.SmuDescriptor GetSmuDscr()
		{
			return this.smuDscr;
		}

		/// <summary>
		/// Stays null from construction and copying until a caller supplies a query here.
		/// </summary>
		public void SetStepIndexQuery(Agilent.B1500.Instrumentation.Models.Spa.Primitives.ChannelDataGenerator.IndexQuery query)
		{
			this.stepIndexQuery = query;
		}

		public override void Preset(ISetupContext context)
		{
			// The base preset runs first, so the Smu is resolved against the context just applied.
			base.Preset(context);
			Preset();
		}

		private void Preset()
		{
			SmuDescriptor x = this.smuDscr;
			this.SetSmu(this.SecureSmu(x));
		}

		/// <exception cref="B1530ASelfcalException"/>
		public abstract int SetUp(int outputOrder);

		public abstract void WrapUp();

		public abstract int WrapUp(int outputOrder);

		protected static Agilent.B1500.DataModels.QualifiedDouble CreateInvalidBaseValue()
		{
			// Builds a placeholder value of NaN with an invalid qualifier, which is displayed as
			// "----" through the alias.
			QualifiedDouble x = new QualifiedDoubleWithAlias(Double.NaN, Int32.MaxValue, 0, new InvalidValidityQualifier(), "----");
			return x;
		}

		protected abstract Smu GetSmu();

		protected abstract void SetSmu(Smu smu);	// separated getter and setter. Don't change.
	}
}
