namespace A
{
    /// <summary>
    /// One row read back from a store, with its record.
    /// </summary>
    internal sealed class ManifestEntry
    {
        internal long ModTime;
        internal string EntryId;
        internal string ActionIfKnown;
        internal long IdIfKnown;
        internal IApplicationData appData;
    }
}
