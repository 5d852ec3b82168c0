/*
 * Small helpers for formatting strings, reading optional XML values, appending escaped query
 * parameters and moving an element tree into a namespace.
 */
namespace Solverel {
    using System;
    using System.Xml.Linq;

    public static class Extensions {
        public static string With(this string format, params object[] args)
        {
            return String.Format(format, args);
        }

        public static string ValueOrDefault(this XElement element)
        {
            return element == null ? null : element.Value;
        }

        public static UriBuilder WithQueryParam(this UriBuilder builder, string name, string value)
        {
            string pair = Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(value);
            // Query reads back with a leading '?', so a length above one means pairs already
            // exist: "?a=1" plus b=2 becomes "a=1&b=2".
            builder.Query = builder.Query.Length > 1 ? builder.Query.Substring(1) + "&" + pair : pair;
            return builder;
        }

        public static XElement WithNamespace(this XElement element, XNamespace ns)
        {
            // Renames the element and every descendant to its local name in ns; attributes keep
            // their names.
            foreach (var e in element.DescendantsAndSelf()) e.Name = ns + e.Name.LocalName;
            return element;
        }
    }
}
