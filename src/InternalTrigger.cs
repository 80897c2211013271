/*
 * A setup that fires an Xe command through the context's control unit. SetUp and Trigger clear the
 * buffer and enqueue Xe, and Abort writes an abort. Each does its work while holding a
 * per-instance Mutex, so a trigger and an abort cannot interleave.
 */
using System.Xml.Serialization;
using System.Threading;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	[XmlRoot("InternalTrigger", Namespace = "Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
	public class InternalTrigger : Setup
	{
		private Mutex mutex;
		private Xe xe;

		public InternalTrigger()
			: this(new NullSetupContext())
		{
		}

        public InternalTrigger(ISetupContext context)
            : base(context)
        {
            mutex = new Mutex();
            xe = new Xe();
        }

		protected InternalTrigger(InternalTrigger x)
            : base(x)
		{
			// A copy gets its own Mutex instead of sharing the source's, and it gets a cloned Xe.
			mutex = new Mutex();
			xe = (Xe)x.xe.Clone();
		}

        public override void SetUp()
        {
            Trigger();
        }

		public void Trigger()
		{
			// WaitOne with no timeout blocks until the mutex is held, so a concurrent Abort waits
			// until the clear-and-enqueue pair has finished.
			if (mutex.WaitOne())
			{
				try
				{
					Context.Cuio.ClearBuffer();
					Context.Cuio.Enqueue(xe);
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
		}

		public void Abort()
		{
			if (mutex.WaitOne())
			{
				try
				{
					Context.Cuio.WriteAb();
				}
				finally
				{
					mutex.ReleaseMutex();
				}
			}
		}

        public override object Clone()
        {
            return new InternalTrigger(this);
        }

		public static ICommand CreateCommand()
		{
            return new Xe();
		}
	}
}
