/*
 * Two codes, 240 and 241; the default 0 matches neither.
 */
namespace TalveLor
{
    internal enum Kind16
    {
        Value1 = 240,
        Value2
    }
}
