/*
 * Resolves URLs, and asynchronously saves bytes under a catalog and name, returning a SysatoFile.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using System.Threading.Tasks;

namespace Sysato;

public interface IFileSystem
{
    string ResolveUrl(string url);


    Task<SysatoFile> SaveAsync(string catalog, string name, byte[] bytes);
}
