/*
 * Codes 0 to 3, so a zeroed Kind2 reads as Value1.
 */
namespace TalveLor
{
    internal enum Kind2
    {
        Value1 = 0,
        Value2,
        Value3,
        Value4
    }
}
