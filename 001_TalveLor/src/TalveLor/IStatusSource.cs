/*
 * Declares a source of two ints, a flag and one string.
 */
namespace TalveLor
{
    internal interface IStatusSource
    {
        int GetFirstValue();

        int GetSecondValue();

        bool GetFlag();

        string GetText();
    }
}
