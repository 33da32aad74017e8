/*
 * Formats a DateTimeOffset as a date only, yyyy-MM-dd.
 */
using System;
using Moonlit.Formatting;

namespace Sysato.ValueFormatters
{
    public class DateOffsetValueFormatter : IValueFormatter
    {
        public static readonly IValueFormatter Instance = new DateOffsetValueFormatter();

        public string Format(FormattingContext context)
        {
            // Null and other types, including DateTime, fail the cast and render empty.
            var t = context.Value as DateTimeOffset?;
            if (t == null)
            {
                return string.Empty;
            }
            // MinValue, the default of the type, counts as unset.
            if (t.Value == DateTimeOffset.MinValue)
            {
                return string.Empty;
            }

            // Uses the offset's own date, not UTC, so the offset itself is dropped.
            return t?.ToString("yyyy-MM-dd");
        }
    }
}
