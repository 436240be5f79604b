// Stand-in for libTeensySharp's ITeensy, a board that TeensyWatcher finds; the boards it finds are serial ports.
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

/// <summary>
/// A board found as a serial port. Its serial number and board type are unknown, and it has no
/// bootloader that the stand-in can reach: reboot and reset do nothing, and an upload reports no
/// progress, so the uploader shows its failure message.
/// </summary>
public class SerialPortTeensy : ITeensy
{
    public SerialPortTeensy(string port)
    {
        Ports = new List<string> { port };
    }

    public uint Serialnumber => 0;
    public List<string> Ports { get; }
    public PJRC_Board BoardType => PJRC_Board.unknown;

    public Task RebootAsync() => Task.CompletedTask;
    public Task ResetAsync() => Task.CompletedTask;
    public Task UploadAsync(string hexFile, IProgress<int> progress, bool reboot) => Task.CompletedTask;
}
