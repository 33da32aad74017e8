/*
 * Contract that turns one string into another through Parse.
 */
using Microsoft.Extensions.Configuration;
using System.Collections.Concurrent;

namespace Sysato;

public interface ISystemVariableProvider
{
    string Parse(string s);
}
