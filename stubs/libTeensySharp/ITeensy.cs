// Stand-in for libTeensySharp's ITeensy, a board that TeensyWatcher finds; this stand-in finds none.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace lunOptics.libTeensySharp;

public enum PJRC_Board
{
    unknown,
    PJRC_Teensy_4_1,
}

public interface ITeensy
{
    uint Serialnumber { get; }
    List<string> Ports { get; }
    PJRC_Board BoardType { get; }

    Task RebootAsync();
    Task ResetAsync();
    Task UploadAsync(string hexFile, IProgress<int> progress, bool reboot);
}

/// <summary>
/// A firmware file for a board. The stand-in reads no board type out of it.
/// </summary>
public class TeensyFirmware
{
    public TeensyFirmware(string fileName)
    {
        FileName = fileName;
    }

    public string FileName { get; }
    public PJRC_Board boardType { get; } = PJRC_Board.unknown;
}
