/*
 * Base for a one-shot force-and-measure on a single SMU. Each public Force variant first writes
 * the prepared Aad and Ait commands through the context's Cuio, then calls the subclass's
 * ForceAndMeasure. ThrowOnError always runs afterwards. The variants differ only in their result:
 * the reading itself, or a flag taken from the reading's validity description.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public abstract class SmuSpot : Setup
	{
		/// <summary>
		/// Used by every parameterless Force variant. It is two seconds.
		/// </summary>
		public static readonly TimeSpan DefaultReadingTimeout = TimeSpan.FromSeconds(2.0);
		protected readonly Smu smu;
		protected readonly Aad aad;
		protected readonly Ait ait;

		/// <summary>
		/// The Aad command is built once here, from the SMU's channel and the given ADC type, and
		/// is reused on every call.
		/// </summary>
		protected SmuSpot(ISetupContext context, Smu smu, AdcType adc, Ait ait)
			: base(context)
		{
			Throw.ForNullArgs(new object[] { smu, adc, ait });
			this.smu = smu;
			this.aad = new Aad();
			this.aad.Channel = smu.Channel;
			this.aad.AdcType = adc;
			this.ait = ait;
		}

		/// <summary>
		/// Performs the force and discards the returned reading.
		/// </summary>
		public override void SetUp()
		{
			this.Force();
		}
		protected abstract IQualifiedDouble ForceAndMeasure(TimeSpan timeout);
		public IQualifiedDouble Force()
		{
			return this.Force(DefaultReadingTimeout);
		}
		public IQualifiedDouble Force(TimeSpan timeout)
		{
			// The finally block runs ThrowOnError even when ForceAndMeasure throws. An exception
			// from ThrowOnError then replaces the one in flight.
			try
			{
				this.Preset();
				return this.ForceAndMeasure(timeout);
			}
			finally
			{
				this.ThrowOnError();
			}
		}
		public bool ForceButComplied()
		{
			return this.ForceButComplied(DefaultReadingTimeout);
		}
		public bool ForceButComplied(TimeSpan timeout)
		{
			try
			{
				this.Preset();
				// Returns true only when the validity description equals the compliance marker
				// "C".
				return IsThisCompliedStatus(this.ForceAndMeasure(timeout));
			}
			finally
			{
				this.ThrowOnError();
			}
		}
		public bool ForceAndSucceeded()
		{
			return this.ForceAndSucceeded(DefaultReadingTimeout);
		}
		public bool ForceAndSucceeded(TimeSpan timeout)
		{
			try
			{
				this.Preset();
				return IsNormalStatus(this.ForceAndMeasure(timeout));
			}
			finally
			{
				this.ThrowOnError();
			}
		}
		/// <summary>
		/// The Aad command is written before Ait on every force, so each measurement starts from
		/// these settings.
		/// </summary>
		void Preset()
		{
			Context.Cuio.Write(this.aad);
			Context.Cuio.Write(this.ait);
		}
		private static bool IsNormalStatus(IQualifiedDouble measured)
		{
			// Any non-empty description, including the compliance marker, yields false.
			return measured.Validity.Description == "";
		}
		private static bool IsThisCompliedStatus(IQualifiedDouble measured)
		{
			return measured.Validity.Description == "C";
		}
	}
}
