/*
 * Holds the settings for a versatile monitor measurement: a sequence of observable setups,
 * optional index and time-stamp names, and an Lmn value that SetUp writes to Context.Cuio.
 * CollectData lists every datum the setup can produce, in this order: IV data from an associated
 * port setup, named observables, time stamp, index. Any repeated datum name throws.
 * CreateMonitorReader first validates the observables against the channel definition that
 * queryCandidates returns, then builds decoders for the selected data and wraps them in a reader.
 * Building the observable decoders also sets lmn.Mode, so a later SetUp writes the mode chosen by
 * the most recent reader build.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.Instrumentation.Models.Spa.Primitives;
using Agilent.B1500.Instrumentation.Models.Spa.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.AgB220xA.Primitives;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
  //
  // 概要:
  //   Versatile Monitor Mode setup data.
  //
  [XmlRootAttribute("VersatileMonitorSetup", Namespace="Agilent.B1500.Instrumentation.Models.TalroBex.Primitives")]
  public class VersatileMonitorSetup : Setup, IVersatileMonitorSetup
  {
    // セットアップ
    private VersatileObservableSetupSequnece sequence;	        // 動作シーケンス
    /// <summary>
    /// An empty index name means no index datum is collected and CreateIndexReader returns an empty
    /// generator set.
    /// </summary>
    private string                           indexName;	                // インデックス名
    /// <summary>
    /// An empty time-stamp name means no time-stamp datum is collected and no time-stamp decoder is
    /// built.
    /// </summary>
    private string                           timeStampName;	            // タイムスタンプ値の名前
    /// <summary>
    /// Written to the instrument by SetUp; its Mode is recomputed on every
    /// CreateDecodersFromObservables call.
    /// </summary>
    private Lmn                              lmn;			                // LMN

    /// <summary>
    /// Supplies the current channel definition. It is never null, because the constructor and
    /// SetCandidatesQuery substitute Fallback, which returns an empty set.
    /// </summary>
    private CandidatesQuery                  queryCandidates;   // チャンネル情報提供元

    // 非セットアップ
    private MultiChannelPortSetup            port;            // IV 測定用チャンネルへの参照: Version 3.2
    // -- constructors ---------------

    public VersatileMonitorSetup()
    : this(new NullSetupContext())
    {
    }

    /// <summary>
    /// Starts with a new, empty observable sequence.
    /// </summary>
    public VersatileMonitorSetup(ISetupContext context)
    : this(context, new VersatileObservableSetupSequnece())
    {
    }

    public VersatileMonitorSetup(ISetupContext context , VersatileObservableSetupSequnece sequence)
    : base(context)
    {
      // The sequence is required; there is no default for this overload.
      Throw.ForNull(sequence);
      this.sequence = sequence;
      sequence.Preset(context);

      // The sequence is bound to GetCurrentAssignedUnits rather than to queryCandidates directly.
      // A later SetCandidatesQuery therefore reaches the sequence too, without rebinding it.
      sequence.SetCandidatesQuery(GetCurrentAssignedUnits);

      this.indexName    = String.Empty;
      this.timeStampName = String.Empty;
      this.lmn          = new Lmn();

      // Until SetCandidatesQuery is called the channel definition is empty, so
      // AssertUnitContainedInChannelDefinition rejects any non-empty sequence.
      this.queryCandidates = Fallback;
      // With no port, CollectIVData adds nothing and CreateDecodersFromPortSetup returns null.
      this.port        = null;
    }

    protected VersatileMonitorSetup(VersatileMonitorSetup x) 
    : base(x)
    {
      // The sequence and lmn are deep-cloned, so the copy can change them independently. The query
      // is bound to the new instance, not to x. The port association is not copied; the
      // candidates query is shared with x.
      this.sequence      = (VersatileObservableSetupSequnece) x.sequence.Clone();
      // Without this rebinding, the cloned sequence would have no query tied to the new instance.
      sequence.SetCandidatesQuery(GetCurrentAssignedUnits);
      this.indexName     = x.indexName;
      this.timeStampName = x.timeStampName;
      this.lmn           = (Lmn) x.lmn.Clone();

      this.queryCandidates = x.queryCandidates;
      this.port          = null;
    }

    // -- setup properties ------------

    [XmlArrayItemAttribute(typeof(VersatileObservableSetup))]
    public virtual VersatileObservableSetup[] SetupSequenceIO
    {
      get
      {
        // Used for XML serialization; returns the sequence's entries as an array.
        return sequence.ToArray();
      }
      set
      {
        // Goes through the virtual CreateSequence so a derived class can supply its own sequence
        // type. The replacement has no query yet, which is why it is bound on the next line.
        sequence = CreateSequence(value);
        sequence.SetCandidatesQuery(GetCurrentAssignedUnits);
      }
    }

    [XmlIgnore]
    IVersatileObservableSetupSequnece IVersatileMonitorSetup.Sequence
    {
      get { return this.sequence; }
    }

    [XmlIgnore]
    public VersatileObservableSetupSequnece Sequence
    {
      get { return this.sequence; }
    }

    public string IndexName
    {
      get { return this.indexName; }
      // Trims the value; null, empty or whitespace-only input is stored as String.Empty. For
      // example, "  idx " becomes "idx".
      set { this.indexName = value!=null ? (value=value.Trim()).Length!=0 ? value : String.Empty : String.Empty;}
    }

    public string TimeStampName
    {
      get { return this.timeStampName; }
      // Same normalization as IndexName; an empty result turns the time stamp off.
      set { this.timeStampName = value!=null ? (value=value.Trim()).Length!=0 ? value : String.Empty : String.Empty;}
    }

    // -- interfaces impl -------------

    public override void SetUp()
    {
      // Sends lmn with whatever Mode the last decoder build gave it.
      Context.Cuio.Write(lmn);
    }

    public override object Clone()
    {
      // The copy does not keep the port association, so Associate must be called again on it.
      return new VersatileMonitorSetup(this);
    }

    public override void Preset(ISetupContext context)
    {
      // The sequence is preset with the context before the base setup.
      this.sequence.Preset(context);
      base.Preset(context);
    }

    public void Associate(MultiChannelPortSetup port)
    {
      Throw.ForNull(port);

      // Replaces any earlier association; this port is the only source of IV data and IV decoders.
      this.port = port;
    }

    public void AssertObservablesValidity()
    {
      // The checks run in this order and the first failure throws, so an undefined unit is
      // reported before any duplicate type or name.
      AssertUnitContainedInChannelDefinition();
      AssertObservableTypeUniqueness();
      AssertNameUniquness();
      AssertCmuImpedanceAdmittanceConsistency();
    }

    public void CollectData(DatumDescriptorSet collection)
    {
      Throw.ForNull(collection);

      // The collection order sets which entry a duplicate is reported against. For example, an
      // observable whose name equals an SMU voltage name throws while the observables are being
      // added.
      CollectIVData(collection);
      CollectObservableData(collection);
      CollectTimeStampData(collection);
      CollectIndexData(collection);
    }

    public IChannelDataReader CreateMonitorReader(DatumDescriptorSet selection)
    {
      Throw.ForNull(selection);

      // Validation runs before any decoder is created, so an invalid sequence never produces a
      // reader.
      AssertObservablesValidity();
      // Decoders are ordered as time stamp, then port IV, then observables.
      ChannelDataDecoder[] decoders = SelectDatum(selection);
      return new VersatileMonitorDataReader(Context.Cuio, decoders);
    }

    public IChannelDataReader CreateIndexReader(DatumDescriptorSet selection)
    {
      Throw.ForNull(selection);

      ChannelDataGeneratorSet generators = new ChannelDataGeneratorSet();
      // An index generator is added only when an index name is set and the selection contains a
      // matching datum; otherwise the result is an empty set.
      if (this.indexName.Length > 0)
      {
        DatumDescriptor dscr = CreateIndex();
        int index = selection.IndexOf(dscr);
        if (index >= 0)
        {
          try
          {
            // The generator gets the selection's own descriptor rather than the one built locally.
            generators.Add(new IndexDataGenerator(selection[index]));
          }
          catch (ArgumentException)
          {
            // （注）受け取った DatumDescriptor の名前が間違っていた場合発生しうる
            throw new DuplicateDataNameException(dscr.Name);
          }
        }
      }
      return generators;
    }

    /// <param name="value">設定値</param>
    /// <remarks>
    /// 引数 value 値が null の場合, この VersatileMonitorSetup クラスが持つ ResourceDescriptorSet, 
    /// つまり現在のチャンネル定義が問い合わされます。
    /// v3.2 以前のインターフェースとの互換性のためのメソッドです。
    /// </remarks>
    public void SetCandidatesQuery(CandidatesQuery value)
    {
      // A null argument restores Fallback, so the channel definition becomes an empty set.
      this.queryCandidates = value==null ? Fallback : value;
    }

    public delegate ResourceDescriptorSet CandidatesQuery();

    // -- implementations --------------
  
    protected virtual VersatileObservableSetupSequnece CreateSequence(VersatileObservableSetup[] setups)
    {
      // Virtual factory used by the SetupSequenceIO setter.
      return new VersatileObservableSetupSequnece(setups);
    }

    // -- protected services ----------

    private ChannelDataDecoder[] SelectDatum(DatumDescriptorSet selection)
    {
      ArrayList decoders = new ArrayList();

      // - timestamp decoer
      ChannelDataDecoder tsdecoder = CreateTimeStampDecoder(selection);
      // A null decoder means the time stamp is off or was not selected.
      if (tsdecoder != null)
      {
        decoders.Add(tsdecoder);
      }

      // - iv dacdeors
      ChannelDataDecoder[] ivdecoders = CreateDecodersFromPortSetup(selection);
      // CreateDecodersFromPortSetup returns null when no port is associated.
      if (ivdecoders!=null && ivdecoders.Length>0)
      {
        decoders.AddRange(ivdecoders);
      }

      // - observations decoders
      ChannelDataDecoder[] obdecoders = CreateDecodersFromObservables(selection);
      if (obdecoders!=null && obdecoders.Length>0)
      {
        decoders.AddRange(obdecoders);
      }

      // Converts to a typed array; with nothing selected the result has zero length.
      return (ChannelDataDecoder[])decoders.ToArray(typeof(ChannelDataDecoder));
    }

    private void CollectIVData(DatumDescriptorSet collection)
    {
      if (port == null)
      {
        return;
      }

      // Only SMU and CMU port setups contribute. An SMU adds a voltage datum then a current datum;
      // a CMU adds only a voltage datum.
      for (int cnt=0; cnt<port.Sequence.Count; cnt++)
      {
        if (port.Sequence[cnt] is SmuPortSetup)
        {
          // CreateSmuVDatum and CreateSmuIDatum cast this descriptor to SpaSmuDescriptor, which
          // throws InvalidCastException for any other descriptor type.
          SmuDescriptor dscr = (port.Sequence[cnt] as SmuPortSetup).SmuDscr;

          DatumDescriptor vDatum = CreateSmuVDatum(dscr);
          // Each datum is checked against everything collected so far before it is added.
          if (collection.IndexOf(vDatum) >= 0)
          {
            throw new DuplicateDataNameException(vDatum.Name);
          }
          collection.Add(vDatum);

          DatumDescriptor iDatum = CreateSmuIDatum(dscr);
          if (collection.IndexOf(iDatum) >= 0)
          {
            throw new DuplicateDataNameException(iDatum.Name);
          }
          collection.Add(iDatum);
        }
        else if (port.Sequence[cnt] is CmuPortSetup)
        {
          CmuDescriptor dscr = (port.Sequence[cnt] as CmuPortSetup).CmuDscr;

          DatumDescriptor vDatum = CreateCmuVDatum(dscr);
          if (collection.IndexOf(vDatum) >= 0)
          {
            throw new DuplicateDataNameException(vDatum.Name);
          }
          collection.Add(vDatum);
        }
      }
    }

    private void CollectObservableData(DatumDescriptorSet collection)
    {
      for (int cnt=0; cnt<sequence.Count; cnt++)
      {
        VersatileObservableSetup observable = sequence[cnt];
        // Unnamed observables are skipped and produce no datum.
        if (observable.Name == String.Empty)
        {
          continue;
        }

        // The physical unit comes from the observable type.
        DatumDescriptor datum = CreateObservableDatum(observable.Name, observable.Type);
        if (collection.IndexOf(datum) >= 0)
        {
          throw new DuplicateDataNameException(datum.Name);
        }
        collection.Add(datum);
      }
    }
    
    private void CollectIndexData(DatumDescriptorSet collection)
    {
      if (this.indexName.Length > 0)
      {
        DatumDescriptor datum = this.CreateIndex();
        if (collection.IndexOf(datum) >= 0)
        {
          throw new DuplicateDataNameException(datum.Name);
        }
        collection.Add(datum);
      }
    }

    private void CollectTimeStampData(DatumDescriptorSet collection)
    {
      if (this.timeStampName.Length > 0)
      {
        DatumDescriptor datum = CreateTimeStamp();
        if (collection.IndexOf(datum) >= 0)
        {
          throw new DuplicateDataNameException(datum.Name);
        }
        collection.Add(datum);
      }
    }

    private DatumDescriptor CreateObservableDatum(string name ,VersatileObservableType type)
    {
      // All descriptors built in this class use the range -1.0 to 1.0.
      QualifiedDoubleRange range = new QualifiedDoubleRange();
      {
        range.MinValue.Value = -1.0d;
        range.MaxValue.Value =  1.0d;
      }
      return new DatumDescriptor(name, null, type.PhysicalUnit, range);

    }

    private DatumDescriptor CreateCmuVDatum(CmuDescriptor cmuDscr)
    {
      QualifiedDoubleRange range = new QualifiedDoubleRange();
      {
        range.MinValue.Value = -1.0d;
        range.MaxValue.Value =  1.0d;
      }
      // The name comes from the CMU descriptor's VName.
      return new DatumDescriptor(cmuDscr.VName ,null , PhysicalUnit.Voltage , range);
    }

    private DatumDescriptor CreateSmuVDatum(SmuDescriptor smuDscr)
    {
      QualifiedDoubleRange range = new QualifiedDoubleRange();
      {
        range.MinValue.Value = -1.0d;
        range.MaxValue.Value =  1.0d;
      }
      return new DatumDescriptor(
        ((SpaSmuDescriptor)smuDscr).VName,
        null,
        PhysicalUnit.Voltage,
        range
      );
    }

    private DatumDescriptor CreateSmuIDatum(SmuDescriptor smuDscr)
    {
      QualifiedDoubleRange range = new QualifiedDoubleRange();
      {
        range.MinValue.Value = -1.0d;
        range.MaxValue.Value =  1.0d;
      }
      return new DatumDescriptor(
        ((SpaSmuDescriptor)smuDscr).IName,
        null,
        PhysicalUnit.Current,
        range
      );
    }

    private void AssertUnitContainedInChannelDefinition()
    {
      // The channel definition is fetched once per check from queryCandidates.
      ResourceDescriptorSet cdef = GetCurrentAssignedUnits(); 
      for (int cnt=0; cnt<sequence.Count; cnt++)
      {
        ResourceDescriptor unit = sequence[cnt].Unit;
        // The first observable whose unit is missing from the channel definition throws, reporting
        // that unit's name.
        if (!cdef.Contains(unit))
        {
          throw new UndefinedChannelForObservableException(
            unit.Name
          );
        }
      }
    }

    private void AssertObservableTypeUniqueness()
    {
      // Compares every pair once. For example, two CmuF observables on the same CMU throw,
      // reporting the later entry's unit and type names.
      for (int outer=0; outer<sequence.Count; outer++)
      {
        VersatileObservableSetup type1 = sequence[outer];
        for (int inner=outer+1; inner<sequence.Count; inner++)
        {
          VersatileObservableSetup type2 = sequence[inner];
          if (type1.Unit.Equals(type2.Unit) && type1.Type.Equals(type2.Type))
          {
            // Units and Types of `outer' and `inner' were the same
            throw new DuplicateObservableTypeException(
              type2.Unit.Name,
              type2.Type.Name
            );
          }
        }
      }
    }

    /// <summary>
    /// Z and Y observables on the same CMU unit cannot be combined, because CreateCmuZYDecoders can
    /// return only one pair per unit. Both directions are checked because either kind may come
    /// first in the sequence.
    /// </summary>
    private void AssertCmuImpedanceAdmittanceConsistency()
    {
      for (int outer=0; outer<sequence.Count; outer++)
      {
        VersatileObservableSetup obsv1 = sequence[outer];
        // For example, ReZ at index 0 and ReY at index 3 on one unit are caught by this block;
        // with ReY first, the second block catches the pair.
        if (obsv1.Type.Equals(VersatileObservableType.CmuReZ)||obsv1.Type.Equals(VersatileObservableType.CmuImZ))
        {
          for (int inner=outer+1; inner<sequence.Count; inner++)
          {
            VersatileObservableSetup obsv2 = sequence[inner];
            if (obsv2.Type.Equals(VersatileObservableType.CmuReY)||obsv2.Type.Equals(VersatileObservableType.CmuImY))
            {
              if (obsv1.Unit.Equals(obsv2.Unit))
              {
                throw new CmuCmConsistencyException();
              }
            }
          }
        }

        if (obsv1.Type.Equals(VersatileObservableType.CmuReY)||obsv1.Type.Equals(VersatileObservableType.CmuImY))
        {
          for (int inner=outer+1; inner<sequence.Count; inner++)
          {
            VersatileObservableSetup obsv2 = sequence[inner];
            if (obsv2.Type.Equals(VersatileObservableType.CmuReZ)||obsv2.Type.Equals(VersatileObservableType.CmuImZ))
            {
              if (obsv1.Unit.Equals(obsv2.Unit))
              {
                throw new CmuCmConsistencyException();
              }
            }
          }
        }
      }
    }

    private void AssertNameUniquness()

    {
      // Names are compared with ordinal string equality, so two unnamed observables also count as
      // duplicates.
      for (int outer=0; outer<sequence.Count; outer++)
      {
        string name = sequence[outer].Name;
        for (int inner=outer+1; inner<sequence.Count; inner++)
        {
          if (sequence[inner].Name == name)
          {
            // Names of `outer' and `inner' were the same
            throw new DuplicateObservableNameException(
              sequence[inner].Name
            );
          }
        }
      }
    }

    private ChannelDataDecoder CreateTimeStampDecoder(DatumDescriptorSet selection)
    {
      // Returns null when the time stamp is off; SelectDatum skips null.
      if (this.timeStampName == String.Empty)
      {
        return null;
      }

      DatumDescriptor tsDatum = CreateTimeStamp();
      int index = selection.IndexOf(tsDatum);
      // A configured but unselected time stamp also yields null.
      if (index < 0)
      {
        return null;
      }

      return new TimeStampDataDecoder(selection[index]);
    }

    private ChannelDataDecoder[] CreateDecodersFromPortSetup(DatumDescriptorSet selection)
    {
      ArrayList decoders = new ArrayList() ;

      if (port == null)
      {
        return null;
      }

      for (int cnt=0; cnt<port.Sequence.Count; cnt++)
      {
        ChannelUnitPortSetup setup = port.Sequence[cnt];
        // The channel unit is resolved from the setup's resource descriptor before the type test.
        ChannelUnit unit = FindUnitFor(setup.ResDscr);
        if (setup is SmuPortSetup)
        {
          SmuPortSetup smuPortSetup = setup as SmuPortSetup;
          Smu smu = unit as Smu;
		  
          // create current data decoder
          DatumDescriptor iDatum = new DatumDescriptor(((SpaSmuDescriptor)(smuPortSetup.ResDscr as SmuDescriptor)).IName);
          int iIndex = selection.IndexOf(iDatum);
          if (iIndex >= 0)
          {
            // SMU decoders go through InvalidateAdcType; the CMU voltage decoder below does not.
            // Within one SMU the current decoder is added before the voltage decoder.
            decoders.Add(
              smu.CreateStrictImDataDecoder(selection[iIndex]).InvalidateAdcType()
            );
          }

          // create voltgae data decoder
          DatumDescriptor vDatum = new DatumDescriptor(((SpaSmuDescriptor)(smuPortSetup.ResDscr as SmuDescriptor)).VName);
          int vIndex = selection.IndexOf(vDatum);
          if (vIndex >= 0)
          {
            decoders.Add(
              smu.CreateStrictVmDataDecoder(selection[vIndex]).InvalidateAdcType()
            );
          }
        }
        else if (setup is CmuPortSetup)
        {
          CmuPortSetup cmuPortSetup = setup as CmuPortSetup;
          Cmu cmu = unit as Cmu;
		  
          // create voltage data decoder
          DatumDescriptor datum = new DatumDescriptor((cmuPortSetup.ResDscr as CmuDescriptor).VName);
          int index = selection.IndexOf(datum);
          if (index >=0)
          {
            decoders.Add(
              cmu.CreateStrictDcDataDecoder(selection[index])
            );
          }
        }
      }

      return (ChannelDataDecoder[])decoders.ToArray(typeof(ChannelDataDecoder));
    }

    private ChannelDataDecoder[] CreateDecodersFromObservables(DatumDescriptorSet selection)
    {
      ArrayList decoders = new ArrayList() ;
      ArrayList cmuComposits = new ArrayList() ;

      // The mode is reset on every build and switched on only if a selected CMU DC or AC monitor
      // observable is present. For example, a selection holding just CmuF leaves the mode Off.
      this.lmn.Mode = Switch.Off;
      for (int cnt=0; cnt<sequence.Count; cnt++)
      {
        VersatileObservableSetup observableSetup = sequence[cnt];

        ChannelUnit unit = FindUnitFor(observableSetup.Unit);
        // Units that are neither Smu nor Cmu add nothing.
        if (unit is Smu)
        {
          Smu smu = unit as Smu;
          DatumDescriptor datum = new DatumDescriptor(observableSetup.Name);
          int index = selection.IndexOf(datum);
          if (index >= 0)
          {
            // Only the SmuC type yields an SMU decoder here; any other SMU observable type adds
            // nothing.
            if (observableSetup.Type.Equals(VersatileObservableType.SmuC))
            {
              decoders.Add(
                smu.CreateStrictCmDataDecoder(selection[index])
              );
            }
          }
        }
        else if (unit is Cmu)
        {
          Cmu cmu = unit as Cmu;
          DatumDescriptor datum = new DatumDescriptor(observableSetup.Name);
          int index = selection.IndexOf(datum);
          if (index >=0)
          {
            if (observableSetup.Type.Equals(VersatileObservableType.CmuDcMonitor))
            {
              this.lmn.Mode = Switch.On;
              decoders.Add(
                cmu.CreateStrictDcMonitorDataDecoder(selection[index])
              );
            }
            else if (observableSetup.Type.Equals(VersatileObservableType.CmuAcMonitor))
            {
              this.lmn.Mode = Switch.On;
              decoders.Add(
                cmu.CreateStrictAcMonitorDataDecoder(selection[index])
              );
            }
            else if (observableSetup.Type.Equals(VersatileObservableType.CmuF))
            {
              decoders.Add(
                cmu.CreateStrictFreqDataDecoder(selection[index])
              );
            }
            else if (observableSetup.Type.Equals(VersatileObservableType.CmuAc))
            {
              decoders.Add(
                cmu.CreateStrictAcDataDecoder(selection[index])
              );
            }
            else if (observableSetup.Type.Equals(VersatileObservableType.CmuReZ)||
                     observableSetup.Type.Equals(VersatileObservableType.CmuImZ)||
                     observableSetup.Type.Equals(VersatileObservableType.CmuReY)||
                     observableSetup.Type.Equals(VersatileObservableType.CmuImY))
            {
              // Selected Z and Y observables are held back, in sequence order, and combined into
              // complex decoder pairs afterward.
              cmuComposits.Add(observableSetup);
            }
          }
        }
      }

      // Cmu composite decodrs
      ChannelDataDecoder[] composits = CreateCmuZYDecoders(cmuComposits, selection);
      // Complex decoders always come after every single-value decoder.
      if (composits != null)
      {
        decoders.AddRange(composits);
      }

      return (ChannelDataDecoder[])decoders.ToArray(typeof(ChannelDataDecoder));
    }

    private DatumDescriptor CreateIndex()
    {
      return IndexDataGenerator.CreateDatum(this.indexName, 1, 100);
    }

    private DatumDescriptor CreateTimeStamp()
    {
      return TimeStampDataDecoder.CreateDatum(this.timeStampName, 0.0, 1.0);
    }

    /// <summary>
    /// Builds Z and Y decoder pairs for CMU real/imaginary observables. Z decoders use the unit of
    /// the Z entries and Y decoders use the unit of the Y entries. When both Z and Y entries are
    /// selected, the Z decoders come first.
    /// </summary>
    private ChannelDataDecoder[] CreateCmuZYDecoders(ArrayList observables, DatumDescriptorSet selection)
    {
      // Dangling complex
      if (observables.Count == 0)
      {
        // Null tells the caller there are no complex decoders to append.
        return null;
      }

      // Gather all information
      Cmu zCmu = null;
      Cmu yCmu = null;
      ChannelDataDecoder[] zDecoders = null;
      DatumDescriptor reZ = null;
      DatumDescriptor imZ = null;
      DatumDescriptor reY = null;
      DatumDescriptor imY = null;
      // If several entries share a kind, the later entry overwrites both the descriptor and the
      // unit taken from the earlier one.
      for (int cnt=0; cnt<observables.Count; cnt++)
      {
        VersatileObservableSetup observable = observables[cnt] as VersatileObservableSetup;
        if (observable.Type.Equals(VersatileObservableType.CmuReZ))
        {
          reZ = FindDatumDescriptor(observable.Name, selection);
          zCmu = FindUnitFor(observable.Unit) as Cmu;
        }
        else if (observable.Type.Equals(VersatileObservableType.CmuImZ))
        {
          imZ = FindDatumDescriptor(observable.Name, selection);
          zCmu = FindUnitFor(observable.Unit) as Cmu;
        }
        else if (observable.Type.Equals(VersatileObservableType.CmuReY))
        {
          reY = FindDatumDescriptor(observable.Name, selection);
          yCmu = FindUnitFor(observable.Unit) as Cmu;
        }
        else if (observable.Type.Equals(VersatileObservableType.CmuImY))
        {
          imY = FindDatumDescriptor(observable.Name, selection);
          yCmu = FindUnitFor(observable.Unit) as Cmu;
        }
      }
      
      // Create Z complex decoders
      if ((reZ!=null) || (imZ!=null))
      {
        // A missing half gets a placeholder name not present in the selection. For example, if
        // only ReZ is selected and the selection has no "Cm0", imZ becomes "Cm0".
        reZ = (reZ==null) ? GetUniqueDatum(selection) : reZ;
        imZ = (imZ==null) ? GetUniqueDatum(selection) : imZ;
		
        zDecoders = zCmu.CreateStrictZDataDecoders(reZ, imZ);
      }

      // Create Y complex decoders
      if ((reY!=null) || (imY!=null))
      {
        // The Z pair's names count as taken, so a Y placeholder does not reuse a Z placeholder.
        DatumDescriptorSet taken = selection.Clone();
        foreach (DatumDescriptor z in new DatumDescriptor[] { reZ, imZ })
        {
          // Continuing that example, "Cm0" is added to taken, so a missing Y half becomes "Cm1"
          // instead of "Cm0".
          if ((z!=null) && (taken.IndexOf(z)<0)) taken.Add(z);
        }
        reY = (reY==null) ? GetUniqueDatum(taken) : reY;
        imY = (imY==null) ? GetUniqueDatum(taken) : imY;

        ChannelDataDecoder[] yDecoders = yCmu.CreateStrictYDataDecoders(reY, imY);
        if (zDecoders == null)
        {
          // With only Y entries, the Y decoders are returned alone.
          return yDecoders;
        }
        ArrayList both = new ArrayList(zDecoders);
        both.AddRange(yDecoders);
        return (ChannelDataDecoder[])both.ToArray(typeof(ChannelDataDecoder));
      }

      // Reached when only Z entries are present; zDecoders is non-null here because the list held
      // at least one Z or Y entry.
      return zDecoders;
    }

    private DatumDescriptor FindDatumDescriptor(string name, DatumDescriptorSet selection)
    {
      // Linear search by exact name; returns the first match, or null if there is none.
      for (int cnt=0; cnt<selection.Count; cnt++)
      {
        if (selection[cnt].Name == name)
        {
          return selection[cnt];
        }
      }
      return null;
    }
    
    private ResourceDescriptorSet GetCurrentAssignedUnits()
    {
      // The delegate is invoked on every call, so the result reflects the channel definition at
      // that moment.
      return queryCandidates();
    }

    private ChannelUnit FindUnitFor(IResourceDescriptor dscr)
    {
      // The resource descriptor is mapped to a channel unit through the base class's MapInCtxt.
      return MapInCtxt(dscr);
    }

    private static ResourceDescriptorSet Fallback()
    {
      // Returns a new, empty set on every call.
      return new ResourceDescriptorSet();
    }

    private static DatumDescriptor GetUniqueDatum(DatumDescriptorSet selection)
    {
      string prefix = "Cm";
      // Tries "Cm0" through "Cm99" and returns the first name absent from the set. If all 100 are
      // taken, it returns null.
      for (int cnt=0; cnt<100; cnt++)
      {
        DatumDescriptor datum = new DatumDescriptor(prefix + cnt.ToString());
        if (selection.IndexOf(datum) < 0)
        {
          return datum;
        }
      }

      return null;
    }

  }
}
