using System;

namespace Garretor.CIM.Managers.FiberSignals
{
  /// <summary>
  /// 通讯线路通讯状态。
  /// </summary>
  public enum FiberStatusType : ushort
  {
    /// <summary>
    /// None is never raised by the manager; only Connected and Disconnected are sent to
    /// subscribers.
    /// </summary>
    None = 0x00,
    Connected = 0x01,
    Disconnected = 0x02,
  }

  /// <summary>
  /// 光纤信号管理接口。
  /// </summary>
  public interface IFiberSignalManager
  {
    /// <summary>
    /// 可见性。
    /// </summary>
    bool IsVisible { get; set; }

    /// <summary>
    /// 入口通讯线路光纤信号变化通知。
    /// </summary>
    event EventHandler<FiberStatusType> InFiberSignalChanged;

    /// <summary>
    /// 出口通讯线路光纤信号变化通知。
    /// </summary>
    event EventHandler<FiberStatusType> OutFiberSignalChanged;
  }

  
}
