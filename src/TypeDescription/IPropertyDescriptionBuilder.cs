/*
 * Collects descriptor features for a property description through AddFeature.
 */
namespace Sysato.TypeDescription
{
    public interface IPropertyDescriptionBuilder
    {
        void AddFeature(DescriptorFeature descriptorFeature);
    }
}
