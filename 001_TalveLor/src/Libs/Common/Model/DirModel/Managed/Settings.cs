/*
 * Keeps a list of path strings read from the 2313 children of a 2312 node, and writes them back in
 * list order. CompareTo orders first by count and then compares sorted copies. Two lists holding
 * the same paths in different orders therefore compare as equal, while ToNode still emits each
 * list in its own order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Libs.Common;
using Libs.Common.Model;
using TalveLor;

namespace Libs.Common.Model.DirModel.Managed
{
    internal sealed class Settings : IComparable<Settings>
    {
        internal List<String> Paths;

        internal Settings(WbxmlNode d)
        {
            foreach (WbxmlNode node in d.Children)
            {
                if (node.Tag == 2313)
                {
                    // Paths stays null when no 2313 child exists, which ToNode() and CompareTo treat
                    // differently from an empty list. Null path values are kept.
                    if (Paths == null) { Paths = new List<String>(); }
                    Paths.Add(node.Text);
                }
            }
        }
        public Settings()
        {

        }
        public WbxmlNode ToNode()
        {
            WbxmlNode d = new WbxmlNode(2312);
            if (this.Paths != null)
            {
                foreach (String path in this.Paths)
                { WbxmlNode _ = new WbxmlNode(2313); _.Text = path; d.Add(_); }
            }
            return d;
        }
        public int CompareTo(Settings other)
        {
            if (this.Paths == null && other.Paths != null) { return -1; }
            if (this.Paths != null && other.Paths == null) { return 1; }
            if (this.Paths != null && other.Paths != null)
            {
                // Count decides first, so ["z"] sorts before ["a", "b"] regardless of content.
                if (this.Paths.Count < other.Paths.Count) { return -1; }
                else if (this.Paths.Count > other.Paths.Count) { return 1; }

                // Sorting copies leaves Paths in its stored order, and ["b", "a"] and ["a", "b"]
                // compare as 0. Duplicates count, so ["a", "a"] differs from ["a", "b"].
                String[] mine = this.Paths.ToArray();
                String[] theirs = other.Paths.ToArray();
                Array.Sort(mine, StringComparer.Ordinal);
                Array.Sort(theirs, StringComparer.Ordinal);
                for (int i = 0; i < mine.Length; i++)
                {
                    // The counts are equal here, so theirs[i] is always in range.
                    int result = String.Compare(mine[i], theirs[i], CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                    if (result < 0) { return -1; }
                    else if (result > 0) { return 1; }
                }
            }

            return 0;
        }
    }
}
