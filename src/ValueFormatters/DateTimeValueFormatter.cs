/*
 * Formats a DateTime as a 24-hour date and time, yyyy-MM-dd HH:mm:ss.
 */
using Moonlit.Formatting;
using System;

namespace Sysato.ValueFormatters
{
    public class DateTimeValueFormatter : IValueFormatter
    {
        public static readonly IValueFormatter Instance = new DateTimeValueFormatter();
        public string Format(FormattingContext context)
        {
            // Null and other types, including DateTimeOffset, fail the cast and render empty.
            var t = context.Value as DateTime?;
            if (t is null)
            {
                return string.Empty;
            }

            // MinValue, which is default(DateTime), counts as unset.
            if (t == DateTime.MinValue)
            {
                return string.Empty;
            }

            return t?.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
