/*
 * Reads CalendarAttendee entries from the children of a WbxmlNode whose tag is 1032, writes them
 * back under a node with tag 1031, and orders two such lists. A list built from a node and later
 * serialized with ToNode keeps its entries in their original order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalveLor;

namespace A
{
    internal sealed class TaggedItemList : IComparable<TaggedItemList>
    {
        #region Property
        internal List<CalendarAttendee> Items;
        #endregion

        #region Constructor
        internal TaggedItemList(WbxmlNode node)
        {
            foreach (WbxmlNode child in node.Children)
            {
                // Children with any other tag are skipped, so a node with no matching child leaves
                // Items null.
                if (child.Tag != 1032) { continue; }
                if (Items == null) { Items = new List<CalendarAttendee>(); }
                Items.Add(new CalendarAttendee(child));
            }
        }

        public TaggedItemList()
        {
        }
        #endregion

        #region Method
        public WbxmlNode ToNode()
        {
            WbxmlNode node = new WbxmlNode(1031);
            // A null Items list serializes as an empty 1031 node.
            if (Items != null)
            {
                foreach (CalendarAttendee item in Items)
                {
                    node.Add(item.ToElement());
                }
            }
            return node;
        }
        #endregion

        #region 인터페이스 메서드
        public int CompareTo(TaggedItemList other)
        {
            // Null sorts before non-null and two nulls are equal; for example, 2 entries against 3
            // returns -1 without comparing any entries.
            if (Items == null && other.Items != null) { return -1; }
            else if (Items != null && other.Items == null) { return 1; }
            else if (Items != null && other.Items != null)
            {
                if (Items.Count < other.Items.Count)
                {
                    return -1;
                }
                else if (Items.Count > other.Items.Count)
                {
                    return 1;
                }
                else
                {
                    // Sorting copies leaves both Items lists in their stored order, and makes the
                    // result independent of entry order.
                    CalendarAttendee[] dArray = Items.ToArray();
                    CalendarAttendee[] otherArray = other.Items.ToArray();

                    Array.Sort(dArray);
                    Array.Sort(otherArray);

                    for (int i = 0; i < dArray.Length; i++)
                    {
                        int result = dArray[i].CompareTo(otherArray[i]);
                        if (result < 0)
                        {
                            return -1;
                        }
                        else if (result > 0)
                        {
                            return 1;
                        }
                    }
                }
            }
            // Reached when both lists are null or every sorted pair compares equal.
            return 0;
        }
        #endregion
    }
}
