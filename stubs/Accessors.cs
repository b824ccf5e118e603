// Replacement for part of the maker's Garretor.Comms library (which cannot be had): the CC-Link
// address types, with only the members that this project calls.
namespace Garretor.Comms.Accessors
{
  /// <summary>
  /// CC-Link device area.
  /// </summary>
  public enum AreaType
  {
    /// <summary>
    /// Link relay (bits).
    /// </summary>
    B = 1,
    /// <summary>
    /// Link register (words).
    /// </summary>
    W = 2,
    /// <summary>
    /// Link special relay (status bits).
    /// </summary>
    SB = 3,
  }

  /// <summary>
  /// An address in one area of a CC-Link device.
  /// </summary>
  public class CCLinkAddress
  {
    /// <summary>
    /// The area.
    /// </summary>
    public AreaType Area { get; }

    /// <summary>
    /// The address within the area.
    /// </summary>
    public int Address { get; }

    /// <summary>
    /// Makes an address in the given area.
    /// </summary>
    /// <param name="area"></param>
    /// <param name="address"></param>
    public CCLinkAddress(AreaType area, int address)
    {
      this.Area = area;
      this.Address = address;
    }
  }
}
