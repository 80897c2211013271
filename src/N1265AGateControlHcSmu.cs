/*
 * Represents a high-current SMU variant that can be built fresh or from an existing HcSmu, taking
 * only that unit's slot and revision. Its traits come from one static instance that every object
 * of the class shares.
 */
using ModuleSlot = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ModuleSlot;
using IChannelUnit = Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface.IChannelUnit;
using INamed = Agilent.B1500.ObjectModels.INamed;
using ICloneable = System.ICloneable;
using XmlRootAttribute = System.Xml.Serialization.XmlRootAttribute;
using System.Xml.Serialization;

using IN1265AGateControlHcSmu = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.IN1265AGateControlHcSmu;
using IHcSmu = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.IHcSmu;
using ISmu = Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.ISmu;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    [XmlRootAttribute("N1265AGateControlHcSmu", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
    public class N1265AGateControlHcSmu : HcSmu, IN1265AGateControlHcSmu
    {
        /// <summary>
        /// [KR] N1265AGateControlHcSmu를 초기화하는 디폴트 생성자입니다.
        /// <para/>
        /// [JP] N1265AGateControlHcSmuを
        /// 初期化するデフォルトコンストラクタです。
        /// <para/>
        /// [CN] 创建一个默认的N1265AGateControlHcSmu的初始化构造函数.
        /// <para/>
        /// [TW] 建立N1265AGateControlHcSmu的預設初始化建構函式
        /// <para/>
        /// [EN] Creates a default instance of a N1265AGateControlHcSmu.
        /// </summary>
        public N1265AGateControlHcSmu()
        {

        }

        /// <summary>
        /// Only Slot and Revision are passed to the base constructor, so no other state of the
        /// given smu is copied.
        /// </summary>
        public N1265AGateControlHcSmu(HcSmu smu) : base(smu.Slot, smu.Revision)
        {

        }

        /// <summary>
        /// Returns the same shared static traits object for every instance, so changes to it would
        /// affect all of them.
        /// </summary>
        public override SmuTraits Traits
        {
            get { return traits; }
        }

        #region Fields

        private static readonly N1265AGateControlHcSmuTraits traits =
            new N1265AGateControlHcSmuTraits();

        #endregion
    }
}
