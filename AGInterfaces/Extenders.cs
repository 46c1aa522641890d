using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AGInterfaces
{
    public static class DataViewerFormatters
    {
        /// <summary>
        /// The value in the given format where it takes one, else its plain text; null gives "".
        /// </summary>
        public static string ToCustomString(object value, string format)
        {
            var formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(format)) return formattable.ToString(format, null);
            return value == null ? "" : value.ToString();
        }

        public static string ToCustomString(LocationAddr address)
        {
            return address == null ? "" : address.Address ?? "";
        }
    }
}

namespace AGInterfaces.Extenders
{
    public static class Extenders
    {
        private static readonly Regex Email = new Regex(@"^[^@\s,;]+@[^@\s,;]+\.[^@\s,;.]+$");
        private static readonly Regex ICQ = new Regex(@"^\d{5,9}$");
        private static readonly Regex Phone = new Regex(@"^\+?\d{7,15}$");
        private static readonly Regex Jabber = new Regex(@"^[^@\s/]+@[^@\s/]+(/\S+)?$");

        public static bool IsValidEmail(this string s) { return Email.IsMatch(s); }
        /// <summary>
        /// An ICQ number: 5 to 9 digits, dashes allowed between them.
        /// </summary>
        public static bool IsValidICQ(this string s) { return ICQ.IsMatch(s.Replace("-", "")); }
        /// <summary>
        /// A phone number: 7 to 15 digits after an optional '+'; spaces, dashes and brackets allowed.
        /// </summary>
        public static bool IsValidPhone(this string s) { return Phone.IsMatch(Regex.Replace(s, @"[\s\-()]", "")); }
        public static bool IsValidJabber(this string s) { return Jabber.IsMatch(s); }

        /// <summary>
        /// The parameters of all the groups.
        /// </summary>
        public static IEnumerable<DevPrmInfo> Flatten(this DevPrmsGroupInfo[] groups)
        {
            return (groups ?? new DevPrmsGroupInfo[0]).SelectMany(g => g.devPrmInfoArray ?? new DevPrmInfo[0]);
        }

        /// <summary>
        /// The item and all below it, depth first, that pass the filter (all when it is null).
        /// </summary>
        public static IEnumerable<GroupOrElementInfo> Flatten(this GroupOrElementInfo item, Func<GroupOrElementInfo, bool> filter)
        {
            var all = new[] { item }.Concat((item.Children ?? new GroupOrElementInfo[0]).SelectMany(c => c.Flatten(filter)));
            return filter == null ? all : all.Where(filter);
        }
    }
}
