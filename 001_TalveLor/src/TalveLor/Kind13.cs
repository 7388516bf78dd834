/*
 * Four codes numbered 0 through 3, with Value1 as the default.
 */
namespace TalveLor
{
    internal enum Kind13
    {
        Value1 = 0,
        Value2,
        Value3,
        Value4
    }
}
