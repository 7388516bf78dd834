/*
 * Reads the children tagged 1043 of a WBXML node into a list of SrsItem entries, writes the list
 * back under a new node tagged 1044, and orders collections first by whether they have a list,
 * then by entry count, then by sorted contents.
 */
using System;

namespace TalveLor.Utility.Messages {

    internal sealed class EntryCollection : IComparable<EntryCollection>{

        internal System.Collections.Generic.List<A.SrsItem> Entries { get; set; }

        #region - Constructors -
        // Message
        internal EntryCollection(WbxmlNode message) {
            // Entries stays null when no child matches, so ToMessage and CompareTo must handle a
            // null list.
            foreach (var child in message.Children) {
                if (child.Tag == 1043) {
                    if (this.Entries == null) {
                        this.Entries = new System.Collections.Generic.List<A.SrsItem>();
                    }
                    this.Entries.Add(new A.SrsItem(child));
                }
            }
        }

        public EntryCollection() {

        }
        #endregion

        public WbxmlNode ToMessage() {

            WbxmlNode message = new WbxmlNode(1044);
            // A null list yields a node tagged 1044 with no children.
            if (this.Entries != null) {
                foreach (var entry in this.Entries) {
                    message.Add(entry.ToNode());
                }
            }
            return message;
        }

        

        public int CompareTo(EntryCollection other) {
            // A collection with no list sorts before one with a list, even an empty list.
            if (this.Entries == null && other.Entries != null) {
                return -1;
            }
            if (this.Entries != null && other.Entries == null) {
                return 1;
            }

            if (this.Entries != null && other.Entries != null) {
                if (this.Entries.Count < other.Entries.Count) return -1;
                else if (this.Entries.Count > other.Entries.Count) return 1;
                else {
                    // Sorting array copies makes the comparison ignore entry order without
                    // reordering the stored lists, so [b, a] and [a, b] compare equal.
                    A.SrsItem[] otherArray = other.Entries.ToArray();
                    A.SrsItem[] thisArray = this.Entries.ToArray();
                    Array.Sort(thisArray);
                    Array.Sort(otherArray);

                    for (int count = 0; count < thisArray.Length; count++) {
                        int tempResult = thisArray[count].CompareTo(otherArray[count]);
                        if (tempResult < 0) return -1;
                        else if (tempResult > 0) return 1;
                    }

                }
            }

            return 0;

        }
    }
}
