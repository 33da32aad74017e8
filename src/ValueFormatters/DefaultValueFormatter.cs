/*
 * Falls back to the value's own ToString.
 */
using Moonlit.Formatting;

namespace Sysato.ValueFormatters
{
    public class DefaultValueFormatter : IValueFormatter
    {
        public static DefaultValueFormatter Instance = new DefaultValueFormatter();
        public string Format(FormattingContext context)
        {
            var raw = context.Value;
            // A null value, or a ToString that returns null, gives an empty string.
            return raw?.ToString() ?? "";
        }
    }
}
