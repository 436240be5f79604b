/*
 * Holds one device's connection settings (an integer Provider plus nullable APN, Token, ID, Topic
 * and Passwort strings), all filled by the constructor.
 */
using System.Runtime.Intrinsics.Arm;

public class TelemetryDevices
{
    public int Provider { get; set; }
    public string? APN { get; set; }
    public string? Token { get; set; }
    public string? ID { get; set; }
    public string? Topic { get; set; }
    public string? Passwort { get; set; }
    /// <summary>
    /// Copies each argument into its property unchanged, keeping nulls without any checks.
    /// </summary>
    public TelemetryDevices(int provider, string? apn, string? token, string? id, string? topic, string? passwort)
    {
        Provider = provider;
        APN = apn;
        Token = token;
        ID = id;
        Topic = topic;
        Passwort = passwort;
    }
}
