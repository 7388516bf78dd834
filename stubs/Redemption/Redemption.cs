// Stand-in for the Redemption COM library, which can't be had here: only the members that
// DirectSync calls, working on files instead of a mail profile.
// A profile is a folder named like the profile, inside the folder that the environment variable
// REDEMPTION_PROFILES points at. Each store is a folder of the profile named by its entry ID; a
// store whose folder holds a file "unwraps-to" unwraps to the store whose entry ID that file
// holds. Each mail folder is a folder of its store named by its entry ID, and each item is a
// *.item file in it, of Key=Value lines: Class (IPM.Appointment for an appointment), Subject,
// AllDayEvent (true or false), Start and End (wall-clock times in their zone), StartTimeZone and
// EndTimeZone (time zone IDs; without one, the time is local).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Interop.Redemption
{
    internal static class RedemptionLoader
    {
        internal static global::Redemption.RDOSession new_RDOSession()
        {
            return new global::Redemption.RDOSession();
        }
    }
}

namespace Redemption
{
    internal class RDOSession
    {
        private string profileFolder;

        public RDOStores Stores
        {
            get { return new RDOStores(this); }
        }

        public void Logon(object ProfileName, object Password, object ShowDialog, object NewSession, object ParentWindowHandle, object NoMailSystem)
        {
            string root = Environment.GetEnvironmentVariable("REDEMPTION_PROFILES") ?? "";
            string folder = Path.Combine(root, (string)ProfileName);
            if (!Directory.Exists(folder))
            {
                throw new COMException("No profile '" + ProfileName + "' in '" + root + "'");
            }
            this.profileFolder = folder;
        }

        public void Logoff()
        {
            this.profileFolder = null;
        }

        public RDOStore GetStoreFromID(string StoreID, object Flags)
        {
            if (this.profileFolder == null)
            {
                throw new COMException("Not logged on");
            }
            return new RDOStore(RDOStore.EntryFolder(this.profileFolder, StoreID, "store"));
        }
    }

    internal class RDOStores
    {
        private readonly RDOSession session;

        internal RDOStores(RDOSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// The store that store unwraps to, or null when it isn't a wrapper.
        /// </summary>
        public RDOStore UnwrapStore(RDOStore store)
        {
            string link = Path.Combine(store.Folder, "unwraps-to");
            return File.Exists(link) ? this.session.GetStoreFromID(File.ReadAllText(link).Trim(), Type.Missing) : null;
        }
    }

    internal class RDOStore
    {
        internal readonly string Folder;

        internal RDOStore(string folder)
        {
            this.Folder = folder;
        }

        public RDOFolder GetFolderFromID(string EntryIDFolder, object Flags)
        {
            return new RDOFolder(EntryFolder(this.Folder, EntryIDFolder, "folder"));
        }

        /// <summary>
        /// The folder that an entry ID names inside parent; an ID that names none is refused.
        /// </summary>
        internal static string EntryFolder(string parent, string entryId, string kind)
        {
            string folder = Path.Combine(parent, entryId);
            if (entryId.Length == 0 || !Directory.Exists(folder))
            {
                throw new COMException("No " + kind + " with entry ID '" + entryId + "'");
            }
            return folder;
        }
    }

    internal class RDOFolder
    {
        private readonly string folder;

        internal RDOFolder(string folder)
        {
            this.folder = folder;
        }

        public RDOItems Items
        {
            get { return new RDOItems(this.folder); }
        }
    }

    /// <summary>
    /// The folder's items in file name order: an appointment for each item of class
    /// IPM.Appointment, a plain mail item for any other.
    /// </summary>
    internal class RDOItems : IEnumerable
    {
        private readonly string folder;

        internal RDOItems(string folder)
        {
            this.folder = folder;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (string file in Directory.GetFiles(this.folder, "*.item").OrderBy(name => name, StringComparer.Ordinal))
            {
                var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string line in File.ReadAllLines(file))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        fields[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
                string itemClass;
                fields.TryGetValue("Class", out itemClass);
                yield return itemClass == "IPM.Appointment" ? new RDOAppointmentItem(fields) : new RDOMail();
            }
        }
    }

    internal class RDOMail
    {
    }

    internal class RDOAppointmentItem : RDOMail
    {
        private readonly Dictionary<string, string> fields;

        internal RDOAppointmentItem(Dictionary<string, string> fields)
        {
            this.fields = fields;
        }

        public string Subject
        {
            get { string subject; return this.fields.TryGetValue("Subject", out subject) ? subject : ""; }
        }

        public bool AllDayEvent
        {
            get { string allDay; return this.fields.TryGetValue("AllDayEvent", out allDay) && bool.Parse(allDay); }
        }

        public RDOTimeZone StartTimeZone
        {
            get { return this.Zone("StartTimeZone"); }
        }

        public RDOTimeZone EndTimeZone
        {
            get { return this.Zone("EndTimeZone"); }
        }

        public DateTime StartInStartTimeZone
        {
            get { return this.Time("Start"); }
        }

        public DateTime EndInEndTimeZone
        {
            get { return this.Time("End"); }
        }

        /// <summary>
        /// The start in local time, turned from the start's own zone.
        /// </summary>
        public DateTime Start
        {
            get { return ToLocal(this.StartInStartTimeZone, this.StartTimeZone); }
        }

        public DateTime End
        {
            get { return ToLocal(this.EndInEndTimeZone, this.EndTimeZone); }
        }

        private RDOTimeZone Zone(string key)
        {
            string id;
            return this.fields.TryGetValue(key, out id) && id.Length > 0 ? new RDOTimeZone(TimeZoneInfo.FindSystemTimeZoneById(id)) : null;
        }

        private DateTime Time(string key)
        {
            return DateTime.Parse(this.fields[key], CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        private static DateTime ToLocal(DateTime time, RDOTimeZone zone)
        {
            return zone == null ? time : DateTime.SpecifyKind(TimeZoneInfo.ConvertTime(time, zone.Zone, TimeZoneInfo.Local), DateTimeKind.Unspecified);
        }
    }

    internal class RDOTimeZone
    {
        internal readonly TimeZoneInfo Zone;

        internal RDOTimeZone(TimeZoneInfo zone)
        {
            this.Zone = zone;
        }

        public string ID
        {
            get { return this.Zone.Id; }
        }
    }
}
