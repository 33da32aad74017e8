/*
 * Reads deployment settings from environment variables on every property access, with nothing
 * cached. Port falls back to 80 when unset, and Host falls back to this machine's first IPv4
 * address.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Sysato
{
    public class BootConfig
    {
        public static string ConsulUrl => Environment.GetEnvironmentVariable("SYSATO_CONSUL");

        /// <summary>
        /// A set but non-numeric value, including an empty string, throws FormatException here.
        /// </summary>
        public static int Port => Convert.ToInt32(Environment.GetEnvironmentVariable("SYSATO_PORT") ?? "80");

        public static string Env => Environment.GetEnvironmentVariable("DOTNET_ENVIRONMENT");


        public static string Host
        {
            get
            {
                var host = Environment.GetEnvironmentVariable("SYSATO_HOST");
                if (host == null)
                {
                    // The DNS lookup runs on every read while the variable is unset. If no IPv4
                    // address exists, Host returns null, so callers must handle a null host.
                    var addr = Dns.GetHostEntry(Dns.GetHostName())
                        .AddressList
                        .FirstOrDefault(address => address.AddressFamily == AddressFamily.InterNetwork);
                    if (addr == null)
                    {
                        return null;
                    }

                    host = addr.ToString();
                }

                return host;
            }
        }
    }
}
