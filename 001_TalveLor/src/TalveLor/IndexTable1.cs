/*
 * Nine writable static int fields shared across the process; each reads 0 until code stores a
 * value in it.
 */
namespace TalveLor
{
    internal static class IndexTable1
    {
        internal static int Index1;

        internal static int Index2;

        internal static int Index3;

        internal static int Index4;

        internal static int Index5;

        internal static int Index6;

        internal static int Index7;

        internal static int Index8;

        internal static int Index9;
    }
}
