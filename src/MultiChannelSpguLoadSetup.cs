using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	/// <summary>
	/// Represents one or multiple SPGU setups in load (DC constant) inspection and execution mode.
	/// </summary>
	public class MultiChannelSpguLoadSetup : Setup, IMultiChannelSpguLoadSetup
	{
		/// <summary>
		/// Holds one entry per SPGU channel, kept in the same relative order as the SPGU bias
		/// entries of the bias setup by Align.
		/// </summary>
		private SpguLoadSetupSequence sequence;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguLoadSetup"/> class.
		/// </summary>
		public MultiChannelSpguLoadSetup() : this((ISetupContext)new NullSetupContext())
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguLoadSetup"/> class with single SPGU in load mode.
		/// </summary>
		/// <param name="context">Setup context.</param>
		public MultiChannelSpguLoadSetup(ISetupContext context) : this(context, new SpguLoadSetupSequence())
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiChannelSpguLoadSetup"/> class with the specified sequence of SPGU setups.
		/// </summary>
		/// <param name="context">Setup context.</param>
		/// <param name="sequence">Sequence of SPGU setups.</param>
		public MultiChannelSpguLoadSetup(ISetupContext context, SpguLoadSetupSequence sequence) : base(context)
		{
			(this.sequence = sequence).Preset(context);
		}
		/// <summary>
		/// Initializes a new instace of the <see cref="MultiChannelSpguLoadSetup"/> class
		/// with the specified SPGU setup.
		/// </summary>
		/// <param name="x">SPGU setup.</param>
		protected MultiChannelSpguLoadSetup(MultiChannelSpguLoadSetup x) : base(x)
		{
			// Deep copy, so edits to the clone's channel list never reach the source setup.
			sequence = (SpguLoadSetupSequence)x.sequence.Clone();
		}
		ISpguLoadSetupSequence IMultiChannelSpguLoadSetup.Sequence { get { return sequence; } }
		/// <summary>
		/// Gets the sequence of SPGU setups.
		/// </summary>
		public SpguLoadSetupSequence Sequence { get { return sequence; } }
		/// <summary>
		/// Clones this SPGU setup.
		/// </summary>
		/// <returns>A cloned SPGU setup.</returns>
		public override object Clone()
		{
			return new MultiChannelSpguLoadSetup(this);
		}
		/// <summary>
		/// Applies abstract setup values of <see cref="Spa.IPrimitiveUnitSetup"/> to this SPGU setup.
		/// </summary>
		public override void Preset(ISetupContext context)
		{
			base.Preset(context);
			Preset();
		}
		/// <summary>
		/// Aligns this SPGU setup to match to the specified SMU-only setup.
		/// </summary>
		/// <param name="bias">SMU-only setup to be referred.</param>
		public void Align(MultiChannelBiasSetup bias)
		{
			// Entries matching SPGU bias channels are packed at the front, in bias order; i is the
			// next slot to fill, so anything past i at the end is stale.
			BiasSetupSequence seq = bias.Sequence;
			int i = 0;
			for(int j=0; j<seq.Count; j++)
			{
				SpguVBiasSetup setup = seq[j] as SpguVBiasSetup;
				if(setup != null)
				{
					// Looks the channel up by its descriptor; a new channel is inserted at slot i
					// and shifts later entries back by one.
					int k = sequence.IndexOf(setup.SpguDscr);
					if(k < 0)
					{
						sequence.Insert(i, setup.SpguDscr.Clone());
					}
					else if(k != i) {
						// Moving the found entry to slot i keeps its other settings, so only the
						// descriptor is refreshed.
						sequence.Move(k, i);
						sequence[i].SpguDscr = setup.SpguDscr.Clone();
					} else {
						sequence[k].SpguDscr = setup.SpguDscr.Clone();
					}
					i++;
				}
			}
			// Entries whose channel no longer appears in the bias setup are removed. With no SPGU
			// bias entries, i stays 0 and the sequence is emptied.
			if(sequence.Count > i)
			{
				sequence.RemoveRange(i, sequence.Count - i);
			}
		}
		/// <summary>
		/// Aligns this SPGU setup to match to the specified SMU-only setup.
		/// </summary>
		/// <param name="bias">SMU-only setup to be referred.</param>
		public void UpdateUnit(MultiChannelBiasSetup bias) {
			// Pairs the n-th SPGU bias entry with the n-th sequence entry and copies only the
			// descriptor. Nothing is added or removed, and it stops when either list runs out, so
			// it assumes Align has already matched the counts.
			BiasSetupSequence bss = bias.Sequence;
			for(int i=0, j=0; i<bss.Count && j<Sequence.Count; i++)
			{
				SpguVBiasSetup b = bss[i] as SpguVBiasSetup;
				if(b != null)
				{
					sequence[j].SpguDscr = b.SpguDscr.Clone();
					j++;
				}
			}
		}
		/// <summary>
		/// Inspects this SPGU setup.
		/// </summary>
		public void Inspect()
		{
			for(int i=0; i<sequence.Count; i++)
			{
				sequence[i].Inspect();
			}
		}
		/// <summary>
		/// Preset the instrument and then sets up this SPGU setup.
		/// </summary>
		public override void SetUp()
		{
			// The sequence is preset again before each channel is written, so its values follow
			// the current context.
			Preset();
			for(int i=0; i<sequence.Count; i++)
			{
				sequence[i].SetUp();
			}
		}
		private void Preset()
		{
			sequence.Preset(this.Context);
		}
	}
}
