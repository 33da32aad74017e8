/*
 * Wraps text that may be a GUID or a code. It converts implicitly to Guid? when the text parses
 * and to the unchanged string otherwise.
 */
using System;

namespace Sysato
{
    public class GuidOrCode
    {
        public static GuidOrCode Create(string s)
        {
            return new GuidOrCode
            {
                Value = s
            };
        }
        public string Value { get; set; }

        public static implicit operator Guid?(GuidOrCode goc)
        {
            if (goc?.Value == null)
            {
                return null;
            }

            // Text that Guid.TryParse rejects, such as a plain code, yields null instead of
            // throwing.
            if (Guid.TryParse(goc.Value, out var id))
            {
                return id;
            }

            return null;
        }

        public static implicit operator string(GuidOrCode goc)
        {
            // A null wrapper converts to a null string.
            return goc?.Value;
        }
    }
}
