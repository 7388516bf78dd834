/*
 * Twenty-one static int fields with no initializers, so each starts at 0 and changes only when
 * code assigns it.
 */
namespace TalveLor
{
    internal static class IndexTable13
    {
        /// <summary>
        /// As non-const fields they are read at run time, so a new value stored here is seen by
        /// every later read.
        /// </summary>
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

        internal static int Index14;

        internal static int Index15;

        internal static int Index16;

        internal static int Index17;

        internal static int Index18;

        internal static int Index19;

        internal static int Index20;

        internal static int Index21;
    }
}
