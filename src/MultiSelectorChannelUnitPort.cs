/*
 * Treats a list of selector ports as one port. Idle and Inactivate act through the first port
 * alone when there is one port or every port is dominant; otherwise each port acts by its own
 * route. Activate has every port take the route semaphore for the first port's target before
 * activating the first port. Damp, Stabilize and Resume act only on the first port, so the list
 * needs at least one entry.
 */
namespace Agilent.B1500.Instrumentation.Models.TalroBex.Primitives {
  using System;
  using System.Collections.Generic;
  using Agilent.B1500.InterOpModels;

  /// <summary>
  /// Multi Selector CU input/output port
  /// </summary>
  public class MultiSelectorChannelUnitPort: List<SelectorChannelUnitPort> {
    public MultiSelectorChannelUnitPort() {
      // nop
    }
    /// <summary>
    /// With an empty list IsAllDominantPort returns true, so the branch reads the first port and
    /// indexing throws.
    /// </summary>
    public void Idle( IControlUnitIO cuio ) {
      if( this.Count == 1 || this.IsAllDominantPort() ) {
        this[ 0 ].Idle( cuio );
      } else {
        this.ForEach( port => port.IdleByRoute( cuio ) );
      }
    }
    public void Activate( IControlUnitIO cuio ) {
      // Every port, the first included, takes the semaphore keyed by the first port's Target
      // before the first port is activated.
      this.ForEach( port => port.AquireRouteSemaphore( this[ 0 ].Target ) );
      this[ 0 ].Activate( cuio );
    }
    public void Inactivate( IControlUnitIO cuio ) {
      if( this.Count == 1 || this.IsAllDominantPort() ) {
        this[ 0 ].Inactivate( cuio );
      } else {
        this.ForEach( port => port.InactivateByRoute( cuio ) );
      }
    }
    public void Damp( IControlUnitIO cuio ) {
      this[ 0 ].Damp( cuio );
    }
    public void Stabilize( IControlUnitIO cuio ) {
      this[ 0 ].Stabilize( cuio );
    }
    public void Resume( IControlUnitIO cuio ) {
      this[ 0 ].Resume( cuio );
    }
    /// <summary>
    /// Stops at the first non-dominant port and returns false; an empty list yields true.
    /// </summary>
    private Boolean IsAllDominantPort() {
      foreach( var port in this ) {
        if( !port.IsDominantPort() ) {
          return false;
        }
      }
      return true;
    }
  }
}
