/*
 * Reads the child names (tag 280) from a WBXML element into a list, writes them back as a tag 279
 * element, and orders instances by content. Parsing and ToItem mirror each other, and CompareTo
 * ignores the order in which names were stored.
 */
using TalveLor;

namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal sealed class ContactChildren : IComparable<ContactChildren>
    {
        /// <summary>
        /// Null when the source element had no 280 children; this is distinct from an empty list
        /// only until serialized.
        /// </summary>
        internal List<string> Children;

        internal ContactChildren(WbxmlNode item)
        {
            // Only tag 280 is collected; anything else is skipped, and repeated names are all
            // kept.
            foreach(WbxmlNode ol in item.Children)
            {
                switch(ol.Tag)
                {
                    case 280:
                    {
                        if(Children == null)
                            Children = new List<string>();
                        Children.Add(ol.Text);
                        break;
                    }
                }
            }
        }

        public ContactChildren()
        {
        }

        public WbxmlNode ToItem()
        {
            WbxmlNode item = new WbxmlNode(279);
            // A null list still produces an empty 279 element.
            if(Children != null)
            {
                foreach(var name in Children)
                {
                    WbxmlNode subItem = new WbxmlNode(280);
                    subItem.Text = name;
                    item.Add(subItem);
                }
            }
            return item;
        }

        /// <summary>
        /// Missing list sorts first, then fewer names first; equal counts are settled by comparing
        /// ordinally sorted copies, so the stored order never affects the result. Example:
        /// ["Tom","Ann"] equals ["Ann","Tom"].
        /// </summary>
        public int CompareTo(ContactChildren other)
        {
            if(Children == null && other.Children != null)
                return -1;
            if(Children != null && other.Children == null)
                return 1;
            if(Children != null && other.Children != null)
            {
                if(Children.Count < other.Children.Count)
                    return -1;
                if(Children.Count > other.Children.Count)
                    return 1;
                // Sorting copies leaves the stored list order untouched.
                string[] toc = Children.ToArray();
                string[] ooc = other.Children.ToArray();
                Array.Sort<string>(toc, StringComparer.Ordinal);
                Array.Sort<string>(ooc, StringComparer.Ordinal);
                for(int ii = 0; ii < toc.Length; ++ii)
                {
                    int stringComparison = String.Compare(toc[ii], ooc[ii], CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                    if(stringComparison < 0)
                        return -1;
                    if(stringComparison > 0)
                        return 1;
                }
            }
            return 0;
        }
    }
}
