namespace AppLicensing
{
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AGInterfaces;
using AutoGRAPHService;

/// <summary>
/// Parses the JSON contract's URL arguments and converts values for logging and answers.
/// </summary>
public static class TextUtilities
{
    private static readonly string[] DateFormats = { "yyyyMMdd-HHmmss", "yyyyMMdd-HHmm", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" };

    /// <summary>
    /// A UTC time written as yyyyMMdd, yyyyMMdd-HHmm, yyyyMMdd-HHmmss or in ISO 8601.
    /// </summary>
    public static DateTime ToDateTime(string text)
    {
        return DateTime.ParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
    }

    public static string[] SplitList(string text, char separator)
    {
        return (text ?? "").Split(separator).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
    }

    public static Guid[] ParseGuids(string text)
    {
        return SplitList(text, ',').Select(Guid.Parse).ToArray();
    }

    public static string JoinGuids(Guid[] guids, string separator)
    {
        return string.Join(separator ?? ",", guids);
    }

    /// <summary>
    /// A report format by its name (PDF, Excel2007, ...) or its number; one that names no format
    /// is refused here, before a report job would fail on it.
    /// </summary>
    public static ReportFormat ToReportFormat(string text)
    {
        var format = (ReportFormat)Enum.Parse(typeof(ReportFormat), text);
        if (!Enum.IsDefined(typeof(ReportFormat), format)) throw new ArgumentException("Unknown report format: " + text);
        return format;
    }

    /// <summary>
    /// Points written "lat,lng;lat,lng...".
    /// </summary>
    public static RPoint[] ParsePoints(string text)
    {
        return SplitList(text, ';').Select(p => p.Split(',')).Select(p => new RPoint(
            double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture))).ToArray();
    }

    public static string JoinPoints(RPoint[] points)
    {
        return string.Join(";", points.Select(p => p.Lat.ToString(CultureInfo.InvariantCulture) + "," + p.Lng.ToString(CultureInfo.InvariantCulture)));
    }

    public static string ToStr<T>(this IEnumerable<T> items)
    {
        return items == null ? "" : string.Join(",", items);
    }

    public static void toLog(this Exception ex, object source)
    {
        AutoGRAPHShell.Classes.GlobalSettings.logger.Error("{0}\t{1}", source.GetType().Name, ex.Message);
    }

    /// <summary>
    /// The value of the parameter that get picks, or null when there is none or it fails.
    /// </summary>
    public static object SafeGet(this OnlinePrm[] prms, Func<OnlinePrm[], OnlinePrm> get)
    {
        try
        {
            var prm = get(prms);
            return prm == null ? null : Answer(prm.value);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The value as a T, or T's default when it can't be converted.
    /// </summary>
    public static T safeConvert<T>(this object value)
    {
        try { return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); } catch (Exception) { return default(T); }
    }

    public static object GetValue(this DevPrmInfo prm)
    {
        return prm.value;
    }

    /// <summary>
    /// A value as an answer carries it: a GUID set or switch by its first GUID or value, a NaN or
    /// infinite number as 0.
    /// </summary>
    private static object Answer(object value)
    {
        if (value is Quadro<Guid>) return ((Quadro<Guid>)value).q1;
        if (value is SwitchPrm) return Answer(((SwitchPrm)value).value);
        if (value is double && (double.IsNaN((double)value) || double.IsInfinity((double)value))) return 0.0;
        return value;
    }

    public static Dictionary<string, object> ToAnswers(this Dictionary<string, object> values)
    {
        return values.ToDictionary(v => v.Key, v => Answer(v.Value));
    }
}

/// <summary>
/// Issues the login tokens: the text encrypted with AES-192 under a key made at the start, so a
/// token holds until the service restarts.
/// </summary>
internal class TokenIssuer
{
    private static readonly byte[] Key = NewKey();

    private static byte[] NewKey()
    {
        var key = new byte[24];
        using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(key);
        return key;
    }

    public string Encrypt(string text)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = Key;
            aes.GenerateIV();
            var plain = Encoding.UTF8.GetBytes(text);
            using (var enc = aes.CreateEncryptor())
                return Convert.ToBase64String(aes.IV.Concat(enc.TransformFinalBlock(plain, 0, plain.Length)).ToArray());
        }
    }

    public string Issue(string text)
    {
        return Encrypt(text);
    }

    public string DecryptAES192(string token)
    {
        var data = Convert.FromBase64String(token);
        using (var aes = Aes.Create())
        {
            aes.Key = Key;
            aes.IV = data.Take(16).ToArray();
            using (var dec = aes.CreateDecryptor())
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 16, data.Length - 16));
        }
    }
}

/// <summary>
/// Stand-in for the decoder of the strings the product hides in its resources: it decodes
/// nothing and gives an empty string.
/// </summary>
internal static class ResourceData
{
    internal static string ej(int id) { return ""; }
}
}
