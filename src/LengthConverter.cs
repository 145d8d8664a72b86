/*
 * Converts between meter strings stored in the model and display strings in a chosen unit, using
 * decimal arithmetic through LengthUnitConverter. Blank input gives an empty string, and
 * unparsable text is treated as 0.
 */
using System;
using System.Globalization;
using Dravolio.AugmentedRealityProductModel.V1;

public class LengthConverter
{
    private readonly LengthUnitConverter lengthUnitConverter = new LengthUnitConverter();

    public string GetLength(string valueInMeter, Unit unit)
    {
        if (valueInMeter.IsNullOrWhiteSpace())
        {
            return string.Empty;
        }
        var valueInMeterDecimal = Parse(valueInMeter);
        // The format has enough optional digits to show a decimal's full precision without
        // trailing zeros. For example, "0.5" m in centimeters gives "50", not "50.0".
        var length = lengthUnitConverter.Convert(valueInMeterDecimal, Unit.Meter, unit)
            .ToString("0.#############################");
        return length;
    }

    public string ConvertToMeter(string value, Unit unit)
    {
        if (value.IsNullOrWhiteSpace())
        {
            return string.Empty;
        }
        var valueDecimal = Parse(value);
        var lengthInMeter = lengthUnitConverter
            .Convert(valueDecimal, unit, Unit.Meter)
            .ToString(CultureInfo.CurrentCulture);
        return lengthInMeter;
    }


    private decimal Parse(string value)
    {
        try
        {
            // Parses with the current culture, so the separator the user types must match the
            // device locale.
            return decimal.Parse(value);
        }
        catch (Exception e)
        {
            // The failure is logged and the value becomes 0, so text that is not a number is
            // stored as "0" meters instead of throwing.
            Logger.LogError(e);
            return 0;
        }
    }
}
