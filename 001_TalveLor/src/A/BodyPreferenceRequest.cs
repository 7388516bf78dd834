/*
 * Fills nullable fields from the direct children of one WbxmlNode, matched by tag. Unknown tags
 * are skipped, an absent tag leaves its field null, and a repeated tag overwrites the earlier
 * value.
 */
using System;
using TalveLor;

namespace A {
  internal sealed class BodyPreferenceRequest {

    internal uint? Type;
    internal uint? TruncationSize;
    internal bool? AllOrNone;
    internal byte? Preview;

    internal BodyPreferenceRequest(WbxmlNode d) {

      foreach (WbxmlNode dIter in d.Children) {
        switch (dIter.Tag) {
          case 4358:
            this.Type = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
          case 4359:
            this.TruncationSize = (dIter.Text != null ? UInt32.Parse(dIter.Text) : null);
            break;
          case 4360:
            // A child with no text counts as true, and the text "0" counts as false.
            this.AllOrNone = (dIter.Text == null || Int32.Parse(dIter.Text) != 0 ? true : false);
            break;
          case 4376:
            this.Preview = (dIter.Text != null ? Byte.Parse(dIter.Text) : null);
            break;
        }
      }
    }
  }
}
