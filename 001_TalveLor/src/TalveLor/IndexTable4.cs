/*
 * Six writable static int fields shared across the process, each 0 until assigned.
 */
namespace TalveLor
{
    internal static class IndexTable4
    {
        internal static int Index1;

        internal static int Index2;

        internal static int Index3;

        internal static int Index4;

        internal static int Index5;

        internal static int Index6;
    }
}
