// Stand-in for the CC-Link PLC (a device, not rebuilt): bits kept in memory, so that the start and
// the tests can drive the project's code without one.
using Garretor.Comms.Accessors;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garretor.Comms.Communicators
{
  /// <summary>
  /// An in-memory CC-Link PLC: 0x200 bits for each area, all clear at first.
  /// </summary>
  public class CCLinkPlcStandIn : ICommunicator<CCLinkAddress>
  {
    private readonly Dictionary<AreaType, bool[]> _areas =
      Enum.GetValues<AreaType>().ToDictionary(area => area, area => new bool[0x200]);

    public ExecuteResult<bool> GetSignal(CCLinkAddress address, bool refresh)
    {
      if (!this.Holds(address))
      {
        return new ExecuteResult<bool> { Code = ExecuteCode.Failed };
      }
      return new ExecuteResult<bool> { Code = ExecuteCode.OK, Result = this._areas[address.Area][address.Address] };
    }

    /// <summary>
    /// Writes one bit.
    /// </summary>
    public ExecuteCode SetSignal(CCLinkAddress address, bool value)
    {
      if (!this.Holds(address))
      {
        return ExecuteCode.Failed;
      }
      this._areas[address.Area][address.Address] = value;
      return ExecuteCode.OK;
    }

    private bool Holds(CCLinkAddress address)
    {
      return this._areas.TryGetValue(address.Area, out bool[] bits) && address.Address >= 0 && address.Address < bits.Length;
    }
  }
}
