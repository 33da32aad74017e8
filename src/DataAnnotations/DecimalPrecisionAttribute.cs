/*
 * Attribute carrying a decimal precision and a scale for the element it marks.
 */
using System;

namespace Sysato.DataAnnotations;

public class DecimalPrecisionAttribute : Attribute
{
    /// <summary>
    /// 精度
    /// </summary>
    public int Precision { get; set; }

    public int Scale { get; set; }
}
