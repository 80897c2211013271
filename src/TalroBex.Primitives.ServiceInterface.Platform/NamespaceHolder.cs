namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface.Platform
{
    // Named by a using directive or alias in this library but holding no type of its own; this keeps the namespace.
    internal static class NamespaceHolder
    {
    }
}
