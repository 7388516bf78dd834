/*
 * Reads class, filter type and item limit from an options node, skipping other tags; a repeated
 * tag overwrites its earlier value.
 */
using System;
using TalveLor;

namespace A {
  internal sealed class GetItemEstimateOptionsRequest {

    internal string Class;
    internal uint? FilterType;
    internal uint? MaxItems;

    internal GetItemEstimateOptionsRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 16:
            this.Class = dIter.Text;
            break;
          case 24:
            // Text that is non-numeric or outside the uint range makes UInt32.Parse throw out of
            // the constructor.
            this.FilterType = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
          case 40:
            this.MaxItems = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
        }
      }
    }
  }
}
