namespace Sysato.Utility;

public static class DecimalUtility
{
	/// <summary>
	/// Rounds the specified value to two decimal places.
	/// </summary>
	/// <param name="value">The value to round.</param>
	/// <returns>The rounded value.</returns>
	public static decimal ToMoney(this decimal value)
	{
		// decimal.Round without a mode uses banker's rounding, so 2.345 becomes 2.34 and 2.355
		// becomes 2.36.
		return decimal.Round(value, 2);
	}

	/// <summary>
	/// Converts the specified value from a percentage to a decimal rate.
	/// </summary>
	/// <param name="value">The value to convert.</param>
	/// <returns>The converted value.</returns>
	public static decimal ToRate(this decimal value)
	{
		// Division is exact in decimal, so 7.5 becomes 0.075.
		return value / 100m;
	}
}
