/*
 * Eight codes, 0 to 7, with Value1 as the default.
 */
namespace TalveLor
{
    internal enum Kind9
    {
        Value1 = 0,
        Value2,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8
    }
}
