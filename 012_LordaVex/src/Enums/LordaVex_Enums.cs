/*
 * Enumerates calculation modes and value types, value types numbered from zero.
 */
namespace LordaVex.Enums
{
    public enum CalculationType { AVERAGE, INTERPOLATION };

    public enum HisDataType
    {
        STRING = 0,
        FLOAT,
        DATETIME,
        DIGITAL,
        DOUBLE,
        INTEGER,
        BOOL
    }
}
