/*
 * Checks that BootConfig reads its port and host from environment variables and falls back to
 * defaults when they are unset. Also checks that ${} placeholders resolve from the environment
 * first and then from registered resolvers, including inside configuration read through
 * SysatoConfig. Both tests change process-wide environment variables. The second test also
 * registers a default resolver that stays registered afterwards.
 */
using Microsoft.Extensions.Configuration;
using Sysato.Config;
using Sysato.SysVariable;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Sysato.Tests;

/// <summary>
/// Returns null for any name not in the map, through GetValueOrDefault.
/// </summary>
public class MapResolver(Dictionary<string, string> map) : ISysVariableResolver
{
    public string GetVariable(string name) => map.GetValueOrDefault(name);
}

public class ConfigTests
{
    [Fact]
    public void BootConfigReadsTheEnvironmentWithFallbacks()
    {
        Environment.SetEnvironmentVariable("SYSATO_PORT", "8080");
        Environment.SetEnvironmentVariable("SYSATO_HOST", "app.local");
        Assert.Equal(8080, BootConfig.Port);
        Assert.Equal("app.local", BootConfig.Host);

        Environment.SetEnvironmentVariable("SYSATO_PORT", null);
        Environment.SetEnvironmentVariable("SYSATO_HOST", null);
        // With both variables cleared, the port falls back to 80. The host falls back to an IPv4
        // address that the machine's own DNS entry lists.
        Assert.Equal(80, BootConfig.Port);
        var host = IPAddress.Parse(BootConfig.Host);
        Assert.Equal(AddressFamily.InterNetwork, host.AddressFamily);
        Assert.Contains(host, Dns.GetHostEntry(Dns.GetHostName()).AddressList);
    }

    [Fact]
    public void VariablesResolveFromTheEnvironmentThenRegisteredResolvers()
    {
        Environment.SetEnvironmentVariable("SYSATO_TEST_VAR", "from-env");
        var resolver = SysVariableResolver.DefaultResolver;
        Assert.Equal("from-env", resolver.GetVariable("${SYSATO_TEST_VAR}"));
        // Text without a ${} placeholder passes through unchanged.
        Assert.Equal("plain", resolver.GetVariable("plain"));
        Assert.Null(resolver.GetVariable("${SYSATO_TEST_APP}"));

        SysVariableResolver.RegisterDefaultResolver(new MapResolver(new() { ["SYSATO_TEST_VAR"] = "other", ["SYSATO_TEST_APP"] = "shop" }));
        // The environment still wins over the newly registered resolver. The DefaultResolver
        // fetched earlier already sees that resolver.
        Assert.Equal("from-env", resolver.GetVariable("${SYSATO_TEST_VAR}"));
        Assert.Equal("shop", resolver.GetVariable("${SYSATO_TEST_APP}"));

        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["sysato:name"] = "${SYSATO_TEST_APP}" }).Build();
        // Configuration values holding placeholders are resolved as well.
        Assert.Equal("shop", SysatoConfig.Get(configuration).Name);
    }
}
