/*
 * Codes run from 112 to 119; Value1 and Value2 share 112, and Value9 and Value10 share 119.
 */
namespace TalveLor
{
    internal enum Kind12
    {
        Value1 = 112,
        Value2 = 112,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8 = 118,
        Value9,
        Value10 = 119
    }
}
