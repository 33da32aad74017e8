/*
 * Formats a DateTimeOffset as a 24-hour date and time, yyyy-MM-dd HH:mm:ss.
 */
using System;
using Moonlit.Formatting;

namespace Sysato.ValueFormatters
{
    public class DateTimeOffsetValueFormatter : IValueFormatter
    {
        public static readonly IValueFormatter Instance = new DateTimeOffsetValueFormatter();

        public string Format(FormattingContext context)
        {
            // Null and other types, including DateTime, fail the cast and render empty.
            var t = context.Value as DateTimeOffset?;
            if (t == null)
            {
                return string.Empty;
            }
            // MinValue counts as unset.
            if (t.Value == DateTimeOffset.MinValue)
            {
                return string.Empty;
            }

            // The date and time are shown as stored, with the offset omitted.
            return t?.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
