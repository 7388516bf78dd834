/*
 * Four sequential codes from 0, so default(Kind15) is Value1.
 */
namespace TalveLor
{
    internal enum Kind15
    {
        Value1 = 0,
        Value2,
        Value3,
        Value4
    }
}
