/*
 * Fourteen shared static int fields, writable from anywhere in the assembly and 0 until set.
 */
namespace TalveLor
{
    internal static class IndexTable14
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

        internal static int Index11;

        internal static int Index12;

        internal static int Index13;

        /// <summary>
        /// Index14 is the last field; its number places no bound on the values it can hold.
        /// </summary>
        internal static int Index14;
    }
}
