/*
 * Contract returning a variable's string value for a given name.
 */
namespace Sysato.SysVariable;

public interface ISysVariableResolver
{
    string GetVariable(string name);
}
