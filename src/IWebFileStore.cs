/*
 * Stores bytes under a path with optional expiry, asynchronously returning a string.
 */
using System;
using System.Threading.Tasks;

namespace Sysato
{
    public interface IWebFileStore {
        Task<string> Set(string path, byte[] bytes, DateTime? expiredAt);
    }
}
