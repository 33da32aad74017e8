/*
 * Holds a user name, privilege names and an expiry time, and can check a single privilege.
 */
using System;
using System.Linq;

namespace Sysato.Passport;

public class AuthorizeToken
{
    public string UserName { get; set; }

    public string[] Privileges { get; set; }

    public DateTime ExpiredTime { get; set; }

    public bool IsInRole(string privilegeName)
    {
        // The match is ordinal and ignores case, so "Admin" matches "ADMIN"; a null Privileges
        // array makes Any throw ArgumentNullException.
        return Privileges.Any(x => string.Equals(privilegeName, x, StringComparison.OrdinalIgnoreCase));
    }
}
