/*
 * Resolves a variable from the process environment; returns null when it is unset.
 */
namespace Sysato.SysVariable
{
    public class EnvSysVariableResolver : ISysVariableResolver
    {
        public string GetVariable(string name)
        {
            return System.Environment.GetEnvironmentVariable(name);
        }
    }
}
