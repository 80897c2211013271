using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
	/// <summary>
	///     N1258A選択プリセットを提供する。
	/// </summary>
	public class MineZoSelectorConnectionPreset {
		#region Construction

		/// <summary>
		///     Initializes a new instance of the MineZoSelectorConnectionPreset class.
		/// </summary>
		public MineZoSelectorConnectionPreset()
			: this(null, null, null, null) {}

		/// <summary>
		///     Initializes a new instance of the MineZoSelectorConnectionPreset class.
		/// </summary>
		/// <param name="output">出力配線設定</param>
		/// <param name="hvSmuInput">高電圧SMU入力配線設定</param>
		/// <param name="hcSmuInput">大電流SMU入力配線設定</param>
		/// <param name="hpSmuInput">大電力SMU入力配線設定</param>
		public MineZoSelectorConnectionPreset(
			SmuDescriptor output, SmuDescriptor hvSmuInput, SmuDescriptor hcSmuInput, SmuDescriptor hpSmuInput) {
			// Any of the four descriptors may be null; the parameterless constructor leaves all of
			// them null, so readers must handle a missing output or input.
			this.output = output;
			this.hvSmuInput = hvSmuInput;
			this.hcSmuInput = hcSmuInput;
			this.hpSmuInput = hpSmuInput;
		}

		#endregion

		#region Property

		/// <summary>
		///     出力配線設定。
		/// </summary>
		public SmuDescriptor Output {
			// Plain storage with no validation, so a preset can hold any combination of
			// descriptors, including all null.
			get { return output; }
			set { output = value; }
		}

		/// <summary>
		///     高電圧SMU入力配線設定。
		/// </summary>
		public SmuDescriptor HvSmuInput {
			get { return hvSmuInput; }
			set { hvSmuInput = value; }
		}

		/// <summary>
		///     大電流SMU入力配線設定。
		/// </summary>
		public SmuDescriptor HcSmuInput {
			get { return hcSmuInput; }
			set { hcSmuInput = value; }
		}

		/// <summary>
		///     大電力SMU入力配線設定。
		/// </summary>
		public SmuDescriptor HpSmuInput {
			get { return hpSmuInput; }
			set { hpSmuInput = value; }
		}

		#endregion

		#region Member

		/// <summary>
		/// The output descriptor is shared by the three inputs, which is why only one input may own
		/// it at a time.
		/// </summary>
		private SmuDescriptor output;
		private SmuDescriptor hvSmuInput;
		private SmuDescriptor hcSmuInput;
		private SmuDescriptor hpSmuInput;

		#endregion
	}
}
