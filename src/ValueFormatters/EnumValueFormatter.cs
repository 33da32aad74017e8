/*
 * Formats enum values as EnumHelper display text, sharing that helper's process-wide cache.
 */
using Moonlit;
using Moonlit.Formatting;
using System;

namespace Sysato.ValueFormatters
{
    [TypeAlias("EnumFormatter")]
    public class EnumValueFormatter : IValueFormatter, Moonlit.DependencyInjection.IScopedDependency
    {
        public static readonly IValueFormatter Instance = new EnumValueFormatter();

        readonly EnumHelper _enumHelper = new EnumHelper();

        public string Format(FormattingContext context)
        {
            // Boxed integers and other non-enum values render empty.
            var ev = context.Value as Enum;
            if (ev != null)
            {
                return _enumHelper.GetText(ev);
            }

            return string.Empty;
        }
    }
}
