/*
 * Static argument checks that return the value they accept, so a caller can check and use an
 * argument in one expression, such as inside a constructor call. Failures raise ArgumentException,
 * ArgumentOutOfRangeException or ArgumentNullException with no message or parameter name. The
 * NotNull overloads all route through ThrowForNull, and the ModuleSlot and Channel overloads also
 * reject their Null values. Clone does a null check before it clones.
 */
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using System;
using System.Collections;
using ICloneable = System.ICloneable;
using Slot = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Slot;
using ModuleSubSlot = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ModuleSubSlot;
using ModuleSlot = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.ModuleSlot;
using Channel = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Channel;
using Switch = Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics.Switch;
using DatumDescriptor = Agilent.B1500.DataModels.DatumDescriptor;
using IDeviceIO = Agilent.B1500.Instrumentation.Bus.IDeviceIO;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  internal class Verify {
    /// <summary>
    /// Returns the position found by Array.IndexOf, which compares with Equals; for an array {a, b,
    /// c} and item b it returns 1, and an item that is not present throws ArgumentException.
    /// </summary>
    public static Int32 ContainedIn(Array array, Object item) {
      Int32 itsIndex = Array.IndexOf(array, item);
      if(itsIndex < 0)
        throw new ArgumentException( );
      return itsIndex;
    }

    /// <summary>
    /// Same rule as the array form, with the lookup done by the set's own IndexOf.
    /// </summary>
    public static Int32 ContainedIn(IDescriptorSet set, IDescriptor item) {
      Int32 itsIndex = set.IndexOf(item);
      if (itsIndex < 0)
        throw new ArgumentException();
      return itsIndex;
    }

    /// <summary>
    /// Accepts indexes from 0 to Length - 1 and returns the index unchanged; with Length 3, index 2
    /// passes and index 3 or -1 throws.
    /// </summary>
    public static Int32 InRangeOf(Array array, Int32 index) {
      try {
        if (index < 0 || index >= array.Length)
          throw new ArgumentOutOfRangeException();
        return index;
      }
      catch (NullReferenceException) {
        // A null array fails when Length is read, and that NullReferenceException is turned into
        // ArgumentNullException.
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// The collection itself must be non-null and every element is checked; an empty collection
    /// passes and is returned as it is.
    /// </summary>
    public static ICollection ContainsNoNull(ICollection collection) {
      if (collection == null)
        throw new ArgumentNullException();
      foreach (Object i in collection)
        if (i == null)
          throw new ArgumentException();
      return collection;
    }

    #region NotNull Members
    public static Slot NotNull(Slot slot) { ThrowForNull(slot); return slot; }
    public static ModuleSubSlot NotNull(ModuleSubSlot subSlot) { ThrowForNull(subSlot); return subSlot; }
    /// <summary>
    /// Beyond a null reference, the ModuleSlot.Null value is refused with ArgumentException, as the
    /// Channel overload below does for Channel.Null.
    /// </summary>
    public static ModuleSlot NotNull(ModuleSlot slot) { ThrowForNull(slot); if (slot.Equals(ModuleSlot.Null)) throw new ArgumentException(); return slot; }
    public static Channel NotNull(Channel channel) { ThrowForNull(channel); if (channel.Equals(Channel.Null)) throw new ArgumentException(); return channel; }
    public static DatumDescriptor NotNull(DatumDescriptor descriptor) { ThrowForNull(descriptor); return descriptor; }
    public static ResourceDescriptor NotNull(ResourceDescriptor descriptor) { ThrowForNull(descriptor); return descriptor; }
    public static ResourceDescriptorSet NotNull( ResourceDescriptorSet descriptors ) { ThrowForNull(descriptors); return descriptors; }
    public static SmuDescriptor NotNull(SmuDescriptor descriptor) { ThrowForNull(descriptor); return descriptor; }
    public static CmuDescriptor NotNull(CmuDescriptor descriptor) { ThrowForNull(descriptor); return descriptor; }
    public static SpguDescriptor NotNull(SpguDescriptor descriptor) { ThrowForNull(descriptor); return descriptor; }
    public static IDeviceIO NotNull(IDeviceIO io) { ThrowForNull(io); return io; }
    public static ICommandWriter NotNull(ICommandWriter writer) { ThrowForNull(writer); return writer; }
    public static IResponseReader NotNull(IResponseReader reader) { ThrowForNull(reader); return reader; }
    public static IControlUnitIO NotNull(IControlUnitIO cuio) { ThrowForNull(cuio); return cuio; }
    public static ISetupContext NotNull(ISetupContext context) { ThrowForNull(context); return context; }
    public static ChannelUnit NotNull(ChannelUnit unit) { ThrowForNull(unit); return unit; }
    public static Smu NotNull(Smu smu) { ThrowForNull(smu); return smu; }
    public static Spgu NotNull(Spgu spgu) { ThrowForNull(spgu); return spgu; }
    public static SmuTraits NotNull(SmuTraits traits) { ThrowForNull(traits); return traits; }
    public static SmuIsRanging NotNull(SmuIsRanging ranging) { ThrowForNull(ranging); return ranging; }
    public static SmuVsRanging NotNull(SmuVsRanging ranging) { ThrowForNull(ranging); return ranging; }
    public static Switch NotNull(Switch sw) { ThrowForNull(sw); return sw; }
    public static ICloneable NotNull(ICloneable cloneable) { ThrowForNull(cloneable); return cloneable; }
    public static Object NotNull(Object obj) { ThrowForNull(obj); return obj; }
    public static FullScaleQualifiedDouble NotNull(FullScaleQualifiedDouble fsqd) { ThrowForNull(fsqd); return fsqd; }
    public static IQualifiedDouble NotNull(IQualifiedDouble qd) { ThrowForNull(qd); return qd; }
    public static IChannelUnitBiasSetup NotNull(IChannelUnitBiasSetup setup) { ThrowForNull(setup); return setup; }
    public static IChannelUnitMonitorSetup NotNull(IChannelUnitMonitorSetup setup) { ThrowForNull(setup); return setup; }
    public static Series NotNull(Series series) { ThrowForNull(series); return series; }
    /// <summary>
    /// Serves argument types that have no specific overload; for a value type, only a Nullable with
    /// no value boxes to null and fails.
    /// </summary>
    public static T NotNull<T>(T x) { ThrowForNull(x); return x; }
    #endregion

    /// <summary>
    /// The NotNull check makes a null argument throw ArgumentNullException before Clone is called,
    /// and a Clone result of another type throws InvalidCastException on the cast back to T.
    /// </summary>
    public static T Clone<T>(T x) where T : ICloneable { return (T) NotNull(x).Clone(); }

    /// <summary>
    /// Tests the reference after boxing, so non-nullable value types always pass.
    /// </summary>
    private static void ThrowForNull(Object obj) { if (obj == null) throw new ArgumentNullException(); }
  }
}
