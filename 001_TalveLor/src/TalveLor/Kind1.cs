/*
 * Six codes, 0 to 5, so the default value 0 is Value1.
 */
namespace TalveLor
{
    internal enum Kind1
    {
        Value1 = 0,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6
    }
}
