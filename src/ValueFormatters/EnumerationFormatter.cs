/*
 * Formats an integer value as the Name of the matching Enumeration subclass T.
 */
using Moonlit.DependencyInjection;
using Moonlit.Domain;
using Moonlit.Formatting;
using System;

namespace Sysato.ValueFormatters
{
    public class EnumerationFormatter<T> : IValueFormatter, ITransientDependency where T : Enumeration
    {
        public string Format(FormattingContext context)
        {
            if (context.Value == null)
            {
                return string.Empty;
            }

            // If the int conversion or the lookup throws, the raw value's text is returned
            // instead. Example: the text "abc" fails conversion and renders as abc.
            try
            {
                var enumValue = Enumeration.FromValue<T>(Convert.ToInt32(context.Value));
                return enumValue?.Name;
            }
            catch (Exception)
            {
                return context.Value.ToString();
            }
        }
    }
}
