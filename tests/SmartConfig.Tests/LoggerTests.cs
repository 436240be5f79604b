using SmartConfig_WPF;
using Xunit;

namespace SmartConfig.Tests;

/// <summary>
/// The debug log, with the per-user data folder pointed at a temporary directory before Logger
/// first reads it.
/// </summary>
public class LoggerTests
{
    private static readonly string dataHome = Directory.CreateTempSubdirectory("smartconfig-log").FullName;
    private static readonly string logFile;

    static LoggerTests()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        logFile = Path.Combine(dataHome, "PelvoFen/SmartConfig2_1", "Debug.log");
    }

    [Fact]
    public void Log_appends_stamped_lines_and_exceptions()
    {
        File.Delete(logFile);

        Logger.Log("first");
        Logger.Log(new InvalidOperationException("boom"));

        string[] lines = File.ReadAllText(logFile).Split('\n');
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d \| first$", lines[0]);
        Assert.Contains("| EXCEPTION: System.InvalidOperationException: boom", lines[1]);
    }

    [Fact]
    public void Log_drops_the_message_when_the_folder_cannot_be_made()
    {
        string parent = Path.Combine(dataHome, "PelvoFen");
        Directory.CreateDirectory(dataHome);
        if (Directory.Exists(parent)) Directory.Delete(parent, true);
        File.WriteAllText(parent, "not a folder");
        try
        {
            Logger.Log("lost");
            Assert.False(File.Exists(logFile));
        }
        finally
        {
            File.Delete(parent);
        }

        Logger.Log("kept");
        Assert.EndsWith("| kept\n", File.ReadAllText(logFile));
    }
}
