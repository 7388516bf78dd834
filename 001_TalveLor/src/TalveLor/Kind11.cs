/*
 * Two codes, 0 and 1; the default is Value1.
 */
namespace TalveLor
{
    internal enum Kind11
    {
        Value1 = 0,
        Value2
    }
}
