/*
 * Checks the value formatters. The scalar and date formatters render only values of their own type
 * and give an empty string for other types, null or MinValue. The enum formatter uses Display
 * names and expands flags. The Enumeration formatter maps numbers to names and otherwise echoes
 * the raw text. FormatAttribute names a formatter by its alias or else by its full name.
 */
using Moonlit.Domain;
using Moonlit.Formatting;
using Sysato.Formatting;
using Sysato.ValueFormatters;
using System.ComponentModel.DataAnnotations;
using Xunit;

namespace Sysato.Tests;

/// <summary>
/// Red carries a Display name and Green does not, so both naming paths are covered.
/// </summary>
public enum Color
{
    [Display(Name = "Red colour")]
    Red = 1,
    Green = 2,
}

/// <summary>
/// The values are public static fields, which Enumeration.FromValue finds by reflection. The
/// constructor is private, so no other instances can be created.
/// </summary>
public class Level : Enumeration
{
    public static readonly Level Low = new(1, "Low");

    public static readonly Level High = new(2, "High");

    private Level(int value, string name) : base(value, name)
    {
    }
}

public class FormattingTests
{
    private static string Format(IValueFormatter formatter, object value) => formatter.Format(new FormattingContext { Value = value });

    [Fact]
    public void ScalarFormattersRenderTheirTypeAndBlankTheRest()
    {
        // True shows a check mark, and false shows nothing.
        Assert.Equal("√", Format(BooleanValueFormatter.Instance, true));
        Assert.Equal("", Format(BooleanValueFormatter.Instance, false));
        Assert.Equal("", Format(BooleanValueFormatter.Instance, null));
        Assert.Equal("1.02:03:00", Format(TimeSpanValueFormatter.Instance, new TimeSpan(1, 2, 3, 0)));
        // Text that looks like a TimeSpan is not parsed and comes back empty.
        Assert.Equal("", Format(TimeSpanValueFormatter.Instance, "1.02:03:00"));
        Assert.Equal("42", Format(DefaultValueFormatter.Instance, 42));
        Assert.Equal("", Format(DefaultValueFormatter.Instance, null));
    }

    [Fact]
    public void DateFormattersRenderTheirTypeAndBlankMinValue()
    {
        var time = new DateTime(2026, 3, 4, 5, 6, 7);
        var offset = new DateTimeOffset(2026, 3, 4, 23, 6, 7, TimeSpan.FromHours(8));
        Assert.Equal("2026-03-04", Format(DateValueFormatter.Instance, time));
        Assert.Equal("2026-03-04 05:06:07", Format(DateTimeValueFormatter.Instance, time));
        Assert.Equal("2026-03-04", Format(DateOffsetValueFormatter.Instance, offset));
        // Offsets are shown in their own local time: 23:06:07 at +8 hours stays 23:06:07 rather
        // than becoming the UTC time 15:06:07.
        Assert.Equal("2026-03-04 23:06:07", Format(DateTimeOffsetValueFormatter.Instance, offset));
        Assert.Equal("", Format(DateValueFormatter.Instance, DateTime.MinValue));
        // The DateTime formatters blank a DateTimeOffset, and the offset formatters blank a
        // DateTime.
        Assert.Equal("", Format(DateTimeValueFormatter.Instance, offset));
        Assert.Equal("", Format(DateOffsetValueFormatter.Instance, DateTimeOffset.MinValue));
        Assert.Equal("", Format(DateTimeOffsetValueFormatter.Instance, time));
    }

    [Fact]
    public void EnumFormatterShowsDisplayNamesOrMemberNames()
    {
        Assert.Equal("Red colour", Format(EnumValueFormatter.Instance, Color.Red));
        Assert.Equal("Green", Format(EnumValueFormatter.Instance, Color.Green));
        // FileAccess is a flags enum with Read 1, Write 2 and ReadWrite 3. The expected output
        // lists every member that shares a bit with the value: Read (1) shares a bit with Read and
        // ReadWrite but not with Write.
        Assert.Equal("Read,ReadWrite", Format(EnumValueFormatter.Instance, FileAccess.Read));
        Assert.Equal("Read,Write,ReadWrite", Format(EnumValueFormatter.Instance, FileAccess.ReadWrite));
        // A plain int is not an enum, so it gives an empty string.
        Assert.Equal("", Format(EnumValueFormatter.Instance, 1));
    }

    [Fact]
    public void EnumerationFormatterShowsTheNameOrTheRawText()
    {
        var formatter = new EnumerationFormatter<Level>();
        Assert.Equal("High", Format(formatter, 2));
        // A number with no matching Level, such as 9, or any non-numeric text comes back as given.
        Assert.Equal("9", Format(formatter, "9"));
        Assert.Equal("abc", Format(formatter, "abc"));
        Assert.Equal("", Format(formatter, null));
    }

    [Fact]
    public void FormatAttributeNamesTheFormatterByAlias()
    {
        // FormatName is expected to follow TypeAlias.GetTypeName: the alias when the formatter
        // type has one, otherwise the full name.
        Assert.Equal("EnumFormatter", new FormatAttribute(typeof(EnumValueFormatter)).FormatName);
        Assert.Equal(typeof(DateValueFormatter).FullName, new FormatAttribute(typeof(DateValueFormatter)).FormatName);
    }
}
