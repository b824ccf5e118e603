/*
 * Checks, through TypeDescriptor, which properties of each address packet type are writable.
 */
using Garretor.CIM.Managers.Addresses;
using System;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace Garretor.CIM.Managers.Tests
{
  public class AddressPacketTests
  {
    /// <summary>
    /// What a property editor may change: the device addresses, and the direct packet's area.
    /// </summary>
    [Theory]
    [InlineData(typeof(SetActionAddressPacket), "EventBitAddress,EventAckAddress,DataInputAddress")]
    [InlineData(typeof(SetDirectAddressPacket), "DataInputArea,DataInputAddress")]
    [InlineData(typeof(SetFunctionAddressPacket), "EventBitAddress,EventAckAddress,DataInputAddress,DataReturnAddress")]
    [InlineData(typeof(SetIndexAddressPacket), "EventIndexAddress,DataInputAddress")]
    public void OnlyDeviceAddressesAreEditable(Type packet, string editable)
    {
      // Only properties whose descriptors are not read-only are kept, by name.
      var names = TypeDescriptor.GetProperties(packet).Cast<PropertyDescriptor>()
        .Where(property => !property.IsReadOnly)
        .Select(property => property.Name);

      // Both lists are sorted before comparing, so order does not matter, but a property that is
      // added, dropped, or whose writability changes fails the case.
      Assert.Equal(editable.Split(',').OrderBy(name => name), names.OrderBy(name => name));
    }
  }
}
