/*
 * Parses one collection entry of an estimate request from a node's children. Options is parsed by
 * GetItemEstimateOptionsRequest, and FilterType can arrive both here and inside Options, each kept
 * in its own field.
 */
using System;
using TalveLor;

namespace A {
  internal sealed class GetItemEstimateCollectionRequest {

    internal string SyncKey;
    internal string CollectionId;
    internal bool? ConversationMode;
    internal GetItemEstimateOptionsRequest Options;
    internal uint? FilterType;

    internal GetItemEstimateCollectionRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 11:
            this.SyncKey = dIter.Text;
            break;
          case 1546:
            this.CollectionId = dIter.Text;
            break;
          case 39:
            // No text counts as true, "0" as false and any other integer as true; non-numeric text
            // makes Int32.Parse throw.
            this.ConversationMode = (dIter.Text == null || Int32.Parse(dIter.Text) != 0 ? true : false);
            break;
          case 23:
            this.Options = new GetItemEstimateOptionsRequest(dIter);
            break;
          case 24:
            this.FilterType = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
        }
      }
    }
  }
}
