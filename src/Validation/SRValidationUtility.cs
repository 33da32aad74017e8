/*
 * Fills a validation attribute's ErrorMessage from a localizer when none was set. The localizer
 * comes from the configured provider, and the key is the group and the resource name joined by a
 * dot.
 */
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using System.ComponentModel.DataAnnotations;

namespace Sysato.Validation
{
    public static class SRValidationUtility
    {
        public static void UpdateSRErrorMessage<T>(
            this T attr,
            string errorMessageResourceGroup,
            string defaultErrorMessageResourceName,
            ValidationContext validationContext) where T : ValidationAttribute
        {
            // An explicit message always wins. A message filled in by an earlier call also counts,
            // so the lookup happens once per attribute instance.
            if (!string.IsNullOrEmpty(attr.ErrorMessage))
            {
                return;
            }

            var opt = (IOptionsMonitor<ValidationOptions>)validationContext.GetService(typeof(IOptionsMonitor<ValidationOptions>));
            // Without a configured provider, the attribute keeps its built-in message.
            if (opt.CurrentValue?.ValidationLocalizerProvider != null)
            {
                var localizerFac = (IStringLocalizerFactory)validationContext.GetService(typeof(IStringLocalizerFactory));
                var localizer = opt.CurrentValue?.ValidationLocalizerProvider(attr, localizerFac);
                // Example: a null group and the default name Required give the key
                // default.Required. An ErrorMessageResourceName of Phone turns it into
                // default.Phone.
                var group = string.IsNullOrEmpty(errorMessageResourceGroup) ? "default" : errorMessageResourceGroup;
                var resourceName = string.IsNullOrEmpty(attr.ErrorMessageResourceName) ? defaultErrorMessageResourceName : attr.ErrorMessageResourceName;

                attr.ErrorMessage = localizer.GetString(group + "." + resourceName);
                // The resource name has served as the key. It is cleared, since an attribute that
                // carries both it and a message throws when it formats its error.
                attr.ErrorMessageResourceName = null;
            }
        }
    }
}
