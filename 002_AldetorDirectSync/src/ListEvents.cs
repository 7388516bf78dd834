/*
 * Logs on to a MAPI profile through Redemption, opens one folder by store and folder entry IDs,
 * and prints one console line per appointment in it. ListCalendarEvents does the session work and
 * passes the folder's items to ListAllEvents, which formats each one with dump and dumpTime. The
 * session is logged off in a finally block whether the listing ends normally or throws.
 */
using System;

namespace Aldetor.DirectSync
{
	enum GetFolderResult { OK, TIMEOUT, ERROR, SKIPPED }

	internal class ListEvents
    {
		internal static void ListCalendarEvents(String requestedProfileName, String storeId, String folderId, Boolean skipUnwrap)
		{
			Redemption.RDOSession rdoSession = Interop.Redemption.RedemptionLoader.new_RDOSession();
			// Logon sits before the try, so if it throws, WaitAndLogOff is not reached.
			rdoSession.Logon(requestedProfileName, null, false, System.Type.Missing, System.Type.Missing, System.Type.Missing);
			try
			{
				Redemption.RDOStores stores = rdoSession.Stores;
				Redemption.RDOStore store = rdoSession.GetStoreFromID(storeId, System.Type.Missing);
				// With skipUnwrap the folder is opened directly in the store found by ID;
				// otherwise that store goes through ConfigReader.TryUnwrap along with the
				// session's store collection.
				Redemption.RDOStore readyToOpenStore = skipUnwrap ? store : ConfigReader.TryUnwrap(stores, store);
				Redemption.RDOFolder folder = readyToOpenStore.GetFolderFromID(folderId, System.Type.Missing);
				ListAllEvents(folder.Items);
			}
			finally
			{
				ConfigReader.WaitAndLogOff(rdoSession);
			}
		}

		static void ListAllEvents(Redemption.RDOItems items)
		{
			foreach (Object obItem in items)
			{
				// Items that are not appointments give null here and are skipped.
				Redemption.RDOAppointmentItem item = obItem as Redemption.RDOAppointmentItem;
				if (item != null)
				{
					String subject = '\'' + item.Subject + '\'';
					// A quoted subject shorter than 20 characters is padded with spaces to 20; for
					// example 'Lunch' is 7 characters and gets 13 spaces, while longer subjects
					// are left as they are.
					if (subject.Length < 20) subject = (subject + "                    ").Substring(0, 20); // pad to 20
					String allday = item.AllDayEvent ? "ALL DAY" : "       ";
					Redemption.RDOTimeZone tzStart = item.StartTimeZone;
					String tzStartId = tzStart == null ? "NO TZ" : tzStart.ID == null ? "NO TZ ID" : tzStart.ID;
					Redemption.RDOTimeZone tzEnd = item.EndTimeZone;
					String tzEndId = tzEnd == null ? "NO TZ" : tzEnd.ID == null ? "NO TZ ID" : tzEnd.ID;
					String tzs = tzStartId == tzEndId ? "TZ='" + tzStartId + "'" : "start TZ='" + tzStartId + "' end TZ='" + tzEndId + "'";
					DateTime startInStartTimeTZone = item.StartInStartTimeZone;
					DateTime startRegular = item.Start;
					DateTime endInEndTimeTZone = item.EndInEndTimeZone;
					DateTime endRegular = item.End;
					Console.WriteLine(allday + " " + subject + ": start: " + dump(startRegular, startInStartTimeTZone, tzStartId) + "; end: " + dump(endRegular, endInEndTimeTZone, tzEndId) + "; [[" + tzs + "]]");
				}
			}
		}

		static String dump(DateTime regualr, DateTime inTimeZone, String tzId)
		{
			String regStr = dumpTime(regualr);
			String tzStr = dumpTime(inTimeZone);
			// Both times are formatted the same way; if the strings match, only one is printed,
			// otherwise the time-zone version and its ID follow after BUT.
			return regStr == tzStr ? regStr : (regStr + " BUT " + tzStr + " in " + tzId);
		}

		static String dumpTime(DateTime dateTime)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(dateTime.ToString("yyyy-MM-dd"));
			// The time is omitted at exact midnight, and seconds appear only when nonzero, so
			// 09:30:00 prints as 09:30 and 09:30:15 stays 09:30:15.
			if(dateTime.Hour != 0 || dateTime.Minute != 0 || dateTime.Second != 0)
			{
				sb.Append(' ').Append(dateTime.Second != 0 ? dateTime.ToString("HH:mm:ss") : dateTime.ToString("HH:mm"));
			}
			if(dateTime.Kind == DateTimeKind.Utc)
			{
				sb.Append(" !UTC!");
			}
			else if(dateTime.Kind == DateTimeKind.Local)
			{
				sb.Append(" !LOCAL!");
			}
			else if(dateTime.Kind != DateTimeKind.Unspecified)
			{
				sb.Append(" !BAD DateTimeKind!");
			}
			return sb.ToString();
		}
	}
}
