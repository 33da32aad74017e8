/*
 * Builds folder paths under the process's current working directory.
 */
using System.IO;

namespace Sysato.Utility
{
    public class PathUtility
    {
        public static string GetAppFolder(string name) {
            return Path.Combine(Directory.GetCurrentDirectory(), name);
        }

        /// <summary>
        /// Example: logs becomes &lt;cwd&gt;/sysato/logs. Nothing is created on disk.
        /// </summary>
        public static string GetSysatoRuntimeFolder(string name) {
            return Path.Combine(GetAppFolder("sysato"), name);
        }
    }
}
