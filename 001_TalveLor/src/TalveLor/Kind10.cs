/*
 * Five codes, 0 to 4, so an unset Kind10 equals Value1.
 */
namespace TalveLor
{
    internal enum Kind10
    {
        Value1 = 0,
        Value2,
        Value3,
        Value4,
        Value5
    }
}
