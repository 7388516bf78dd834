namespace Aldetor.DirectSync
{
	internal static class ConfigReader
	{
		/// <summary>
		/// The store to open: the one that the stores unwrap store to, else store itself.
		/// </summary>
		internal static Redemption.RDOStore TryUnwrap(Redemption.RDOStores stores, Redemption.RDOStore store)
		{
			return stores.UnwrapStore(store) ?? store;
		}

		internal static void WaitAndLogOff(Redemption.RDOSession session)
		{
			session.Logoff();
		}
	}
}
