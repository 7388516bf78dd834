/*
 * Value1 and Value2 are both 1; Value3 to Value5 are 2 to 4.
 */
namespace TalveLor
{
    internal enum Kind7
    {
        Value1 = 1,
        Value2 = 1,
        Value3,
        Value4,
        Value5
    }
}
