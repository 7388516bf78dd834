// Stand-in for the program's hidden string table, called as StringTable.Get(n) and AR.A(n). It
// decodes nothing and holds no text: each id gives back its own digits.
using System.Globalization;

namespace TalveLor
{
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        internal static string A(int id) => Get(id);
    }
}
