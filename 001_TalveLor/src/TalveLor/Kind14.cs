/*
 * Codes 80 and 81, then 98 for Value3; 0 names no member.
 */
namespace TalveLor
{
    internal enum Kind14
    {
        Value1 = 80,
        Value2,
        Value3 = 98
    }
}
