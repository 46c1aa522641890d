// Stand-in for the FastReport report renderer. A template is a plain text file: "[Name]" takes
// a parameter's value or a registered function's (with arguments: "[Name(arg, ...)]"), a line
// holding "[Source.Column]" is repeated for each row of the registered data source, and a line
// "#dialog" makes a report that asks the user (a DialogPage). Export writes the filled text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace FastReport
{
    public class Base { }

    public class ObjectCollection : List<Base> { }

    public class Report : IDisposable
    {
        private static readonly Regex Token = new Regex(@"\[([A-Za-z_][\w.]*)(?:\(([^\]\)]*)\))?\]");
        private readonly string[] lines;
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly Dictionary<string, IEnumerable<IDictionary<string, object>>> data = new Dictionary<string, IEnumerable<IDictionary<string, object>>>();
        private string prepared;

        public ObjectCollection AllObjects { get; private set; }

        private Report(string[] lines)
        {
            this.lines = lines;
            AllObjects = new ObjectCollection();
            if (lines.Any(l => l.Trim() == "#dialog")) AllObjects.Add(new Dialog.DialogPage());
        }

        public static Report FromFile(string fileName)
        {
            return new Report(File.ReadAllLines(fileName));
        }

        public void SetParameterValue(string name, object value) { parameters[name] = value; }

        public void RegisterData(IEnumerable<IDictionary<string, object>> rows, string name) { data[name] = rows; }

        public void Prepare()
        {
            var result = new StringBuilder();
            foreach (var line in lines.Where(l => l.Trim() != "#dialog"))
            {
                var source = Token.Matches(line).Cast<Match>().Select(m => m.Groups[1].Value.Split('.'))
                    .Where(p => p.Length == 2 && data.ContainsKey(p[0])).Select(p => p[0]).FirstOrDefault();
                if (source == null) result.AppendLine(Fill(line, null, null));
                else foreach (var row in data[source]) result.AppendLine(Fill(line, source, row));
            }
            prepared = result.ToString();
        }

        private string Fill(string line, string source, IDictionary<string, object> row)
        {
            return Token.Replace(line, m =>
            {
                var name = m.Groups[1].Value;
                object value;
                if (m.Groups[2].Success)
                {
                    var args = m.Groups[2].Value.Split(',').Select(a => a.Trim()).Where(a => a.Length > 0)
                        .Select(a => Value(a, source, row)).ToArray();
                    return Convert.ToString(Utils.RegisteredObjects.Invoke(name, args));
                }
                value = Value(name, source, row);
                return Convert.ToString(value);
            });
        }

        private object Value(string name, string source, IDictionary<string, object> row)
        {
            object value;
            if (row != null && name.StartsWith(source + ".") && row.TryGetValue(name.Substring(source.Length + 1), out value)) return value;
            if (parameters.TryGetValue(name, out value)) return value;
            return name;
        }

        /// <summary>
        /// Writes the prepared report; the format decides only the file's extension.
        /// </summary>
        public void Export(Stream stream)
        {
            var bytes = Encoding.UTF8.GetBytes(prepared ?? "");
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Disposing does nothing in this stub, unlike FastReport, where Report is a component
        /// whose disposal releases its objects.
        /// </summary>
        public void Dispose() { }
    }
}

namespace FastReport.Dialog
{
    public class DialogPage : Base { }
}

namespace FastReport.Utils
{
    public class ReportSettings
    {
        public bool ShowProgress { get; set; }
        public bool ShowPerformance { get; set; }
    }

    public static class Config
    {
        public static string TempFolder { get; set; }
        public static bool WebMode { get; set; }
        public static readonly ReportSettings ReportSettings = new ReportSettings();
    }

    /// <summary>
    /// The functions that templates may call, by method name.
    /// </summary>
    public static class RegisteredObjects
    {
        private static readonly Dictionary<string, MethodInfo> functions = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// The category is ignored in this stub, unlike FastReport, which files the registered
        /// function under that category.
        /// </summary>
        public static void AddFunction(MethodInfo method, string category)
        {
            lock (functions) functions[method.Name] = method;
        }

        internal static object Invoke(string name, object[] args)
        {
            MethodInfo method;
            lock (functions) if (!functions.TryGetValue(name, out method)) return name;
            var ps = method.GetParameters();
            return method.Invoke(null, ps.Select((p, i) => i < args.Length ? ChangeType(args[i], p.ParameterType) : p.DefaultValue).ToArray());
        }

        private static object ChangeType(object value, Type type)
        {
            if (type == typeof(Guid)) return value is Guid ? value : Guid.Parse(Convert.ToString(value));
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
