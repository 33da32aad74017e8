/*
 * Select-list item: the same value, text and extra shape plus a settable sort index.
 */
using Microsoft.AspNetCore.Mvc;

namespace Sysato.SelectOptions
{

    public record SelectListDto(object value, string text, object? ext = null)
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
                return value?.ToString() ?? "";
            }
        }

        /// <summary>
        /// Records compare every instance field, so two items that differ only in SortIndex are not
        /// equal.
        /// </summary>
        int order;

        public int SortIndex { get => order; set => order = value; }
    }
}
