/*
 * Holds a Revit family type together with its power and length, and formats all three as one
 * semicolon-separated text line.
 */
using Autodesk.Revit.DB;

namespace AlroVel.Revit.Extentions.Calculate.Heating;

public class RadiatorSymbolInfo
{
    public FamilySymbol symbol;
    public double Power;
    public double Length;

    public RadiatorSymbolInfo(FamilySymbol symbol, double Power, double Length)
    {
        this.symbol = symbol;
        this.Power = Power;
        this.Length = Length;
    }

    public override string ToString()
    {
        // Doubles are formatted with the current culture, so the decimal separator can vary; a
        // null symbol makes this call throw.
        return "symbolId=" + symbol.Id.ToString() + ";Power="+Power+";Length="+Length;
    }
}
