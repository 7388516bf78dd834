/*
 * Five writable static int fields, each 0 until assigned.
 */
namespace TalveLor
{
    internal static class IndexTable16
    {
        internal static int Index1;

        internal static int Index2;

        internal static int Index3;

        internal static int Index4;

        internal static int Index5;
    }
}
