/*
 * Converts a WBXML element holding category names into a list of strings and back, and orders two
 * instances by their contents. The parsing constructor collects the text of each tag 278 child;
 * ToItem rebuilds a tag 277 element with one 278 child per entry. CompareTo treats the lists as
 * unordered collections of names.
 */
using TalveLor;

namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal sealed class ContactCategories : IComparable<ContactCategories>
    {
        /// <summary>
        /// Stays null until a 278 child is seen, so an element without one leaves it null rather
        /// than empty; ToItem and CompareTo both handle the null case.
        /// </summary>
        internal List<string> Categories;

        internal ContactCategories(WbxmlNode item)
        {
            // Children with other tags are ignored; duplicate names are kept in document order.
            foreach(WbxmlNode ol in item.Children)
            {
                switch(ol.Tag)
                {
                    case 278:
                    {
                        if(Categories == null)
                            Categories = new List<string>();
                        Categories.Add(ol.Text);
                        break;
                    }
                }
            }
        }

        public ContactCategories()
        {
        }

        public WbxmlNode ToItem()
        {
            WbxmlNode item = new WbxmlNode(277);
            // A null list and an empty list both yield a bare 277 element.
            if(Categories != null)
            {
                foreach(var name in Categories)
                {
                    WbxmlNode subItem = new WbxmlNode(278);
                    subItem.Text = name;
                    item.Add(subItem);
                }
            }
            return item;
        }

        /// <summary>
        /// Null sorts before non-null, then the shorter list first, then sorted copies are compared
        /// ordinally entry by entry. Example: ["x"] vs ["a","b"] gives -1 on count alone, and
        /// ["b","a"] vs ["a","b"] gives 0.
        /// </summary>
        public int CompareTo(ContactCategories other)
        {
            if(Categories == null && other.Categories != null)
                return -1;
            if(Categories != null && other.Categories == null)
                return 1;
            if(Categories != null && other.Categories != null)
            {
                if(Categories.Count < other.Categories.Count)
                    return -1;
                if(Categories.Count > other.Categories.Count)
                    return 1;
                string[] toc = Categories.ToArray();
                string[] ooc = other.Categories.ToArray();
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
