using System.Collections.Generic;

namespace TalveLor
{
    /// <summary>
    /// One node of a WBXML-style tree: its tag ((code page << 8) | token), its text, and its
    /// children in order.
    /// </summary>
    internal sealed class WbxmlNode
    {
        internal WbxmlNode(int tag)
        {
            this.Tag = tag;
        }

        internal int Tag { get; }

        internal string Text { get; set; }

        internal List<WbxmlNode> Children { get; } = new List<WbxmlNode>();

        internal void Add(WbxmlNode child)
        {
            this.Children.Add(child);
        }
    }
}
