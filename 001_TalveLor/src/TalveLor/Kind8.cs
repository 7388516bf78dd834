/*
 * Codes 1 through 8; the default 0 names no member.
 */
namespace TalveLor
{
    internal enum Kind8
    {
        Value1 = 1,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8
    }
}
