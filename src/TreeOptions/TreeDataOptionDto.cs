/*
 * A tree node for option pickers, serialized with lower-camel JSON names. Text is also exposed as
 * label, and value as stringValue.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Sysato.TreeOptions
{
    public class TreeDataOptionDto
    {

        /// <summary>
        /// Initialized to an empty list, so leaf nodes serialize as an empty array and AddChildren
        /// never meets null.
        /// </summary>
        [JsonPropertyName("children")]
        public List<TreeDataOptionDto> Children { get; set; } = new List<TreeDataOptionDto>();

        public TreeDataOptionDto(object value, string text, string tooltip = null)
        {
            Value = value;
            Text = text;
            // Without a tooltip, the value's text is used. Example: the value 3 gives the tooltip
            // 3.
            Tooltip = tooltip ?? value?.ToString();

        }

        public TreeDataOptionDto() { }

        /// <summary>
        /// Returns this so that calls can chain.
        /// </summary>
        public TreeDataOptionDto AddChildren(IList<TreeDataOptionDto> children)
        {
            Children.AddRange(children);
            return this;
        }

        [JsonPropertyName("text")]
        public string Text { get; set; }

        /// <summary>
        /// Read-only and computed, so it is written on serialization and ignored on
        /// deserialization.
        /// </summary>
        [JsonPropertyName("label")]
        public string Label => Text;

        [JsonPropertyName("tooltip")]
        public string Tooltip { get; set; }

        [JsonPropertyName("value")]
        public object Value { get; set; }

        [JsonPropertyName("stringValue")]
        public string StringValue => Value?.ToString();
    }
}
