/*
 * Binds the body of a JSON POST request as an unparsed string.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Sysato
{
    public class RawBodyBinder : IModelBinder
    {
        public async Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var request = bindingContext.HttpContext.Request;
            // For any other method or content type the result stays unset, so binding counts as
            // failed and the parameter keeps its default.
            if (string.Equals(request.Method, "post", StringComparison.OrdinalIgnoreCase)
                && request.ContentType != null
                && request.ContentType.Contains("application/json"))
            {
                // leaveOpen keeps the request body open after the reader is disposed. The body is
                // read as UTF-8 whatever charset it declares.
                using var reader = new StreamReader(request.Body, Encoding.UTF8, detectEncodingFromByteOrderMarks: false, leaveOpen: true);

                var raw = await reader.ReadToEndAsync();
                bindingContext.Result = ModelBindingResult.Success(raw);
            }
        }
    }
}
