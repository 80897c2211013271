/*
 * Converts GateChargeAdapter values to display names and back, reports which adapters route
 * automatically, and picks the router that connects the gate unit for each one.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public static class GateChargeAdapterExtensions
    {
        public static string ToModelName(this GateChargeAdapter x)
        {
            // Underscores become spaces, so B1506A_OptF14 gives "B1506A OptF14".
            return x.ToString().Replace('_', ' ');
        }

        public static GateChargeAdapter FromModelName(this GateChargeAdapter x, string modelName)
        {
            // Turns spaces back into underscores, and the result depends only on modelName;
            // Enum.Parse throws ArgumentException when no member matches.
            return (GateChargeAdapter)System.Enum.Parse(typeof(GateChargeAdapter), Verify.NotNull(modelName).Replace(' ', '_'));
        }
        public static bool AutoRouting(this GateChargeAdapter x)
        {
            switch (x)
            {
                case GateChargeAdapter.N1274A:
                case GateChargeAdapter.B1506A_OptF14:
                    return true;
                default:
                    return false;
            }
        }

        public static IGateChargeRouter GetRouter(this GateChargeAdapter x, GateChargeSetup.UnitSet units, double gateR)
        {
            switch (x)
            {
                case GateChargeAdapter.N1274A:
                    return new N1274AGateChargeRouter();
                case GateChargeAdapter.B1506A_OptF14:
                    return new B1506AGateChargeRouter(units.Gate.Channel, gateR);
                case GateChargeAdapter.N1265A_Opt014:
                    return new N1265AGateChargeRouter(units.Gate.Channel, gateR);
                // Adapters with no case here, such as N1259A_Opt014 and N1275A, get a
                // NullGateChargeRouter.
                default:
                    return new NullGateChargeRouter();
            }
        }
    }

}
