/*
 * Declares items that expose a WbxmlNode key and compare themselves with one another.
 */
namespace TalveLor
{
    internal interface IOrderedItem
    {
        WbxmlNode GetKey();

        int CompareTo(IOrderedItem other);
    }
}
