/*
 * Sorts channel unit ports for the drain power fixture by comparing their channels with the
 * selector's output, HvSmu, Uhcu and HpSmu channels. Wrap makes the port on the output channel a
 * dominant port and ports on input channels subordinate ones, each carrying an Erpfdp route from
 * GetRoute; other ports come back unchanged. All ports made by one wrapper share the semaphore
 * created in its constructor. QueryInputs lets other wrappers find this fixture's input channels.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Agilent.B1500.Instrumentation.Models.TalroBex.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  /// <summary>
  /// Defines a power fixture drain port wrapper.
  /// </summary>
  public class PowerFixtureDrainPortWrapper : ISelectorPortWrapper {

    #region ISelectorPortWrapper

    /// <summary>
    /// Tests the given port, judges whether it is a power fixture drain subordinate port.
    /// </summary>
    /// <param name="port">The unit port to be tested.</param>
    /// <returns>True for power fixture drain subordinate port, false not.</returns>
    public bool IsSubordinate(ChannelUnitPort port) {
      // A null port or one on Channel.Null is never subordinate; an input channel counts only
      // while it is not also the output channel.
      if (port == null || port.Channel.Equals(Channel.Null)) return false;
      if (port.Channel.Equals(this.selector.HvSmuChannel)) {
            return !port.Channel.Equals(this.selector.OutputChannel); 
      }
      else {
        if (port.Channel.Equals(this.selector.UhcuChannel)) {
          return !port.Channel.Equals(this.selector.OutputChannel);
        }
        else {
          return port.Channel.Equals(this.selector.HpSmuChannel) && 
               !port.Channel.Equals(this.selector.OutputChannel);
        }
      }
    }

    public SelectorChannelUnitPort Wrap(SelectorChannelUnitPort port) {
      return this.Wrap(port, new List<ISelectorPortWrapper>());
    }
    /// <summary>
    /// Checks run in a fixed order and the first match wins. The one-argument overload passes an
    /// empty list, so the checks against other selectors never match there.
    /// </summary>
    public SelectorChannelUnitPort Wrap(SelectorChannelUnitPort port, IList<ISelectorPortWrapper> selectors) {
      Throw.ForNullArgs(port, selectors);

      Channel output = this.selector.OutputChannel;
      if (!output.Equals(Channel.Null) && port.Channel.Equals(output)) {
        return new PowerFixtureDrainDominantPort(port, this.semaphore, GetRoute());
      }

      // When HvSmu is the output, a port that another wrapper reports as an input sibling of the
      // HvSmu channel also becomes dominant, with the Hvsmu route.
      if (!output.Equals(Channel.Null) &&
          output.Equals(this.selector.HvSmuChannel) &&
          IsSelectorInput(selectors, this.selector.HvSmuChannel, port)) {
        return new PowerFixtureDrainDominantPort(port, this.semaphore, Erpfdp.Route.Hvsmu);
      }

      Channel hvsmu = this.selector.HvSmuChannel;
      if (!hvsmu.Equals(Channel.Null) && port.Channel.Equals(hvsmu)) {
        return new PowerFixtureDrainSubordinatePort(port, this.semaphore,
          GetRoute());
      }

      // Otherwise such a sibling port is subordinate.
      if (IsSelectorInput(selectors, this.selector.HvSmuChannel, port)) {
        return new PowerFixtureDrainSubordinatePort(port, this.semaphore,
          GetRoute());
      }
      Channel uhcu = this.selector.UhcuChannel;
      if (!uhcu.Equals(Channel.Null) && port.Channel.Equals(uhcu)) {
        return new PowerFixtureDrainSubordinatePort(port, this.semaphore,
          GetRoute());
      }
      Channel hpsmu = this.selector.HpSmuChannel;
      if (!hpsmu.Equals(Channel.Null) && port.Channel.Equals(hpsmu)) {
        return new PowerFixtureDrainSubordinatePort(port, this.semaphore,
          GetRoute());
      }
      return port;
    }

    /// <summary>
    /// Queries selector inputs from selector model by selector input.
    /// </summary>
    /// <param name="ch">The selector input channel to be judged.</param>
    /// <returns>The selector input channel collection.</returns>
    public IList<Channel> QueryInputs(Channel ch) {
      // Returns all three input channels, Null entries included, when ch is one of them; otherwise
      // an empty list. IsSelectorInput skips the Null entries.
      IList<Channel> sibling = new List<Channel>();
      if (!ch.Equals(Channel.Null)) {
        if (ch.Equals(this.selector.HvSmuChannel) ||
            ch.Equals(this.selector.UhcuChannel) ||
            ch.Equals(this.selector.HpSmuChannel)) {
            sibling.Add(this.selector.HvSmuChannel);
            sibling.Add(this.selector.UhcuChannel);
            sibling.Add(this.selector.HpSmuChannel);
        }
      }
      return sibling;
    }

    #endregion


    #region Implementation

    private bool IsSelectorInput(IList<ISelectorPortWrapper> selectors, 
      Channel find, SelectorChannelUnitPort port) {
      foreach (ISelectorPortWrapper selector in selectors) {
        IList<Channel> inputs = selector.QueryInputs(find);
        foreach (Channel ch in inputs) {
          if (!ch.Equals(Channel.Null) && port.Channel.Equals(ch)) {
            return true;
          }
        }
      }   
      return false;
    }

    /// <summary>
    /// The Gndu test comes first, so a Gndu output gives the Gndu route whatever OutputChannel
    /// holds. Example: an output on the HvSmu channel gives Hvsmu, and an output matching no input
    /// channel gives Default.
    /// </summary>
    private Erpfdp.Route GetRoute() {
      Channel output = this.selector.OutputChannel;
      if (this.selector.IsOutputGndu()) return Erpfdp.Route.Gndu;
      if (output.Equals(Channel.Null)) return Erpfdp.Route.Default;
      if (output.Equals(this.selector.UhcuChannel)) return Erpfdp.Route.Uhc;
      if (output.Equals(this.selector.HvSmuChannel)) return Erpfdp.Route.Hvsmu;
      if (output.Equals(this.selector.HpSmuChannel)) return Erpfdp.Route.Hpsmu;
      return Erpfdp.Route.Default;
    }


    public PowerFixtureDrainPortWrapper(IPowerFixtureDrainSelector selector) {
      Throw.ForNullArgs(selector);
      this.selector = selector;
      // Each wrapper gets its own semaphore, shared by every port it wraps.
      this.semaphore = new SelectorOutputSemaphore();
    }
    #endregion

    #region Trivials

    private IPowerFixtureDrainSelector selector;
    private SelectorOutputSemaphore semaphore;

    #endregion


  }
}
