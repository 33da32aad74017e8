/*
 * Formats a TimeSpan in the invariant constant format.
 */
using System;
using Moonlit.Formatting;

namespace Sysato.ValueFormatters
{
    public class TimeSpanValueFormatter : IValueFormatter
    {
        public static readonly IValueFormatter Instance = new TimeSpanValueFormatter();

        public string Format(FormattingContext context)
        {
            // Null and non-TimeSpan values render empty.
            var t = context.Value as TimeSpan?;
            if (t == null)
            {
                return string.Empty;
            }

            // Example: 1 day, 2 hours and 3 minutes give 1.02:03:00.
            return t.Value.ToString("c");
        }
    }
}
