using System.Linq;
using TalveLor;

/// <summary>
/// Builds node trees for the tests, and writes one as text: tag=text(children,...).
/// </summary>
static class Tree
{
    public static WbxmlNode N(int tag, string text) => new WbxmlNode(tag) { Text = text };

    public static WbxmlNode N(int tag, params WbxmlNode[] children)
    {
        var node = new WbxmlNode(tag);
        foreach (WbxmlNode child in children) node.Add(child);
        return node;
    }

    public static string Dump(WbxmlNode node) =>
        node.Tag + (node.Text != null ? "=" + node.Text : "") + (node.Children.Count > 0 ? "(" + string.Join(",", node.Children.Select(Dump)) + ")" : "");
}
