/*
 * Holds plain data describing a MAPI setup: a flat summary of versions and profile names, and a
 * tree in which a configuration owns profiles, each profile owns data stores, and each store owns
 * folders. The classes only carry values that other code fills and reads. Each list starts empty
 * and is non-null until a caller assigns another list through a setter. Many string fields start
 * with readable text that stays until a value is assigned, so output built from an unset field
 * shows that text rather than null.
 */
namespace Aldetor.DirectSync
{
	internal class MAPIConfigSummary
	{
		private string outlookVersion;
		private string libraryVersion;
		/// <summary>
		/// Created with the object and exposed without a setter, so callers add names to this same
		/// list rather than replacing it.
		/// </summary>
		private System.Collections.Generic.List<string> allProfileNames = new System.Collections.Generic.List<string>();
		private string sessionProfileName;
		private string defaultProfileName;

		internal string OutlookVersion
		{
			get { return this.outlookVersion; }
			set { this.outlookVersion = value; }
		}

		internal string LibraryVersion
		{
			get { return this.libraryVersion; }
			set { this.libraryVersion = value; }
		}

		internal System.Collections.Generic.List<string> AllProfileNames
		{
			get { return this.allProfileNames; }
		}

		internal string SessionProfileName
		{
			get { return this.sessionProfileName; }
			set { this.sessionProfileName = value; }
		}

		internal string DefaultProfileName
		{
			get { return this.defaultProfileName; }
			set { this.defaultProfileName = value; }
		}
	}


	internal class MAPIConfig
	{
		public System.Collections.Generic.List<Profile> Profiles
		{
			get { return this.profiles; }
		}

		public string OutlookVersion
		{
			get { return this.outlookVersion; }
			set { this.outlookVersion = value; }
		}

		private System.Collections.Generic.List<Profile> profiles = new System.Collections.Generic.List<Profile>();
		/// <summary>
		/// Stays as this text until OutlookVersion is assigned.
		/// </summary>
		private string outlookVersion = "unknown Outlook version";

		internal class Profile
		{
			public string Name
			{
				get { return this.name; }
				set { this.name = value; }
			}

			public IsDefault Default
			{
				get { return this.deflt; }
				set { this.deflt = value; }
			}

			public System.Collections.Generic.List<DataStore> DataStores
			{
				get { return this.dataStores; }
				set { this.dataStores = value; }
			}


			private string name = "could not determine Outlook profile name";
			private System.Collections.Generic.List<DataStore> dataStores = new System.Collections.Generic.List<DataStore>();
			private IsDefault deflt;
		}

		internal class DataStore
		{
			public string Error
			{
				get { return this.error; }
				set { this.error = value; }
			}

			public string Name
			{
				get { return this.name; }
				set { this.name = value; }
			}

			public string EntryID
			{
				get { return this.storeEntryId; }
				set { this.storeEntryId = value; }
			}

			public IsDefault Default
			{
				get { return this.deflt; }
				set { this.deflt = value; }
			}

			public string Kind
			{
				get { return this.kind; }
				set { this.kind = value; }
			}

			public string PstOstFile
			{
				get { return this.pstOstFile; }
				set { this.pstOstFile = value; }
			}

			public System.Collections.Generic.List<FolderInfo> Folders
			{
				get { return this.folders; }
				set { this.folders = value; }
			}

			/// <summary>
			/// Starts empty, unlike the other strings here, which start with descriptive text; an
			/// empty Error means no message has been stored for this store.
			/// </summary>
			private string error = "";
			private string name = "could not determine account name";
			private string storeEntryId = "could not determine wntry ID";
			private string kind = "unknown type";
			private string pstOstFile = "";
			/// <summary>
			/// Folders and DataStores have setters, so a caller may replace the list; the initial
			/// list only guarantees a non-null value before that.
			/// </summary>
			System.Collections.Generic.List<FolderInfo> folders = new System.Collections.Generic.List<FolderInfo>();
			private IsDefault deflt;
		}

		internal class FolderInfo
		{
			public string Name
			{
				get { return this.name; }
				set { this.name = value; }
			}

			public int NumItems
			{
				get { return this.numItems; }
				set { this.numItems = value; }
			}

			public int DefaultItemType
			{
				get { return this.defaultItemType; }
				set { this.defaultItemType = value; }
			}

			public string EntryID
			{
				get { return this.entryId; }
				set { this.entryId = value; }
			}

			public IsDefault Default
			{
				get { return this.deflt; }
				set { this.deflt = value; }
			}

			public System.Collections.Generic.List<string> Categories
			{
				get { return this.categories; }
				set { this.categories = value; }
			}

			/// <summary>
			/// True only for the four values 1, 2, 3 and 5; for example 4 returns false, and so
			/// does 0, the value of a field that was never set.
			/// </summary>
			internal bool IsSupportedItemType
			{
				get
				{
					return this.defaultItemType == 1
						|| this.defaultItemType == 2
						|| this.defaultItemType == 3
						|| this.defaultItemType == 5
						;
				}
			}

			private string name;
			private int numItems;
			private int defaultItemType;
			private string entryId;
			private IsDefault deflt;
			private System.Collections.Generic.List<string> categories = new System.Collections.Generic.List<string>();
		}
	}
}
