using System.Xml.Serialization;

using Ag = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    /// <summary>
    /// Represents a MP/HC virtual Smu primitive.
    /// </summary>
    [XmlRoot(
        "VirtualSmu",
        Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class VirtualSmu : Smu
    {
        /// <summary>
        /// Not readonly, because PresetDefaultTraits replaces it; the change affects only instances
        /// created afterwards.
        /// </summary>
        private static SmuTraits defaultTraits;

        /// <summary>
        /// Fixed at construction, so a later PresetDefaultTraits call does not change existing
        /// units.
        /// </summary>
        private readonly SmuTraits traits;

        static VirtualSmu()
        {
            defaultTraits = new VirtualSmuTraits();
        }

        /// <summary>
        /// Changes default traits for a newly instantiated <see cref="VirtualSmu"/>.
        /// </summary>
        /// <param name="traits">The traits.</param>
        /// <remarks>
        /// This is useful to initialize third-parties <see cref="VirtualSmu"/>, i.e. in CAL files. 
        /// <example>This code demonstrates how default traits are changed.
        /// <code>
        /// void InitializeInMeasEnv()
        /// {
        ///    PresetDefaultTraits(new VirtualSmuTraits());
        ///    Smu = new VirtualSmu();
        /// }
        /// </code>
        /// </example>
        /// </remarks>
        public static void PresetDefaultTraits(
            VirtualSmuTraits traits)
        {
            // The null check keeps the default from becoming null, which would make the
            // parameterless constructor fail.
            Throw.ForNull(traits);

            // The default is static and shared, so setting it affects every later VirtualSmu
            // created anywhere in the process.
            defaultTraits = traits;
        }

        /// <summary>
        /// Changes default traits for a newly instantiated <see cref="VirtualSmu"/>.
        /// </summary>
        /// <param name="traits">The traits.</param>
        /// <remarks>
        /// This is useful to initialize third-parties <see cref="VirtualSmu"/>, i.e. in CAL files. 
        /// <example>This code demonstrates how default traits are changed.
        /// <code>
        /// void InitializeInMeasEnv()
        /// {
        ///    PresetDefaultTraits(new VirtualSmuTraits());
        ///    Smu = new VirtualSmu();
        /// }
        /// </code>
        /// </example>
        /// </remarks>
        public static void PresetDefaultTraits(
            VirtualSmuTalroBexTraits traits)
        {
            // Same null rule as the VirtualSmuTraits overload.
            Throw.ForNull(traits);

            defaultTraits = traits;
        }

        /// <summary>
        /// Changes default traits for a newly instantiated <see cref="VirtualSmu"/>.
        /// </summary>
        /// <param name="traits">The traits.</param>
        /// <remarks>
        /// This is useful to initialize third-parties <see cref="VirtualSmu"/>, i.e. in CAL files. 
        /// <example>This code demonstrates how default traits are changed.
        /// <code>
        /// void InitializeInMeasEnv()
        /// {
        ///    PresetDefaultTraits(new VirtualSmuTraits());
        ///    Smu = new VirtualSmu();
        /// }
        /// </code>
        /// </example>
        /// </remarks>
        public static void PresetDefaultTraits(
            VirtualSmuAgB1505ATraits traits)
        {
            // Same null rule as the VirtualSmuTraits overload.
            Throw.ForNull(traits);

            defaultTraits = traits;
        }

        /// <summary>
        /// Creates a new virtual SMU with the default traits.
        /// </summary>
        public VirtualSmu()
            : this(defaultTraits)
        {
        }

        /// <summary>
        /// Creates a new virtual SMU with <see cref="VirtualSmuTraits"/>.
        /// </summary>
        /// <param name="traits">The traits.</param>
        public VirtualSmu(VirtualSmuTraits traits)
            : this((SmuTraits)traits ?? defaultTraits)
        {
        }

        /// <summary>
        /// Creates a new virtual SMU with <see cref="VirtualSmuTalroBexTraits"/>.
        /// </summary>
        /// <param name="traits">The traits.</param>
        public VirtualSmu(VirtualSmuTalroBexTraits traits)
            : this((SmuTraits)traits ?? defaultTraits)
        {
        }

        /// <summary>
        /// Creates a new virtual SMU with <see cref="VirtualSmuAgB1505ATraits"/>.
        /// </summary>
        /// <param name="traits">The traits.</param>
        public VirtualSmu(VirtualSmuAgB1505ATraits traits)
            : this((SmuTraits)traits ?? defaultTraits)
        {
        }

        /// <summary>
        /// All public constructors pass through here. A null argument has already been replaced by
        /// the default, so the check fails only if the default itself is null.
        /// </summary>
        private VirtualSmu(SmuTraits traits)
        {
            Throw.ForNull(traits);

            this.traits = traits;
        }

        #region Smu Overrides

        /// <summary>
        /// Gets a value indicating which traits of this SMU.
        /// </summary>
        /// <value>
        /// A value indicating which traits of this SMU.
        /// </value>
        public override SmuTraits Traits
        {
            get { return traits; }
        }

        /// <summary>
        /// Creates a monitor data decoder for the specified datum descriptor.
        /// </summary>
        /// <param name="datumDscr">The datum descriptor.</param>
        /// <returns>The monitor data decoder.</returns>
        public override SmuMonitorDataDecoder CreateImDataDecoder(
            B1500.DataModels.DatumDescriptor datumDscr)
        {
            // The descriptor alone selects the decoder; ranging and integration time are ignored
            // in the overload below.
            return new VirtualSmuImDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates a monitor data decoder for the specified datum descriptor.
        /// </summary>
        /// <param name="datumDscr">The datum descriptor.</param>
        /// <param name="ranging">The IM ranging.</param>
        /// <param name="ait">The A/D integration time.</param>
        /// <returns>The monitor data decoder.</returns>
        public override SmuMonitorDataDecoder CreateImDataDecoder(
            B1500.DataModels.DatumDescriptor datumDscr,
            Intrinsics.SmuImRanging ranging,
            Intrinsics.Ait ait)
        {
            // Ranging and A/D integration time have no effect on virtual data, so the result
            // matches the single-argument overload.
            return new VirtualSmuImDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates a monitor data decoder for the specified datum descriptor.
        /// </summary>
        /// <param name="datumDscr">The datum descriptor.</param>
        /// <returns>The monitor data decoder.</returns>
        public override SmuMonitorDataDecoder CreateVmDataDecoder(
            B1500.DataModels.DatumDescriptor datumDscr)
        {
            return new VirtualSmuVmDataDecoder(datumDscr);
        }

        /// <summary>
        /// Creates a smu descriptor corresponding to this SMU.
        /// </summary>
        /// <param name="number">The number of the SMU.</param>
        /// <returns>
        /// A <see cref="Ag.ServiceInterface.SmuDescriptor">SmuDescriptor</see>
        /// object corresponding to this SMU.
        /// </returns>
        public override Ag.ServiceInterface.SmuDescriptor CreateDescriptor(int number)
        {
            // Virtual descriptors let the service interface list this unit without hardware behind
            // it.
            return Ag.ServiceInterface.SmuDescriptor.CreateVirtual(number);
        }

        /// <summary>
        /// Gets the model name for HKEY_LOCAL_MACHINE\..\Agilent.FlexVI.Instrumentation
        /// </summary>
        /// <returns>
        /// Empty string.
        /// </returns>
        protected override string GetModel()
        {
            // No model name applies to a virtual unit, so an empty string is returned.
            return string.Empty;
        }

        /// <summary>
        /// Gets the auto ranging equivalent which can be set in virtual SMU.
        /// </summary>
        /// <returns>The AutoRanging.</returns>
        protected override Intrinsics.SmuImLimitedAutoRanging GetImAutoRangingEquivalent()
        {
            // Limited auto ranging with a 10 pA lower bound is what a virtual SMU can be set to.
            return new Intrinsics.SmuIm10pALimitedAutoRanging();
        }

        #endregion
    }
}
