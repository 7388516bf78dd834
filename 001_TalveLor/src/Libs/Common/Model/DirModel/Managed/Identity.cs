/*
 * Holds an identity record that a folder node carries under tag 4362. The constructor reads its
 * six scalar children by tag, and ToNode writes back each non-null one. Numbers are unsigned
 * 32-bit, parsed with uint.Parse and written with the invariant culture. IsEnabled is read as an
 * integer flag. CompareTo gives the order that Folder.CompareTo uses as its second key, after
 * OfficialPath.
 */
using System;
using System.Globalization;
using Libs.Common;
using Libs.Common.Model;
using TalveLor;

namespace Libs.Common.Model.DirModel.Managed
{
    internal sealed class Identity : IComparable<Identity>
    {
        /// <summary>
        /// Id, Revision and Increment are UInt32? and hold 0 to 4294967295.
        /// </summary>
        internal UInt32? Id;
        internal UInt32? Revision;
        internal Boolean? IsEnabled;
        internal String ComponentID;
        internal UInt32? Increment;
        internal String Comment;

        internal Identity(WbxmlNode d)
        {
            foreach (WbxmlNode node in d.Children)
            {
                switch (node.Tag)
                {
                    // uint.Parse throws OverflowException for "-1" or for values above 4294967295,
                    // and FormatException for non-digits. Null text leaves the field null.
                    case 4358: Id = (node.Text != null) ? uint.Parse(node.Text) : null; break;
                    case 4364: Revision = (node.Text != null) ? uint.Parse(node.Text) : null; break;
                    // Null text and any nonzero integer, such as "2" or "-1", give true. Only text
                    // that parses to 0 gives false, and non-integer text throws. Unlike the
                    // numeric cases, a present tag never leaves IsEnabled null.
                    case 4365: IsEnabled = (node.Text == null || int.Parse(node.Text) != 0) ? true : false; break;
                    case 4363: ComponentID = node.Text; break;
                    case 5137: Increment = (node.Text != null) ? uint.Parse(node.Text) : null; break;
                    case 4376: Comment = node.Text; break;
                }
            }

        }
        public Identity()
        {

        }
        public WbxmlNode ToNode()
        {
            // Tag 4362 is the one Folder's constructor dispatches to this type.
            WbxmlNode d = new WbxmlNode(4362);
            if (this.Id != null)
            { WbxmlNode _ = new WbxmlNode(4358); _.Text = this.Id.Value.ToString(CultureInfo.InvariantCulture); d.Add(_); }
            if (this.Revision != null)
            { WbxmlNode _ = new WbxmlNode(4364); _.Text = this.Revision.Value.ToString(CultureInfo.InvariantCulture); d.Add(_); }
            if (this.IsEnabled != null)
            { WbxmlNode _ = new WbxmlNode(4365); _.Text = this.IsEnabled.Value ? AR.A(42) : AR.A(39); d.Add(_); }
            if (this.ComponentID != null)
            { WbxmlNode _ = new WbxmlNode(4363); _.Text = this.ComponentID; d.Add(_); }
            if (this.Increment != null)
            { WbxmlNode _ = new WbxmlNode(5137); _.Text = this.Increment.Value.ToString(CultureInfo.InvariantCulture); d.Add(_); }
            if (this.Comment != null)
            { WbxmlNode _ = new WbxmlNode(4376); _.Text = this.Comment; d.Add(_); }

            return d;
        }

        /// <summary>
        /// Uses the same scheme as Folder.CompareTo: fields in declaration order, null first, the
        /// first difference decides, and the result is -1, 0 or 1.
        /// </summary>
        public int CompareTo(Identity other)
        {
            if (this.Id == null && other.Id != null) { return -1; }
            if (this.Id != null && other.Id == null) { return 1; }
            if (this.Id != null && other.Id != null)
            {
                if (this.Id < other.Id) { return -1; }
                else if (this.Id > other.Id) { return 1; }
            }

            if (this.Revision == null && other.Revision != null) { return -1; }
            if (this.Revision != null && other.Revision == null) { return 1; }
            if (this.Revision != null && other.Revision != null)
            {
                if (this.Revision < other.Revision) { return -1; }
                else if (this.Revision > other.Revision) { return 1; }
            }

            if (!this.IsEnabled.HasValue && other.IsEnabled.HasValue) { return -1; }
            if (this.IsEnabled.HasValue && !other.IsEnabled.HasValue) { return 1; }
            if (this.IsEnabled.HasValue && other.IsEnabled.HasValue)
            {
                // false sorts before true.
                if (this.IsEnabled.Value == false && other.IsEnabled.Value == true) { return -1; }
                if (this.IsEnabled.Value == true && other.IsEnabled.Value == false) { return 1; }
            }

            if (this.ComponentID == null && other.ComponentID != null) { return -1; }
            if (this.ComponentID != null && other.ComponentID == null) { return 1; }
            if (this.ComponentID != null && other.ComponentID != null)
            {
                int result = String.Compare(this.ComponentID, other.ComponentID, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.Increment == null && other.Increment != null) { return -1; }
            if (this.Increment != null && other.Increment == null) { return 1; }
            if (this.Increment != null && other.Increment != null)
            {
                if (this.Increment < other.Increment) { return -1; }
                else if (this.Increment > other.Increment) { return 1; }
            }

            if (this.Comment == null && other.Comment != null) { return -1; }
            if (this.Comment != null && other.Comment == null) { return 1; }
            if (this.Comment != null && other.Comment != null)
            {
                int result = String.Compare(this.Comment, other.Comment, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            // Two identities that are equal here also compare equal inside Folder.CompareTo, which
            // then moves on to Settings.
            return 0;
        }
    }
}
