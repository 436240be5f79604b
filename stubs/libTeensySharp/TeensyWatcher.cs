// Stand-in for libTeensySharp's TeensyWatcher: it lists one board for each serial port this machine has.
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Threading;

namespace lunOptics.libTeensySharp;

public class TeensyWatcher
{
    /// <summary>
    /// The ports are read once, when the watcher is made.
    /// </summary>
    public TeensyWatcher(SynchronizationContext? context)
    {
        foreach (string port in SerialPort.GetPortNames())
            ConnectedTeensies.Add(new SerialPortTeensy(port));
    }

    public ObservableCollection<ITeensy> ConnectedTeensies { get; } = new();
}
