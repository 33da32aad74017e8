/*
 * Marks a parameter for binding by RawBodyBinder as raw JSON text.
 */
using Microsoft.AspNetCore.Mvc;

namespace Sysato
{
    public class RawBodyAttribute : ModelBinderAttribute
    {
        public RawBodyAttribute() : base(typeof(RawBodyBinder))
        {
        }
    }
}
