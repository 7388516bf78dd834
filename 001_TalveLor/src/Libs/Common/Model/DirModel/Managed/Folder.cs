/*
 * Maps a folder record between a tree of tagged nodes and nullable fields, and hands the nested
 * Identity, Settings and Options parts to those types' own node constructors, ToNode and
 * CompareTo. A null field means the tag was absent. The constructor leaves such a field null,
 * ToNode omits it, and CompareTo sorts it before any value, so absent and present values stay
 * distinct through a round trip. Input child order does not matter because each child is
 * dispatched on its tag alone. CompareWith lets callers that hold the general interface reach the
 * typed comparison.
 */
using System;
using System.Globalization;
using Libs.Common;
using Libs.Common.Model;
using Libs.Common.Model.DirModel;
using TalveLor;

namespace Libs.Common.Model.DirModel.Managed
{
    /// <summary>
    /// Synced folder record. It is read from a node by numeric tag, written back by ToNode(), and
    /// ordered field by field in CompareTo.
    /// </summary>
    internal sealed class Folder : A.IApplicationData, IComparable<Folder>
    {
        /// <summary>
        /// Each field is nullable so a missing child tag can be told apart from a present value. A
        /// null is skipped by ToNode and sorts first in CompareTo.
        /// </summary>
        internal String OfficialPath;
        internal Identity Identity;
        internal Settings Settings;
        /// <summary>
        /// The Byte? fields (CompilePF, SharingStatus, FSWatcherChangeTypes, SyncStatus) hold only
        /// 0 to 255, and they compare numerically rather than as text.
        /// </summary>
        internal Byte? CompilePF;
        internal String GenericPathType;
        internal String SyncToRDevUUID;
        internal Byte? SharingStatus;
        /// <summary>
        /// Built from the 2319 child by its own constructor. ToNode appends whatever node
        /// Options.ToNode produces, and CompareTo defers to Options.CompareTo.
        /// </summary>
        internal A.TaskRecurrence Options;
        internal Byte? FSWatcherChangeTypes;
        internal String SyncToLocalPath;
        internal Byte? SyncStatus;
        internal String LoginUsername;
        internal String NewOfficialPath;
        internal String ParentFolderPath;

        /// <summary>
        /// Reads only the direct children of d. Nested content reaches Identity, Settings and
        /// Options because each receives its whole child node. If a tag appears twice, the later
        /// child's value is kept, and a tag with no case is ignored.
        /// </summary>
        internal Folder(WbxmlNode d)
        {
            foreach (WbxmlNode node in d.Children)
            {
                switch (node.Tag)
                {
                    // These tags are matched and dropped, which has the same outcome as having no
                    // case, so their content is lost in a read-then-ToNode round trip. 2313 is the
                    // tag Settings reads as a path, so a 2313 directly under the folder is not
                    // treated as one.
                    case 2313:
                    case 2320:
                    case 2321:
                    case 2322:
                    case 2323:
                    case 2324:
                    case 2325:
                    case 2326:
                    case 2327:
                    case 2328:
                    case 2329:
                    case 2330: break;
                    // Text is stored exactly as given, null included. No string field is trimmed
                    // or validated.
                    case 2336: this.OfficialPath = node.Text; break;
                    // Identity.ToNode() emits a node tagged 4362, so a written Folder rebuilds its
                    // Identity through this case.
                    case 4362: this.Identity = new Model.DirModel.Managed.Identity(node); break;
                    // Settings.ToNode() emits a node tagged 2312, matching this case on read.
                    case 2312: this.Settings = new Model.DirModel.Managed.Settings(node); break;
                    // byte.Parse uses the current culture. It throws FormatException on text such
                    // as "x" and OverflowException on "300". A child with null text gives null,
                    // not 0.
                    case 2314: this.CompilePF = (node.Text != null) ? byte.Parse(node.Text) : null; break;
                    case 2315: this.GenericPathType = node.Text; break;
                    case 2316: this.SyncToRDevUUID = node.Text; break;
                    case 2318: this.SharingStatus = (node.Text != null) ? byte.Parse(node.Text) : null; break;
                    case 2319: this.Options = new A.TaskRecurrence(node); break;
                    case 2331: this.FSWatcherChangeTypes = (node.Text != null) ? byte.Parse(node.Text) : null; break;
                    case 2332: this.SyncToLocalPath = node.Text; break;
                    case 2333: this.SyncStatus = (node.Text != null) ? byte.Parse(node.Text) : null; break;
                    case 2334: this.LoginUsername = node.Text; break;
                    case 2317: this.NewOfficialPath = node.Text; break;
                    case 2335: this.ParentFolderPath = node.Text; break;
                }
            }
        }
        /// <summary>
        /// All fields start null, and ToNode() then emits only the empty container node.
        /// </summary>
        public Folder()
        {

        }
        public WbxmlNode ToNode()
        {
            // Tag 29 is only written here, since the node constructor never checks its argument's
            // tag. Children are appended in this order rather than in declaration order. The
            // constructor above reads by tag alone, so reordering these blocks does not change a
            // round trip through it.
            WbxmlNode d = new WbxmlNode(29);
            if (this.Identity != null) { d.Add(this.Identity.ToNode()); }
            if (this.OfficialPath != null)
            { WbxmlNode _ = new WbxmlNode(2336); _.Text = this.OfficialPath; d.Add(_); }
            if (this.SharingStatus != null)
            { WbxmlNode _ = new WbxmlNode(2318); _.Text = this.SharingStatus.Value.ToString(CultureInfo.InvariantCulture); d.Add(_); }
            // A Settings whose Paths is null still emits an empty 2312 node. It therefore reads
            // back as a Settings object with null Paths, not as a null Settings.
            if (this.Settings != null) { d.Add(this.Settings.ToNode()); }
            if (this.ParentFolderPath != null)
            { WbxmlNode _ = new WbxmlNode(2335); _.Text = this.ParentFolderPath; d.Add(_); }
            if (this.LoginUsername != null)
            { WbxmlNode _ = new WbxmlNode(2334); _.Text = this.LoginUsername; d.Add(_); }
            if (this.NewOfficialPath != null)
            { WbxmlNode _ = new WbxmlNode(2317); _.Text = this.NewOfficialPath; d.Add(_); }
            if (this.SyncToRDevUUID != null)
            { WbxmlNode _ = new WbxmlNode(2316); _.Text = this.SyncToRDevUUID; d.Add(_); }
            if (this.Options != null) { d.Add(this.Options.ToNode()); }
            if (this.CompilePF != null)
            { WbxmlNode _ = new WbxmlNode(2314); _.Text = this.CompilePF.Value.ToString(CultureInfo.InvariantCulture); d.Add(_); }
            if (this.GenericPathType != null)
            { WbxmlNode _ = new WbxmlNode(2315); _.Text = this.GenericPathType; d.Add(_); }
            if (this.SyncStatus != null)
            { WbxmlNode _ = new WbxmlNode(2333); _.Text = this.SyncStatus.Value.ToString(CultureInfo.InvariantCulture); d.Add(_); }
            if (this.SyncToLocalPath != null)
            { WbxmlNode _ = new WbxmlNode(2332); _.Text = this.SyncToLocalPath; d.Add(_); }
            if (this.FSWatcherChangeTypes != null)
            { WbxmlNode _ = new WbxmlNode(2331); _.Text = this.FSWatcherChangeTypes.Value.ToString(CultureInfo.InvariantCulture); d.Add(_); }

            return d;
        }

        /// <summary>
        /// The argument must be a non-null Folder: another IApplicationData type fails the cast,
        /// and null fails on the first field access in CompareTo.
        /// </summary>
        public int CompareWith(A.IApplicationData d)
        {
            return this.CompareTo((Folder)d);
        }

        /// <summary>
        /// Compares fields in declaration order and returns at the first difference, so
        /// OfficialPath dominates: "/a" with SyncStatus 9 sorts before "/b" with SyncStatus 0.
        /// Every field puts null before any value. Results, including those from nested CompareTo
        /// calls, are reduced to -1, 0 or 1. other must not be null.
        /// </summary>
        public int CompareTo(Model.DirModel.Managed.Folder other)
        {
            if (this.OfficialPath == null && other.OfficialPath != null) { return -1; }
            if (this.OfficialPath != null && other.OfficialPath == null) { return 1; }
            if (this.OfficialPath != null && other.OfficialPath != null)
            {
                // CompareOptions.Ordinal compares UTF-16 code units and ignores the culture
                // argument. So "B" (0x42) sorts before "a" (0x61), and case matters.
                int result = String.Compare(this.OfficialPath, other.OfficialPath, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            // Identity and Settings go through their own CompareTo only when both sides are
            // present. Otherwise the null side sorts first.
            if (this.Identity == null && other.Identity != null) { return -1; }
            if (this.Identity != null && other.Identity == null) { return 1; }
            if (this.Identity != null && other.Identity != null)
            {
                int result = this.Identity.CompareTo(other.Identity);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.Settings == null && other.Settings != null) { return -1; }
            if (this.Settings != null && other.Settings == null) { return 1; }
            if (this.Settings != null && other.Settings != null)
            {
                int result = this.Settings.CompareTo(other.Settings);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.CompilePF == null && other.CompilePF != null) { return -1; }
            if (this.CompilePF != null && other.CompilePF == null) { return 1; }
            if (this.CompilePF != null && other.CompilePF != null)
            {
                // Both sides hold values here, so the lifted < and > compare the bytes
                // numerically: 2 sorts before 10.
                if (this.CompilePF < other.CompilePF) { return -1; }
                else if (this.CompilePF > other.CompilePF) { return 1; }
            }

            if (this.GenericPathType == null && other.GenericPathType != null) { return -1; }
            if (this.GenericPathType != null && other.GenericPathType == null) { return 1; }
            if (this.GenericPathType != null && other.GenericPathType != null)
            {
                int result = String.Compare(this.GenericPathType, other.GenericPathType, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.SyncToRDevUUID == null && other.SyncToRDevUUID != null) { return -1; }
            if (this.SyncToRDevUUID != null && other.SyncToRDevUUID == null) { return 1; }
            if (this.SyncToRDevUUID != null && other.SyncToRDevUUID != null)
            {
                int result = String.Compare(this.SyncToRDevUUID, other.SyncToRDevUUID, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.SharingStatus == null && other.SharingStatus != null) { return -1; }
            if (this.SharingStatus != null && other.SharingStatus == null) { return 1; }
            if (this.SharingStatus != null && other.SharingStatus != null)
            {
                if (this.SharingStatus < other.SharingStatus) { return -1; }
                else if (this.SharingStatus > other.SharingStatus) { return 1; }
            }

            if (this.Options == null && other.Options != null) { return -1; }
            if (this.Options != null && other.Options == null) { return 1; }
            if (this.Options != null && other.Options != null)
            {
                int result = this.Options.CompareTo(other.Options);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.FSWatcherChangeTypes == null && other.FSWatcherChangeTypes != null) { return -1; }
            if (this.FSWatcherChangeTypes != null && other.FSWatcherChangeTypes == null) { return 1; }
            if (this.FSWatcherChangeTypes != null && other.FSWatcherChangeTypes != null)
            {
                if (this.FSWatcherChangeTypes < other.FSWatcherChangeTypes) { return -1; }
                else if (this.FSWatcherChangeTypes > other.FSWatcherChangeTypes) { return 1; }
            }

            if (this.SyncToLocalPath == null && other.SyncToLocalPath != null) { return -1; }
            if (this.SyncToLocalPath != null && other.SyncToLocalPath == null) { return 1; }
            if (this.SyncToLocalPath != null && other.SyncToLocalPath != null)
            {
                int result = String.Compare(this.SyncToLocalPath, other.SyncToLocalPath, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.SyncStatus == null && other.SyncStatus != null) { return -1; }
            if (this.SyncStatus != null && other.SyncStatus == null) { return 1; }
            if (this.SyncStatus != null && other.SyncStatus != null)
            {
                if (this.SyncStatus < other.SyncStatus) { return -1; }
                else if (this.SyncStatus > other.SyncStatus) { return 1; }
            }

            if (this.LoginUsername == null && other.LoginUsername != null) { return -1; }
            if (this.LoginUsername != null && other.LoginUsername == null) { return 1; }
            if (this.LoginUsername != null && other.LoginUsername != null)
            {
                int result = String.Compare(this.LoginUsername, other.LoginUsername, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            if (this.NewOfficialPath == null && other.NewOfficialPath != null) { return -1; }
            if (this.NewOfficialPath != null && other.NewOfficialPath == null) { return 1; }
            if (this.NewOfficialPath != null && other.NewOfficialPath != null)
            {
                int result = String.Compare(this.NewOfficialPath, other.NewOfficialPath, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            // ParentFolderPath is the last key, so it decides only between records that are equal
            // in every other field.
            if (this.ParentFolderPath == null && other.ParentFolderPath != null) { return -1; }
            if (this.ParentFolderPath != null && other.ParentFolderPath == null) { return 1; }
            if (this.ParentFolderPath != null && other.ParentFolderPath != null)
            {
                int result = String.Compare(this.ParentFolderPath, other.ParentFolderPath, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
                if (result < 0) { return -1; }
                else if (result > 0) { return 1; }
            }

            // Zero means every compared field matches, with two nulls counting as equal. Tags
            // dropped by the constructor play no part.
            return 0;
        }

    }
}
