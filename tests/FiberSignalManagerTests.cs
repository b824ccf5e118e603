/*
 * Drives a FiberSignalManager over CCLinkPlcStandIn bits, with the test class itself as the
 * manager's communicator so that every read is counted. xUnit builds a new instance per test, and
 * IAsyncLifetime starts the manager before each test and stops it afterwards. Events are queued as
 * "In …" or "Out …" strings and taken with timeouts. A null from Next means no event arrived in
 * time. Each test first expects one Connected report per line and then checks which bit changes
 * produce further reports.
 */
using Garretor.CIM.Managers.FiberSignals;
using Garretor.Comms.Accessors;
using Garretor.Comms.Communicators;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Garretor.CIM.Managers.Tests
{
  public class FiberSignalManagerTests : ICommunicator<CCLinkAddress>, IAsyncLifetime
  {
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(3);
    private readonly CCLinkPlcStandIn _plc = new CCLinkPlcStandIn();
    private readonly BlockingCollection<string> _events = new BlockingCollection<string>();
    private readonly FiberSignalManager _manager;
    /// <summary>
    /// Incremented with Interlocked because the manager's reads may run on a thread other than the
    /// test's.
    /// </summary>
    private int _reads;

    public FiberSignalManagerTests()
    {
      // IsVisible and the handlers are set in the constructor, before InitializeAsync starts the
      // manager, so the first reports are queued.
      this._manager = new FiberSignalManager(this) { IsVisible = true };
      this._manager.InFiberSignalChanged += (sender, status) => this._events.Add("In " + status);
      this._manager.OutFiberSignalChanged += (sender, status) => this._events.Add("Out " + status);
    }

    /// <summary>
    /// The stand-in PLC, counting reads.
    /// </summary>
    public ExecuteResult<bool> GetSignal(CCLinkAddress address, bool refresh)
    {
      Interlocked.Increment(ref this._reads);
      return this._plc.GetSignal(address, refresh);
    }

    public Task InitializeAsync() => ((IHostedService)this._manager).StartAsync(CancellationToken.None);

    public Task DisposeAsync() => ((IHostedService)this._manager).StopAsync(CancellationToken.None);

    /// <summary>
    /// Returns null when nothing arrives within the timeout.
    /// </summary>
    private string Next(TimeSpan timeout) => this._events.TryTake(out string e, timeout) ? e : null;

    private void SetBit(int address, bool value) => this._plc.SetSignal(new CCLinkAddress(AreaType.SB, address), value);

    [Fact]
    public async Task ReportsEachLineOnChangeUntilStopped()
    {
      Assert.Equal("In Connected", this.Next(Wait));
      Assert.Equal("Out Connected", this.Next(Wait));

      this.SetBit(0x66, true);
      Assert.Equal("In Disconnected", this.Next(Wait));
      // The bit stays set, so a second In report within 1.5 s would mean a repeat report without a
      // change.
      Assert.Null(this.Next(TimeSpan.FromSeconds(1.5)));

      await ((IHostedService)this._manager).StopAsync(CancellationToken.None);
      int reads = this._reads;
      await Task.Delay(2500);
      // The count taken right after stopping must be unchanged 2.5 s later, meaning no reads
      // happen after StopAsync.
      Assert.Equal(reads, this._reads);
    }

    [Fact]
    public async Task HiddenReadsNothingAndReportsTheChangeOnceVisible()
    {
      Assert.Equal("In Connected", this.Next(Wait));
      Assert.Equal("Out Connected", this.Next(Wait));

      this._manager.IsVisible = false;
      // The count is taken only after this pause, so a read begun before hiding is not counted
      // against the hidden period.
      await Task.Delay(1200);
      int reads = this._reads;
      this.SetBit(0x66, true);
      Assert.Null(this.Next(TimeSpan.FromSeconds(2.5)));
      Assert.Equal(reads, this._reads);

      this._manager.IsVisible = true;
      Assert.Equal("In Disconnected", this.Next(Wait));
    }

    [Fact]
    public void FailedReadRaisesNothingAndKeepsTheStoredState()
    {
      Assert.Equal("In Connected", this.Next(Wait));
      Assert.Equal("Out Connected", this.Next(Wait));

      // 0x200 is one past the last of the 0x200 SB bits (0x000 to 0x1FF), so each read of the in
      // line now returns Failed.
      this._manager.InFiberSignalAddress = new CCLinkAddress(AreaType.SB, 0x200);
      this.SetBit(0x67, true);
      // The out line, at 0x67, is still read and reported while the in line fails.
      Assert.Equal("Out Disconnected", this.Next(Wait));
      Assert.Null(this.Next(TimeSpan.FromSeconds(1.5)));

      // The line is still clear: with the stored state kept, reading it again raises nothing.
      this._manager.InFiberSignalAddress = new CCLinkAddress(AreaType.SB, 0x66);
      // Bit 0x66 was never set, so it still matches the Connected state kept through the failed
      // reads.
      Assert.Null(this.Next(TimeSpan.FromSeconds(2.5)));
    }
  }
}
