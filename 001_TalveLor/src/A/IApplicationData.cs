using TalveLor;

namespace A
{
    /// <summary>
    /// An item record that writes itself as a node and compares with another of its kind.
    /// </summary>
    internal interface IApplicationData
    {
        WbxmlNode ToNode();

        int CompareWith(IApplicationData other);
    }
}
