/*
 * Reads ServerId and InstanceId of one client delete from child text by tag. Both stay null when
 * absent, and other children are ignored.
 */
using TalveLor;

namespace A {
  internal sealed class SyncDeleteRequest {

    internal string ServerId;
    internal string InstanceId;

    internal SyncDeleteRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 13:
            this.ServerId = dIter.Text;
            break;
          case 4397:
            this.InstanceId = dIter.Text;
            break;
        }
      }
    }
  }
}
