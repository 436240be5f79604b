// Stand-in for libTeensySharp's ITeensy, a board that TeensyWatcher finds.
namespace lunOptics.libTeensySharp;

public interface ITeensy
{
}
