using SmartConfig_WPF;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartConfig.Tests;

/// <summary>
/// The tokens file that RequestToken and AddToken read, in a per-user folder pointed at a
/// temporary directory.
/// </summary>
public class ProgramTests : IDisposable
{
    private readonly string home = Directory.CreateTempSubdirectory("smartconfig").FullName;
    private readonly string? savedConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

    public ProgramTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        foreach (var list in new[] { Program.Alias, Program.Token, Program.MqttUserName, Program.MqttPassword, Program.MqttServer })
            list.Clear();
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", savedConfig);
        Directory.Delete(home, true);
    }

    [Fact]
    public void RequestToken_creates_a_missing_file_empty()
    {
        Program.RequestToken();

        Assert.StartsWith(home, Program.filePath);
        Assert.Equal("", File.ReadAllText(Program.filePath));
        Assert.Empty(Program.Alias);
        Assert.Empty(Program.MqttServer);
    }

    [Fact]
    public void RequestToken_reads_two_and_five_field_lines_into_one_device_each_in_order()
    {
        Program.RequestToken();
        File.WriteAllLines(Program.filePath, new[] { "lab,abc123", "field,dev42,user,secret,broker.local" });
        Program.Alias.Clear();

        Program.RequestToken();

        Assert.Equal(new[] { "lab", "field" }, Program.MqttAlias);
        Assert.Equal(new[] { "abc123", "dev42" }, Program.MqttToken);
        Assert.Equal(new[] { "", "user" }, Program.MqttUserName);
        Assert.Equal(new[] { "", "secret" }, Program.MqttPassword);
        Assert.Equal(new[] { "", "broker.local" }, Program.MqttServer);
    }

    [Fact]
    public void RequestToken_and_AddToken_skip_empty_lines_and_lines_without_a_comma()
    {
        Program.RequestToken();
        File.WriteAllLines(Program.filePath, new[] { "", "lab,abc123", "loose" });
        Program.Alias.Clear();

        Program.RequestToken();
        Program.AddToken();

        Assert.Equal(new[] { "lab", "lab" }, Program.Alias);
        Assert.Equal(new[] { "abc123", "abc123" }, Program.Token);
    }

    [Fact]
    public void AddToken_appends_the_file_of_the_last_RequestToken_to_the_lists()
    {
        Program.RequestToken();
        File.WriteAllText(Program.filePath, "a,1,u,p,s\n");

        Program.AddToken();
        Program.AddToken();

        Assert.Equal(new[] { "a", "a" }, Program.Alias);
        Assert.Equal(new[] { "s", "s" }, Program.MqttServer);
    }
}
