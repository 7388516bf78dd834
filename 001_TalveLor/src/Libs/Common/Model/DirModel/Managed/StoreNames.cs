using System;
using System.Collections.Generic;

namespace Libs.Common.Model.DirModel.Managed
{
    // As J, in the folder store (Data).
    internal sealed partial class Folder
    {
        internal String ad { get => this.OfficialPath; set => this.OfficialPath = value; }
        internal Identity ae { get => this.Identity; set => this.Identity = value; }
        internal Settings af { get => this.Settings; set => this.Settings = value; }
        internal Byte? ag { get => this.CompilePF; set => this.CompilePF = value; }
        internal String ah { get => this.GenericPathType; set => this.GenericPathType = value; }
        internal String D { get => this.SyncToRDevUUID; set => this.SyncToRDevUUID = value; }
        internal Byte? ai { get => this.SharingStatus; set => this.SharingStatus = value; }
        internal M aj { get => this.Options; set => this.Options = value; }
        internal Byte? ak { get => this.FSWatcherChangeTypes; set => this.FSWatcherChangeTypes = value; }
        internal String E { get => this.SyncToLocalPath; set => this.SyncToLocalPath = value; }
        internal Byte? al { get => this.SyncStatus; set => this.SyncStatus = value; }
        internal String F { get => this.LoginUsername; set => this.LoginUsername = value; }
        internal String G { get => this.NewOfficialPath; set => this.NewOfficialPath = value; }
        internal String H { get => this.ParentFolderPath; set => this.ParentFolderPath = value; }
    }

    // As K, in the folder store (Data).
    internal sealed partial class Identity
    {
        internal UInt32? am { get => this.Id; set => this.Id = value; }
        internal UInt32? C { get => this.Revision; set => this.Revision = value; }
        internal Boolean? an { get => this.IsEnabled; set => this.IsEnabled = value; }
        internal String ao { get => this.ComponentID; set => this.ComponentID = value; }
        internal UInt32? D { get => this.Increment; set => this.Increment = value; }
        internal String ap { get => this.Comment; set => this.Comment = value; }
    }

    // As L, in the folder store (Data).
    internal sealed partial class Settings
    {
        internal List<String> aq { get => this.Paths; set => this.Paths = value; }
    }
}
