namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

	/// <summary>
	/// HVCU UI port provider implementation
	/// </summary>
	public class HvcuPortProvider : ISmuPortProvider
    {
		#region ISmuPortProvider members

		/// <summary>
		/// Creates Standby-On SmuPort from the specified setup source.
		/// </summary>
		/// <param name="intrinsic">SMU Staircase intrinsic used to set Standby-On SMU port</param>
		/// <returns>Instance that implements SmuPort and provides standby-on setting operation</returns>
		public ChannelUnitPort CreateStandbyOn(SmuVStepBiasIntrinsic intrinsic)
		{
            // Only an Hvcu unit gets a standby-on port; a null intrinsic or any other unit type
            // yields null, so callers must handle a null port.
            if (intrinsic != null && intrinsic.Smu is Hvcu)
                return new SmuVStandbyPort(intrinsic.Smu as Hvcu, intrinsic);
            return null;
        }

        /// <summary>
        /// Creates Standby-On SmuPort from the specified setup source.
        /// </summary>
        /// <param name="intrinsic">SMU Staircase intrinsic used to set Standby-On SMU port</param>
        /// <returns>Instance that implements SmuPort and provides standby-on setting operation</returns>
        public ChannelUnitPort CreateStandbyOn(SmuIStepBiasIntrinsic intrinsic)
        {
            // This is the current-step overload of the Hvcu check above: a null intrinsic or a
            // non-Hvcu unit gives null rather than an exception.
            if (intrinsic != null && intrinsic.Smu is Hvcu)
                return new SmuIStandbyPort(intrinsic.Smu as Hvcu, intrinsic);
            return null;
        }

		/// <summary>
		/// Creates SmuPort for Bias/Limit from current port and the specified source.
		/// </summary>
		/// <param name="unit">SMU channel unit used to set Non-Standby Bias port</param>
		/// <param name="currentPort">Current setting for bias port or null for disabling bias</param>
		/// <returns>Instance that implements SmuPort and provides bias setting operation</returns>
		public ChannelUnitPort CreateNonStandbyOn(ChannelUnit unit, ChannelUnitPort currentPort)
        {
            // currentPort is ignored, so an Hvcu always gets a fresh plain port, including when
            // null is passed to disable bias.
            if (unit is Hvcu)
                return new SmuPort(unit as Hvcu);
            return null;
        }

		/// <summary>
		/// Creates standby-off port from the specified setup source.
		/// </summary>
		/// <param name="unit">SMU channel unit used to set Standby-Off SMU port</param>
		/// <returns>Instance that implements SmuPort and provides standby-off setting operation</returns>
		public ChannelUnitPort CreateStandbyOff(ChannelUnit unit)
        {
            // An Hvcu gets the same plain port type for standby-off as for the non-standby cases;
            // any other unit gives null.
            if (unit is Hvcu)
                return new SmuPort(unit as Hvcu);
            return null;
        }

		/// <summary>
		/// Creates port for switching channel context on and makes non-standby port stop biasing
		/// and inactivate limit function
		/// </summary>
		/// <param name="unit">SMU channel unit concerned</param>
		/// <param name="currentPort">Current setting for bias port or null for disabling bias and limit</param>
		/// <returns>Instance that implements SmuPort and provides switchover setting operations</returns>
		public ChannelUnitPort CreateNonStandbyOff(ChannelUnit unit, ChannelUnitPort currentPort)
        {
            // As with non-standby-on, currentPort does not affect the result; only the unit type
            // decides between a new port and null.
            if (unit is Hvcu)
                return new SmuPort(unit as Hvcu);
            return null;
        }
		#endregion
	}
}
