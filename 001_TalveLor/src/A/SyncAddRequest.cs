/*
 * Reads one client add: ClientId, Class and Send take the child's text, and unknown tags are
 * ignored.
 */
using TalveLor;

namespace A {
  internal sealed class SyncAddRequest {

    internal string ClientId;
    internal WbxmlNode ApplicationData;
    internal string Class;
    internal string Send;

    internal SyncAddRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 12:
            this.ClientId = dIter.Text;
            break;
          case 29:
            // Keeps the whole child node, not its text, so the item data stays available as a
            // subtree.
            this.ApplicationData = dIter;
            break;
          case 16:
            this.Class = dIter.Text;
            break;
          case 5655:
            this.Send = dIter.Text;
            break;
        }
      }
    }
  }
}
