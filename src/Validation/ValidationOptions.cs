/*
 * Holds the hook that chooses a localizer, given the validation attribute and the localizer
 * factory.
 */
using Microsoft.Extensions.Localization;
using System;

namespace Sysato.Validation
{
    public class ValidationOptions
    {
        public Func<object, IStringLocalizerFactory, IStringLocalizer> ValidationLocalizerProvider { get; set; }
    }
}
