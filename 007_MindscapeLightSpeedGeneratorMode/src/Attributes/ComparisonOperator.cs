/*
 * Names six comparisons: equality, inequality and four ordering tests.
 */
namespace Mindscape.LightSpeed.Generator.Model.Attributes
{
    public enum ComparisonOperator
    {
        EqualTo,
        NotEqualTo,
        LessThan,
        LessThanOrEqualTo,
        GreaterThan,
        GreaterThanOrEqualTo
    }
}
