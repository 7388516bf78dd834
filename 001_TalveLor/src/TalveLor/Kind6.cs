/*
 * Codes run from 1 to 16: Value1 and Value2 share 1, so Value17 is 16, and 0 names no member.
 */
namespace TalveLor
{
    internal enum Kind6
    {
        Value1 = 1,
        Value2 = 1,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8,
        Value9,
        Value10,
        Value11,
        Value12,
        Value13,
        Value14,
        Value15,
        Value16,
        Value17
    }
}
