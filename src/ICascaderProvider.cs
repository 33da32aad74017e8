/*
 * Provider contract turning a string argument into tree option entries.
 */
using System.Collections.Generic;
using Sysato.TreeOptions;

namespace Sysato
{
    public interface ICascaderProvider
    {
        IEnumerable<TreeDataOptionDto> GetSelectList(string args);
    }
}
