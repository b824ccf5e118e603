/*
 * Polls two CC-Link signal bits on a timer and raises an event when either one changes. Each tick
 * runs only while IsVisible is true, reads the in and out addresses through the communicator, and
 * compares each result with the last value it stored. The hosted-service start and stop calls turn
 * the timer on and off, so nothing is polled outside that window.
 */
using Garretor.Comms.Accessors;
using Garretor.Comms.Communicators;
using Microsoft.Extensions.Hosting;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace Garretor.CIM.Managers.FiberSignals
{
  /// <summary>
  /// 光纤信号管理类。
  /// </summary>
  public class FiberSignalManager : IFiberSignalManager, IHostedService
  {
    private readonly ICommunicator<CCLinkAddress> _communicator;
    private readonly ISingleExecutionTimer _getTimer;
    /// <summary>
    /// Null until the first successful read, so the first OK read always differs and raises an
    /// event.
    /// </summary>
    private bool? _inFiberSignal;
    private bool? _outFiberSignal;

    /// <summary>
    /// 是否可见。
    /// </summary>
    public bool IsVisible { get; set; } = false;

    #region I/O

    /// <summary>
    /// Settable, and read again on every tick, so changing it takes effect on the next poll.
    /// </summary>
    public CCLinkAddress InFiberSignalAddress { get; set; } = new CCLinkAddress(AreaType.SB, 0x66);
    public CCLinkAddress OutFiberSignalAddress { get; set; } = new CCLinkAddress(AreaType.SB, 0x67);

    #endregion

    /// <summary>
    /// 入口通讯线路光纤信号变化通知。
    /// </summary>
    public event EventHandler<FiberStatusType> InFiberSignalChanged;
    /// <summary>
    /// 出口通讯线路光纤信号变化通知。
    /// </summary>
    public event EventHandler<FiberStatusType> OutFiberSignalChanged;

    /// <summary>
    /// 光纤信号管理类构造函数。
    /// </summary>
    /// <param name="communicator"></param>
    public FiberSignalManager(ICommunicator<CCLinkAddress> communicator)
    {
      this._communicator = communicator;
      this._getTimer = new SingleExecutionTimer(1000);
      this._getTimer.Elapsed += GetTimer_Elapsed;
    }

    /// <summary>
    /// 获取光纤信号定时器事件。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GetTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      // While false, no reads happen and the stored values stay put; after it turns true again, an
      // event fires only if a signal differs from its stored value.
      if (IsVisible)
      {
        ExecuteResult<bool> result_InFiber = this._communicator.GetSignal(this.InFiberSignalAddress, true);

        // A non-OK result skips both the event and the update, so a failed read never resets the
        // stored state.
        if (result_InFiber.Code == ExecuteCode.OK)
        {
          if (this._inFiberSignal != result_InFiber.Result)
          {
            // A true bit maps to Disconnected and false to Connected; the event fires before the
            // new value is stored.
            this.InFiberSignalChanged?.Invoke(this, result_InFiber.Result ? FiberStatusType.Disconnected : FiberStatusType.Connected);

            this._inFiberSignal = result_InFiber.Result;
          }
        }

        // Read even when the in-signal read failed, since the two checks are independent.
        ExecuteResult<bool> result_OutFiber = this._communicator.GetSignal(this.OutFiberSignalAddress, true);
        if (result_OutFiber.Code == ExecuteCode.OK)
        {
          if (this._outFiberSignal != result_OutFiber.Result)
          {
            this.OutFiberSignalChanged?.Invoke(this, result_OutFiber.Result ? FiberStatusType.Disconnected : FiberStatusType.Connected);

            this._outFiberSignal = result_OutFiber.Result;
          }
        }
      }
    }

    async Task IHostedService.StartAsync(CancellationToken cancellationToken)
    {
      this._getTimer.Start();
      await Task.CompletedTask;
    }

    async Task IHostedService.StopAsync(CancellationToken cancellationToken)
    {
      this._getTimer.Stop();
      await Task.CompletedTask;
    }
  }
}
