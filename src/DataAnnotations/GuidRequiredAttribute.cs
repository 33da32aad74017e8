/*
 * Fails validation for null or Guid.Empty; any other non-null value that is not a Guid makes the
 * cast throw InvalidCastException.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Sysato.DataAnnotations;

public class GuidRequiredAttribute : ValidationAttribute
{
    public GuidRequiredAttribute()
    {
    }

    public override bool IsValid(object value)
    {
        return value != null && ((Guid)value) != Guid.Empty;
    }
}
