/*
 * A provider that reports itself as null and creates a new NullSelectorPortWrapper on each Create
 * call.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
	public class NullSelectorPortWrapperProvider : ISelectorPortWrapperProvider
	{
		public bool IsNull
		{
			get
			{
				return true;
			}
		}
		public ISelectorPortWrapper Create()
		{
			return new NullSelectorPortWrapper();
		}
	}
}
