using Garretor.Comms.Accessors;
using System.ComponentModel;

namespace Garretor.CIM.Managers.Addresses
{
  /// <summary>
  /// 设置设备动作地址包。已知地址: 输入(B), 输出(B), 输入(W)。 
  /// </summary>
  public class SetActionAddressPacket
  {
    /// <summary>
    /// 事件数据区域。
    /// </summary>
    [Category("事件点位")]
    [DisplayName("Area")]
    [ReadOnly(true)]
    [Description("表示事件数据写入(B)区域。")]
    public AreaType EventBitArea { get; set; } = AreaType.B;

    /// <summary>
    /// 事件数据地址。
    /// </summary>
    [Category("事件点位")]
    [DisplayName("EventBit")]
    [Description("表示触发事件的点位(B)区域地址。")]
    public string EventBitAddress { get; set; } = string.Empty;

    /// <summary>
    /// 本地事件数据地址。
    /// </summary>
    [Category("事件点位")]
    [DisplayName("LocalBit")]
    [ReadOnly(true)]
    [Description("表示触发事件的本地PLC点位(W)区域地址。")]
    public string LocalBitAddress { get; set; } = string.Empty;

    /// <summary>
    /// 事件数据地址偏差。
    /// </summary>
    [Category("事件点位")]
    [DisplayName("BitLocation")]
    [ReadOnly(true)]
    [Description("表示地址偏移。")]
    public string EventBitBitLocation { get; set; } = "0";

    /// <summary>
    /// 响应数据地址。
    /// </summary>
    [Category("响应点位")]
    [DisplayName("Area")]
    [ReadOnly(true)]
    [Description("表示事件数据写入(B)区域。")]
    public AreaType EventAckArea { get; set; } = AreaType.B;

    /// <summary>
    /// 响应地址。
    /// </summary>
    [Category("响应点位")]
    [DisplayName("EventAck")]
    [Description("表示响应事件的点位(B)区域地址。")]
    public string EventAckAddress { get; set; } = string.Empty;

    /// <summary>
    /// 本地响应数据地址。
    /// </summary>
    [Category("响应点位")]
    [DisplayName("LocalAck")]
    [ReadOnly(true)]
    [Description("表示响应事件的本地PLC点位(B)区域地址。")]
    public string LocalAckAddress { get; set; } = string.Empty;

    /// <summary>
    /// 事件数据地址偏差。
    /// </summary>
    [Category("响应点位")]
    [DisplayName("BitLocation")]
    [ReadOnly(true)]
    [Description("表示地址偏移。")]
    public string EventAckBitLocation { get; set; } = "0";

    /// <summary>
    /// 输入数据区域。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("Area")]
    [ReadOnly(true)]
    [Description("表示事件数据写入(W)区域。")]
    public AreaType DataInputArea { get; set; } = AreaType.W;

    /// <summary>
    /// 输入数据地址。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("DataInput")]
    [Description("表示触发事件的数据(W)区域地址。")]
    public string DataInputAddress { get; set; } = string.Empty;

    /// <summary>
    /// 本地输入数据地址。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("LocalInput")]
    [ReadOnly(true)]
    [Description("表示触发事件的本地PLC数据(W)区域地址。")]
    public string LocalInputAddress { get; set; } = string.Empty;

    /// <summary>
    /// 输入数据地址偏差。
    /// </summary>
    [Category("事件数据")]
    [DisplayName("BitLocation")]
    [ReadOnly(true)]
    [Description("表示地址偏移。")]
    public string DataInputBitLocation { get; set; } = "0";
  }
}
