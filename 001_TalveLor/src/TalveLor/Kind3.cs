/*
 * One code, 142; an unset Kind3 holds 0, which has no name.
 */
namespace TalveLor
{
    internal enum Kind3
    {
        Value1 = 142
    }
}
