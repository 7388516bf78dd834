/*
 * Builds the changes element: an optional Count child first, then every add, every delete and
 * every update node in list order, grouped by kind.
 */
using System.Collections.Generic;
using System.Globalization;
using TalveLor;

namespace A {
  internal sealed class FolderSyncChanges {

    internal uint? Count;
    internal List<FolderSyncAdd> Adds;
    internal List<FolderSyncDelete> Deletes;
    internal List<FolderSyncUpdate> Updates;

    public FolderSyncChanges() {

    }

    public WbxmlNode ToNode() {

      WbxmlNode d = new WbxmlNode(1806);
      // Count is written as the caller set it and is not derived from the three lists.
      if (this.Count.HasValue) {
        WbxmlNode dd = new WbxmlNode(1815);
        dd.Text = this.Count.Value.ToString(CultureInfo.InvariantCulture);
        d.Add(dd);
      }
      // A null list is skipped, with the same result as an empty one.
      if (this.Adds != null) {
        foreach (FolderSyncAdd ueIter in this.Adds) {
          d.Add(ueIter.ToNode());
        }
      }
      if (this.Deletes != null) {
        foreach (FolderSyncDelete veIter in this.Deletes) {
          d.Add(veIter.ToNode());
        }
      }
      if (this.Updates != null) {
        foreach (FolderSyncUpdate weIter in this.Updates) {
          d.Add(weIter.ToNode());
        }
      }
      return d;
    }
  }
}
