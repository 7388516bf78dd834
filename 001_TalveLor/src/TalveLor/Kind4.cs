/*
 * Value1 and Value2 both equal 1, and the rest run 2 through 7.
 */
namespace TalveLor
{
    internal enum Kind4
    {
        Value1 = 1,
        Value2 = 1,
        Value3,
        Value4,
        Value5,
        Value6,
        Value7,
        Value8
    }
}
