/*
 * Ten static int fields that any code in the assembly may read or overwrite; each starts at 0.
 */
namespace TalveLor
{
    internal static class IndexTable5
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

        internal static int Index10;
    }
}
