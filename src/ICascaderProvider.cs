using System.Collections.Generic;

namespace Sysato
{
    public interface ICascaderProvider
    {
        /// <summary>
        /// Args is an opaque string interpreted by each provider.
        /// </summary>
        IEnumerable<TreeNodeItem> GetSelectList(string args);
    }
}
