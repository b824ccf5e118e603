// Replacement for part of the maker's Garretor.Comms library (which cannot be had): the communicator
// contract, its results and the polling timer, with only the members that this project calls.
using System.Timers;

namespace Garretor.Comms.Communicators
{
  /// <summary>
  /// Outcome of a communicator call.
  /// </summary>
  public enum ExecuteCode
  {
    OK = 0,
    Failed = 1,
  }

  /// <summary>
  /// A communicator call's outcome and, when it is <see cref="ExecuteCode.OK"/>, its value.
  /// </summary>
  public class ExecuteResult<T>
  {
    public ExecuteCode Code { get; set; }
    public T Result { get; set; }
  }

  /// <summary>
  /// Reads a device over its network.
  /// </summary>
  public interface ICommunicator<TAddress>
  {
    /// <summary>
    /// Reads one bit.
    /// </summary>
    /// <param name="address"></param>
    /// <param name="refresh">True to read the device itself rather than a value kept from an earlier read.</param>
    ExecuteResult<bool> GetSignal(TAddress address, bool refresh);
  }

  /// <summary>
  /// A timer whose ticks never overlap.
  /// </summary>
  public interface ISingleExecutionTimer
  {
    event ElapsedEventHandler Elapsed;
    void Start();
    void Stop();
  }

  /// <summary>
  /// Raises <see cref="Elapsed"/> every interval; the next tick is armed only after the handler
  /// returns, and none is raised after <see cref="Stop"/>.
  /// </summary>
  public class SingleExecutionTimer : ISingleExecutionTimer
  {
    private readonly Timer _timer;
    private readonly object _sync = new object();
    private bool _running;

    public event ElapsedEventHandler Elapsed;

    /// <param name="interval">Milliseconds between ticks.</param>
    public SingleExecutionTimer(double interval)
    {
      this._timer = new Timer(interval) { AutoReset = false };
      this._timer.Elapsed += this.Timer_Elapsed;
    }

    public void Start()
    {
      lock (this._sync)
      {
        this._running = true;
        this._timer.Start();
      }
    }

    public void Stop()
    {
      lock (this._sync)
      {
        this._running = false;
        this._timer.Stop();
      }
    }

    private void Timer_Elapsed(object sender, ElapsedEventArgs e)
    {
      lock (this._sync)
      {
        if (!this._running)
        {
          return;
        }
        try
        {
          this.Elapsed?.Invoke(this, e);
        }
        finally
        {
          if (this._running)
          {
            this._timer.Start();
          }
        }
      }
    }
  }
}
