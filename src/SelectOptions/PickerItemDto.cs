/*
 * Pairs any value with display text and an optional extra object, with string views for pickers.
 */
namespace Sysato.SelectOptions
{

    public record PickerItemDto(object value, string text, object? ext = null)
    {
        public string Label
        {
            get
            {
                return text;
            }
        }

        public string Id
        {
            get
            {
                return StringValue;
            }
        }


        public string StringValue
        {
            get
            {
                // A value of 5 gives "5"; a null value gives "".
                return value?.ToString() ?? "";
            }
        }
    }
}
