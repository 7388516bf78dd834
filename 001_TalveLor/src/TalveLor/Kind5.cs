/*
 * Code 1 is shared by two names, followed by 6, 9, 10 and 11.
 */
namespace TalveLor
{
    internal enum Kind5
    {
        Value1 = 1,
        Value2 = 1,
        Value3 = 6,
        Value4 = 9,
        Value5,
        Value6
    }
}
