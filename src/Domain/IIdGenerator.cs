/*
 * Contract for producing the next long id for a given key.
 */
using Sysato.Domain;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace Sysato.Domain;

public interface IIdGenerator
{
    long GetNext(string key);
}
