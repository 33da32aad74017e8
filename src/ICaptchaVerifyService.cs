/*
 * Named captcha checker that validates a value against a key and can delete it on success.
 */
using System.Threading.Tasks;

namespace Sysato;

public interface ICaptchaVerifyService
{
    string Name { get; }

    Task<bool> ValidateCaptcha(string key, string value, bool deleteIfSuccess);
}
