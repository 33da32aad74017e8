/*
 * Names the formatter to apply to a property's value.
 */
namespace Sysato
{
    public class PropertyRuntimeMetadataFormatter
    {
        public string Name { get; set; }
    }
}
