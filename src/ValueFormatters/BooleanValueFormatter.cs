/*
 * Renders true as a check mark and false as empty text.
 */
using Moonlit.Formatting;

namespace Sysato.ValueFormatters
{
    public class BooleanValueFormatter : IValueFormatter
    {
        public static readonly IValueFormatter Instance = new BooleanValueFormatter();
        public string Format(FormattingContext context)
        {
            // Null and non-bool values fail the cast and render empty.
            var value = context.Value as bool?;
            if (value == null)
            {
                return string.Empty;
            }
            return (value == true) ? "√" : "";
        }
    }
}
