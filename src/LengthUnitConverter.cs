/*
 * Converts decimal lengths between units by passing through meters. Each factor is the number of
 * that unit in one meter.
 */
using Dravolio.AugmentedRealityProductModel.V1;

public class LengthUnitConverter
{
    private static readonly decimal oneMeterToMillimeter = 1000;
    private static readonly decimal oneMeterToCentimeter = 100;
    private static readonly decimal oneMeter = 1;
    private static readonly decimal oneMeterToYard = 1.09361M;
    private static readonly decimal oneMeterToFoot = 3.28084M;
    private static readonly decimal oneMeterToInch = 39.3701M;

    public decimal Convert(decimal value, Unit fromUnit, Unit toUnit)
    {
        // Dividing by the source factor gives meters, and multiplying by the target factor gives
        // the result. For example, 12 inches to feet is 12 / 39.3701 × 3.28084, about 1. Results
        // for yard, foot and inch are approximate because those factors are rounded.
        return value / getUnitValue(fromUnit) * getUnitValue(toUnit);
    }

    private decimal getUnitValue(Unit aUnit)
    {
        switch (aUnit)
        {
            case Unit.Millimeter:
                return oneMeterToMillimeter;
            case Unit.Centimeter:
                return oneMeterToCentimeter;
            case Unit.Meter:
                return oneMeter;
            case Unit.Yard:
                return oneMeterToYard;
            case Unit.Foot:
                return oneMeterToFoot;
            case Unit.Inch:
                return oneMeterToInch;
            default:
                return 0;
        }
    }
}
