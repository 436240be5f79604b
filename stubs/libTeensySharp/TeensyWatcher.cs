// Stand-in for libTeensySharp's TeensyWatcher: the boards are a device, so this finds none.
using System.Collections.ObjectModel;
using System.Threading;

namespace lunOptics.libTeensySharp;

public class TeensyWatcher
{
    public TeensyWatcher(SynchronizationContext? context) { }

    public ObservableCollection<ITeensy> ConnectedTeensies { get; } = new();
}
