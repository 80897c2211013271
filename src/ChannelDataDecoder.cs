/*
 * Base for decoders that turn instrument data records into qualified values for one channel.
 * CanDecode filters 8-byte records by channel number and then by the subclass's TestType.
 * Subclasses supply both Decode overloads.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	using Agilent.B1500.DataModels;
	using ASURIntrinsics = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
	
	public abstract class ChannelDataDecoder {
		private DatumDescriptor datumDscr;
		private ASURIntrinsics.Channel channel;
		
		public DatumDescriptor DatumDscr {
			get { return datumDscr; }
		}
		
		public ASURIntrinsics.Channel Channel {
			get { return channel; }
			// A null assignment becomes Channel.Null, so CanDecode can read channel.Number without
			// a null check.
			set { channel = (null != value) ? value : ASURIntrinsics.Channel.Null; }
		}
		
		public bool CanDecode(ASURIntrinsics.DataFmt1XBin8B data) {
			// Channel numbers of zero or below disable the filter, so records from any channel
			// (field F) pass.
			if ( channel.Number > 0 ) if ( data.F != channel.Number ) return false;
			if ( ! TestType(data) ) return false;
			return true;
		}
		
		public abstract IQualifiedDouble Decode(ASURIntrinsics.DataFmtXBin4B data);
		public abstract IQualifiedDouble Decode(ASURIntrinsics.DataFmt1XBin8B data);
		
		protected abstract bool TestType(ASURIntrinsics.DataFmt1XBin8B data);
		
		
		
		#region Constructors
		
		protected ChannelDataDecoder() : this(new DatumDescriptor()) { }
		
		protected ChannelDataDecoder(
			DatumDescriptor datumDscr
		) : this(
			datumDscr, ASURIntrinsics.Channel.Null
		) {}
		
		protected ChannelDataDecoder(
			DatumDescriptor datumDscr,
			ASURIntrinsics.Channel channel
		) {
			// Construction rejects a null channel, whereas the Channel setter substitutes
			// Channel.Null instead.
			Throw.ForNull(channel);
			this.datumDscr = Verify.NotNull(datumDscr);
			this.channel   = channel;
		}
		
		#endregion
	}
}
