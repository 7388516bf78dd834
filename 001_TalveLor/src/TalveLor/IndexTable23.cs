/*
 * Eight static int fields open to the whole assembly, each reading 0 until code assigns it.
 */
namespace TalveLor
{
    internal static class IndexTable23
    {
        internal static int Index1;

        internal static int Index2;

        internal static int Index3;

        internal static int Index4;

        internal static int Index5;

        internal static int Index6;

        internal static int Index7;

        internal static int Index8;
    }
}
