/*
 * Returns a list of option entries for a string argument.
 */
using System.Collections.Generic;

namespace Sysato.SelectOptions
{
    public interface IDataOptionProvider
    {
        List<DataOptionDto> GetData(string args);
    }
}
