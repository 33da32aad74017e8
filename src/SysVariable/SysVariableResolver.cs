/*
 * Expands a ${name} placeholder by asking each registered resolver in order and taking the first
 * non-empty answer. All other text passes through unchanged. A static default instance starts with
 * the environment resolver and can be extended.
 */
using Microsoft.Extensions.Configuration;
using System.Collections.Generic;
using System.Linq;

namespace Sysato.SysVariable
{
    public class SysVariableResolver
    {
        private readonly List<ISysVariableResolver> _resolvers;

        public SysVariableResolver()
        {
            _resolvers = new List<ISysVariableResolver>();
        }

        public SysVariableResolver(params ISysVariableResolver[] resolvers)
        {
            _resolvers = resolvers.ToList();
        }

        public string GetVariable(string name)
        {
            // ${key}
            if (string.IsNullOrWhiteSpace(name))
            {
                // Null, empty and whitespace input are returned as they are.
                return name;
            }
            if (name.StartsWith("${") && name.EndsWith("}"))
            {
                // Example: ${DB_HOST} is stripped to DB_HOST. If no resolver returns text, the
                // result is null, not the placeholder.
                name = name.Substring(2, name.Length - 3);
                return _resolvers.Select(r => r.GetVariable(name)).FirstOrDefault(v => !string.IsNullOrEmpty(v));
            }
            return name;
        }

        /// <summary>
        /// Shared process-wide; resolvers registered later are consulted after the environment one.
        /// </summary>
        public static SysVariableResolver DefaultResolver { get; } = new SysVariableResolver(new EnvSysVariableResolver());
        
        public static void RegisterDefaultResolver(ISysVariableResolver resolver)
        {
            DefaultResolver.RegisterResolver(resolver);
        }

        void RegisterResolver(ISysVariableResolver resolver)
        {
            _resolvers.Add(resolver);
        }
    }
}
