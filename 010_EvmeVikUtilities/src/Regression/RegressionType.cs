/*
 * Lists three regression kinds as an enum: Linear, Logarithmic and Power.
 */
namespace EvmeVik.Utilities.Regression
{
    public enum RegressionType
    {
        Linear,
        Logarithmic,
        Power
    }
}
