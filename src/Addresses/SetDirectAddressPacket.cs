using Garretor.Comms.Accessors;
using System.ComponentModel;

namespace Garretor.CIM.Managers.Addresses
{
  /// <summary>
  /// 设置设备直接地址包。已知地址: 输入(B), 输入(W)。 
  /// </summary>
  public class SetDirectAddressPacket
  {
    /// <summary>
    /// 事件数据区域。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("Area")]
    [Description("表示事件数据写入区域。")]
    public AreaType DataInputArea { get; set; } = AreaType.B;
    /// <summary>
    /// 事件数据地址。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("DataInput")]
    [Description("表示触发事件的地址。")]
    public string DataInputAddress { get; set; } = string.Empty;
    /// <summary>
    /// 本地事件数据地址。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("LocalInput")]
    [ReadOnly(true)]
    [Description("表示触发事件的本地PLC数据(W)区域地址。")]
    public string LocalInputAddress { get; set; } = string.Empty;
    /// <summary>
    /// 事件数据地址偏差。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("BitLocation")]
    [ReadOnly(true)]
    [Description("表示地址偏移。")]
    public string DataInputBitLocation { get; set; } = "0";
  }
}
