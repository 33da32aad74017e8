/*
 * Stands in for the Moonlit framework, which no registry serves: the value formatter contract.
 */
namespace Moonlit.Formatting
{
    public interface IValueFormatter
    {
        string Format(FormattingContext context);
    }

    public class FormattingContext
    {
        public object Value { get; set; }

        public IServiceProvider ServiceProvider { get; set; }
    }
}
