// Stand-in for the AppMetrica Unity plug-in (AppMetrica.Instance, YandexAppMetricaConfig):
// reported events are printed.
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The analytics service.
/// </summary>
public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();

    public void ReportEvent(string message)
    {
        Console.WriteLine("[AppMetrica] " + message);
    }

    public void ReportEvent(string message, Dictionary<string, object> parameters)
    {
        Console.WriteLine("[AppMetrica] " + message + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
    }
}

/// <summary>
/// The plug-in's settings object.
/// </summary>
public class YandexAppMetricaConfig
{
}
