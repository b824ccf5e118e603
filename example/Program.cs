/*
 * Prints the properties of each address packet type as a property editor sees them, then runs
 * FiberSignalManager in the Generic Host over a CCLinkPlcStandIn whose SB bits are set from
 * standard input, printing the manager's line events. One FiberSignalManager singleton serves both
 * IFiberSignalManager and the hosted service, so the handlers attached through the interface
 * belong to the instance the host starts. The handlers and IsVisible are set before the host
 * starts. When standard input ends, the reader stops the application, which ends the wait for
 * shutdown.
 */
using Garretor.CIM.Managers.Addresses;
using Garretor.CIM.Managers.FiberSignals;
using Garretor.Comms.Accessors;
using Garretor.Comms.Communicators;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;

namespace Garretor.CIM.Managers.Example
{
  /// <summary>
  /// Runs the fiber signal manager in the Generic Host against the stand-in CC-Link PLC. Each line
  /// of standard input, "&lt;hex address&gt; &lt;0|1&gt;", sets an SB bit of the stand-in.
  /// </summary>
  public static class Program
  {
    public static async Task Main(string[] args)
    {
      foreach (object packet in new object[] { new SetActionAddressPacket(), new SetDirectAddressPacket(), new SetFunctionAddressPacket(), new SetIndexAddressPacket() })
      {
        Console.WriteLine(packet.GetType().Name);
        foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(packet))
        {
          // Prints lines such as "  [Category] Name = 'value' (read-only)", using the category,
          // display name and read-only flag that TypeDescriptor reports for each property.
          Console.WriteLine($"  [{property.Category}] {property.DisplayName} = '{property.GetValue(packet)}'{(property.IsReadOnly ? " (read-only)" : string.Empty)}");
        }
      }

      var plc = new CCLinkPlcStandIn();
      HostApplicationBuilder builder = Host.CreateApplicationBuilder(args);
      // The same plc object is both the manager's communicator and the target of the typed lines,
      // so each line changes the bits the manager reads.
      builder.Services.AddSingleton<ICommunicator<CCLinkAddress>>(plc);
      builder.Services.AddSingleton<FiberSignalManager>();
      // These factories resolve the one FiberSignalManager registration rather than building
      // second instances.
      builder.Services.AddSingleton<IFiberSignalManager>(services => services.GetRequiredService<FiberSignalManager>());
      builder.Services.AddHostedService(services => services.GetRequiredService<FiberSignalManager>());
      using IHost host = builder.Build();

      IFiberSignalManager manager = host.Services.GetRequiredService<IFiberSignalManager>();
      manager.InFiberSignalChanged += (sender, status) => Console.WriteLine($"IN fiber: {status}");
      manager.OutFiberSignalChanged += (sender, status) => Console.WriteLine($"OUT fiber: {status}");
      manager.IsVisible = true;

      await host.StartAsync();
      IHostApplicationLifetime lifetime = host.Services.GetRequiredService<IHostApplicationLifetime>();
      // Console.ReadLine blocks, so input is read on a pool thread while the main thread waits for
      // shutdown.
      _ = Task.Run(() =>
      {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
          string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
          // For "1FF 1", address is 0x1FF and the bit is set. For "200 1", address 0x200 is past
          // the 0x200 bits of each area, so SetSignal returns Failed and the refusal is printed.
          // Malformed lines are skipped without a message, and SetSignal is reached only after
          // both parts parse.
          if (parts.Length == 2 && int.TryParse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int address) && (parts[1] == "0" || parts[1] == "1")
            && plc.SetSignal(new CCLinkAddress(AreaType.SB, address), parts[1] == "1") != ExecuteCode.OK)
          {
            Console.WriteLine($"The PLC refused SB 0x{address:X}.");
          }
        }
        lifetime.StopApplication();
      });
      await host.WaitForShutdownAsync();
    }
  }
}
