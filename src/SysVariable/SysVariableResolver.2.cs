using System;
using System.Collections.Generic;
using System.Linq;

namespace Sysato.SysVariable;

/// <summary>
/// Resolves "${name}" placeholders by asking each registered resolver in turn. Other text passes
/// through unchanged.
/// </summary>
public class SysVariableResolver
{
    /// <summary>
    /// The process-wide instance. The environment resolver sits first, so resolvers registered
    /// later are only consulted when it yields null or empty.
    /// </summary>
    public static SysVariableResolver DefaultResolver { get; } = new(new EnvSysVariableResolver());

    public static void RegisterDefaultResolver(ISysVariableResolver resolver)
    {
        DefaultResolver.RegisterResolver(resolver);
    }

    private readonly List<ISysVariableResolver> _resolvers;

    private void RegisterResolver(ISysVariableResolver resolver)
    {
        _resolvers.Add(resolver);
    }

    public SysVariableResolver()
    {
        _resolvers = [];
    }

    public SysVariableResolver(params ISysVariableResolver[] resolvers)
    {
        _resolvers = [.. resolvers];
    }

    public string GetVariable(string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            // Null, empty or whitespace input is returned as is, not resolved.
            return name;
        }

        if (name.StartsWith("${") && name.EndsWith("}"))
        {
            // Strips the "${" and "}" wrapper, e.g. "${DbHost}" becomes "DbHost".
            name = name[2..^1];

            // Takes the first non-empty result in registration order. Gives null when no resolver
            // knows the name.
            return _resolvers.Select(r => r.GetVariable(name)).FirstOrDefault(v => !string.IsNullOrEmpty(v));
        }

        return name;
    }
}
