/*
 * Reads the "sysato" configuration section and exposes its "name" value after running it through
 * the default system-variable resolver.
 */
using Sysato.SysVariable;
using Microsoft.Extensions.Configuration;

namespace Sysato.Config
{
    public class SysatoConfig
    {
        private readonly IConfigurationSection _configurationSection;

        private SysatoConfig(IConfigurationSection configurationSection)
        {
            _configurationSection = configurationSection;
        }

        public static SysatoConfig Get(IConfiguration configuration)
        {
            return new SysatoConfig(configuration.GetSection("sysato"));
        }

        /// <summary>
        /// Looked up and resolved again on every read; nothing is cached.
        /// </summary>
        public string Name => SysVariableResolver.DefaultResolver.GetVariable(_configurationSection.GetValue<string>("name"));
    }
}
