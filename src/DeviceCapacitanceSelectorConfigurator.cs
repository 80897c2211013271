/*
 * Base for configurators that pick modules from the context's configuration maps. GetCmus and
 * GetSmus filter a map's descriptors by qualifier type. PredicateChannel turns a chosen descriptor
 * into its channel, and CreateOptions builds choice lists led by blank descriptors. Lookups use
 * MasklessMap unless a masked overload asks for Map. Subclasses must implement TearDown and may
 * override ThrowOperableException, which does nothing here.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public abstract class DeviceCapacitanceSelectorConfigurator : Setup
	{
		//--------------------------
		// Public
		//--------------------------
		public abstract void TearDown();
		//--------------------------
		// Protected
		//--------------------------
		protected DeviceCapacitanceSelectorConfigurator(ISetupContext context):
			base(context)
		{
		}

		public virtual void ThrowOperableException()
		{
		}

		/// <summary>
		/// Keeps map order. The qualifier test uses is, so qualifiers derived from T also match.
		/// </summary>
		protected CmuDescriptorSet GetCmus<T>()
			where T: CmuQualifier
		{
			CmuDescriptorSet cmus = new CmuDescriptorSet();
			CmuDescriptorSet descriptors = Context.Configuration.MasklessMap.GetCmuDescriptors();
			for (int i = 0; i < descriptors.Count; i++)
			{
				CmuDescriptor cmu = descriptors[i];
				if (cmu.Qualifier is T)
				{
					cmus.Add(cmu);
				}
			}
			return cmus;
		}

		protected SmuDescriptorSet GetSmus<T>()
			where T: SmuQualifier
		{
			return GetSmus<T>(false);
		}

		protected SmuDescriptorSet GetSmus<T>(bool masked)
			where T: SmuQualifier
		{
			SmuDescriptorSet smus = new SmuDescriptorSet();
			SmuDescriptorSet descriptors = masked ? 
				Context.Configuration.Map.GetSmuDescriptors() : Context.Configuration.MasklessMap.GetSmuDescriptors();
			for (int i = 0; i < descriptors.Count; i++)
			{
				SmuDescriptor smu = descriptors[i];
				if (smu.Qualifier is T)
				{
					smus.Add(smu);
				}
			}
			return smus;
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface.InvalidResourceDescriptorException"/>
		protected Channel PredicateChannel(CmuDescriptor cmu)
		{
			// A null descriptor maps to Channel.Null. An ArgumentOutOfRangeException from the
			// maskless map lookup is rethrown as InvalidResourceDescriptorException for that
			// descriptor.
			try
			{
				return cmu == null ? Channel.Null :
					Context.Configuration.MasklessMap[cmu].Channel;
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new InvalidResourceDescriptorException(cmu);
			}
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface.InvalidResourceDescriptorException"/>
		protected Channel PredicateChannel(SmuDescriptor smu)
		{
			return PredicateChannel(smu, false);
		}

		/// <exception cref="T:Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface.InvalidResourceDescriptorException"/>
		protected Channel PredicateChannel(SmuDescriptor smu, bool masked)
		{
			try
			{
				// masked selects Map instead of MasklessMap; errors are translated the same way as
				// in the CMU overload.
				return smu == null ? Channel.Null : masked ?
					Context.Configuration.Map[smu].Channel : Context.Configuration.MasklessMap[smu].Channel;
			}
			catch (ArgumentOutOfRangeException)
			{
				throw new InvalidResourceDescriptorException(smu);
			}
		}

		protected static IDescriptorSet CreateOptions(CmuDescriptorSet cmus)
		{
			return CreateOptions(cmus, 1);
		}

		/// <summary>
		/// Adds the blank descriptors first, then the modules in order. For example, two modules
		/// with empties 1 give three options with the blank at index 0, and zero or negative
		/// empties adds no blank.
		/// </summary>
		protected static IDescriptorSet CreateOptions(CmuDescriptorSet cmus, int empties)
		{
			DescriptorSet options = new DescriptorSet();
			for (; 0 < empties; empties--)
			{
				options.Add(new Descriptor());
			}

			for (int i = 0; i < cmus.Count; i++)
			{
				options.Add(cmus[i]);
			}
			return options;
		}

		protected static IDescriptorSet CreateOptions(SmuDescriptorSet smus)
		{
			return CreateOptions(smus, 1);
		}

		protected static IDescriptorSet CreateOptions(SmuDescriptorSet smus, int empties)
		{
			DescriptorSet options = new DescriptorSet();
			for (; 0 < empties; empties--)
			{
				options.Add(new Descriptor());
			}

			for (int i = 0; i < smus.Count; i++)
			{
				options.Add(smus[i]);
			}
			return options;
		}

		/// <summary>
		/// Shared blank descriptor that subclasses return when no module is chosen.
		/// </summary>
		protected static readonly IDescriptor empty = new Descriptor();
	}
}
