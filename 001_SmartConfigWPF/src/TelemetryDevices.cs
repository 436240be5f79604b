/// <summary>
/// All properties stay settable after construction.
/// </summary>
public class TelemetryDevices
{
    public int Provider { get; set; }
    public string APN { get; set; }
    public string Token { get; set; }
    public string ID { get; set; }
    public string Topic { get; set; }
    public string Passwort { get; set; }
    /// <summary>
    /// Arguments are stored unchanged; null or empty strings are accepted.
    /// </summary>
    public TelemetryDevices(int provider, string apn, string token, string id, string topic, string passwort)
    {
        Provider = provider;
        APN = apn;
        Token = token;
        ID = id;
        Topic = topic;
        Passwort = passwort;
    }
}
