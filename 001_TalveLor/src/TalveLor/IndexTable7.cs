/*
 * Fifty-three static int fields, writable from anywhere in the assembly and shared by every caller
 * in the process; none has an initializer, so each reads 0 until assigned.
 */
namespace TalveLor
{
    internal static class IndexTable7
    {
        /// <summary>
        /// As plain fields rather than const, their values are read at run time, and they cannot be
        /// used as switch case labels or attribute arguments.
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

        internal static int Index22;

        internal static int Index23;

        internal static int Index24;

        internal static int Index25;

        internal static int Index26;

        /// <summary>
        /// Each field is separate storage, so writing one leaves every other field unchanged, and
        /// the number in a name says nothing about the value it holds.
        /// </summary>
        internal static int Index27;

        internal static int Index28;

        internal static int Index29;

        internal static int Index30;

        internal static int Index31;

        internal static int Index32;

        internal static int Index33;

        internal static int Index34;

        internal static int Index35;

        internal static int Index36;

        internal static int Index37;

        internal static int Index38;

        internal static int Index39;

        internal static int Index40;

        internal static int Index41;

        internal static int Index42;

        internal static int Index43;

        internal static int Index44;

        internal static int Index45;

        internal static int Index46;

        internal static int Index47;

        internal static int Index48;

        internal static int Index49;

        internal static int Index50;

        internal static int Index51;

        internal static int Index52;

        /// <summary>
        /// Index53 is the last field. It holds any 32-bit int, and arithmetic on it wraps on
        /// overflow unless done in a checked context.
        /// </summary>
        internal static int Index53;
    }
}
