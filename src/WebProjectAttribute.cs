/*
 * Repeatable assembly-level marker that carries no data.
 */
using System;

namespace Sysato
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class WebProjectAttribute : Attribute
    {
    }
}
