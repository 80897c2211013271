/*
 * Keeps one LED switch setting and, whenever it is set, pushes it through cuio to every target it
 * knows of. These targets are each non-null asHrSmus entry (a Sal write), each non-null scuuMfCmus
 * entry (an Ssl write) and, if MineZo is not null, one Erhpl write. LedSwitches offers the full
 * Switch.Set only while at least one such target exists. The Assign overloads swap in new
 * collections or take over another instance's cuio, switch state and selector collector.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;
using Agilent.B1500.Instrumentation.Models.TalroBex.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives
{
    public class Accessory
    : AutoMarshalByRefObject, IAccessory
    {
        private IControlUnitIO cuio;
        private AsHrSmuCollection asHrSmus;
        private ScuuMfCmuCollection scuuMfCmus;
        /// <summary>
        /// Boxed in a Socket so that Assign(Accessory) can share one mutable setting between
        /// instances; it starts as Switch.On.
        /// </summary>
        private Socket<Switch> ledSwitch;
        private SelectorPortWrapperProviderCollector selectorPortProviderCollector;

        public Accessory()
        : this(new NullControlUnitIO(), new AsHrSmuCollection(), new ScuuMfCmuCollection())
        {
        }

        public Accessory(IControlUnitIO cuio)
        : this(cuio, new AsHrSmuCollection(), new ScuuMfCmuCollection())
        {
        }

        public Accessory(IControlUnitIO cuio, AsHrSmuCollection asHrSmus, ScuuMfCmuCollection scuuMfCmus)
        {
            // All three must be non-null; the check runs before any field is set.
            Throw.ForNullArgs(cuio, asHrSmus, scuuMfCmus);

            this.cuio = cuio;
            this.asHrSmus = asHrSmus;
            this.scuuMfCmus = scuuMfCmus;

            this.ledSwitch = new Socket<Switch>(Switch.On);
            this.selectorPortProviderCollector = new SelectorPortWrapperProviderCollector();
        }

        IDescriptor IAccessory.LedSwitch
        {
            get
            {
                return this.LedSwitch;
            }
            set
            {
                this.LedSwitch = value;
            }
        }

        public IDescriptor LedSwitch
        {
            get
            {
                return this.GetLedSwitch();
            }
            set
            {
                // The value is stored first because each Switch* method reads ledSwitch.Value, not
                // the argument.
                this.SetLedSwitch(value);
                this.SwitchAsuLeds();
                this.SwitchScuuLeds();
                this.SwitchSelectorLeds();          
            }
        }

        IDescriptorSet IAccessory.LedSwitches
        {
            get
            {
                return this.LedSwitches;
            }
        }

        public IDescriptorSet LedSwitches
        {
            get
            {
                return this.GetLedSwitches();      
            }
        }

        public ISelectorPortWrapperProviderCollector SelectorPortMapProvider
        {
            get
            {
                return this.selectorPortProviderCollector;
            }
        }

        /// <summary>
        /// Replaces only the two collections; cuio, the LED setting and the selector collector stay
        /// as they are.
        /// </summary>
        public void Assign(AsHrSmuCollection asHrSmus, ScuuMfCmuCollection scuuMfCmus)
        {
            Throw.ForNullArgs(asHrSmus, scuuMfCmus);

            this.asHrSmus = asHrSmus;
            this.scuuMfCmus = scuuMfCmus;
        }

        /// <summary>
        /// Copies references, so afterwards both instances hold the same Socket and a later
        /// LedSwitch set on either is seen by both. The collections are not copied, and the method
        /// returns this.
        /// </summary>
        public Accessory Assign(Accessory x)
        {
            Throw.ForNull(x);

            this.cuio = x.cuio;
            this.ledSwitch = x.ledSwitch;
            this.selectorPortProviderCollector = x.selectorPortProviderCollector;

            return this;
        }

        private IDescriptor GetLedSwitch()
        {
            return this.ledSwitch.Value;
        }

        private void SetLedSwitch(IDescriptor value)
        {
            var i = Switch.Set.IndexOf(value);
            // A value not found in Switch.Set gives index -1 and falls back to Switch.On.
            this.ledSwitch.Value = i < 0 ? Switch.On : Switch.Set[i];
        }

        private IDescriptorSet GetLedSwitches()
        {
            if (!this.IsLedSwitchOperable()) {
                // With nothing to drive, an empty set is returned instead of Switch.Set.
                return new SwitchSet(new Switch[0]);
            }

            return Switch.Set;
        }

        private void SwitchAsuLeds()
        {
            // Null entries are skipped, so three entries with one null give two Sal writes, each
            // tagged with its entry's Channel.
            for (int i = 0; i < this.asHrSmus.Count; i++) {
                var asu = this.asHrSmus[i];
                if (asu == null) {
                    continue;
                }

                this.cuio.Write(
                    new Sal(asu.Channel, this.ledSwitch.Value));
            }
        }

        private void SwitchScuuLeds()
        {
            for (int i = 0; i < this.scuuMfCmus.Count; i++) {
                var scuu = this.scuuMfCmus[i];
                if (scuu == null) {
                    continue;
                }

                this.cuio.Write(
                    new Ssl(scuu.Channel, this.ledSwitch.Value));
            }
        }

        private void SwitchSelectorLeds()
        {
            // Without a MineZo, no selector command is written.
            if (this.selectorPortProviderCollector.MineZo.IsNull) {
                return;
            }

            this.cuio.Write(
                new Erhpl(this.ledSwitch.Value));
        }

        private bool IsLedSwitchOperable()
        {
            // True as soon as either collection has entries or MineZo is present.
            return this.asHrSmus.Count > 0 || this.scuuMfCmus.Count > 0 || !this.selectorPortProviderCollector.MineZo.IsNull;
        }

        /// <summary>
        /// A plain mutable holder whose only purpose is to let the LED setting be shared by
        /// reference.
        /// </summary>
        private class Socket<T>
        {
            public T Value = default(T);

            public Socket(T value)
            {
                this.Value = value;
            }
        }
     }
}
