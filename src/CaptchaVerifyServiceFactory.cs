/*
 * Picks one of the captcha verify services injected from the container by matching its Name.
 */
using Moonlit;
using Moonlit.DependencyInjection;
using System.Collections.Generic;
using System.Linq;

namespace Sysato
{
    public class CaptchaVerifyServiceFactory : IScopedDependency
    {
        private readonly IEnumerable<ICaptchaVerifyService> _captchaVerifyServices;

        public CaptchaVerifyServiceFactory(IEnumerable<ICaptchaVerifyService> captchaVerifyServices)
        {
            _captchaVerifyServices = captchaVerifyServices;
        }

        public ICaptchaVerifyService Get(string name)
        {
            // The match is exact and case-sensitive, and the first registration wins on
            // duplicates. An unmatched name throws a validation exception.
            return _captchaVerifyServices.FirstOrDefault(x => x.Name == name)
                ?? throw new MoonlitValidationException("Unsportted Captcha verify service");
        }
    }
}
