/*
 * Reads one client change: ServerId, InstanceId and Send come from child text, and ApplicationData
 * is kept as the whole child node so its subtree can be read later.
 */
using TalveLor;

namespace A {
  internal sealed class SyncChangeRequest {

    internal string ServerId;
    internal WbxmlNode ApplicationData;
    internal string InstanceId;
    internal string Send;

    internal SyncChangeRequest(WbxmlNode d) {

      // When a tag repeats, the last child with that tag wins.
      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 13:
            this.ServerId = dIter.Text;
            break;
          case 29:
            this.ApplicationData = dIter;
            break;
          case 4397:
            this.InstanceId = dIter.Text;
            break;
          case 5655:
            this.Send = dIter.Text;
            break;
        }
      }
    }
  }
}
