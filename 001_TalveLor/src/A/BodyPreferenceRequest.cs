using System;

namespace A {
  internal sealed class BodyPreferenceRequest {

    internal uint? Type;
    internal uint? TruncationSize;
    internal bool? AllOrNone;
    internal byte? Preview;

    internal BodyPreferenceRequest(HP d) {

      foreach (HP dIter in d.H) {
        switch (dIter.A) {
          case 4358:
            this.Type = (dIter.C != null ? UInt32.Parse(dIter.C) : (uint?)null);
            break;
          case 4359:
            this.TruncationSize = (dIter.C != null ? UInt32.Parse(dIter.C) : (uint?)null);
            break;
          case 4360:
            // A null C counts as true. Any non-zero integer is true, and only 0 gives false.
            // Non-integer text throws.
            this.AllOrNone = (dIter.C == null || Int32.Parse(dIter.C) != 0 ? true : false);
            break;
          case 4376:
            // Byte.Parse throws above 255, for example on 256.
            this.Preview = (dIter.C != null ? Byte.Parse(dIter.C) : (byte?)null);
            break;
        }
      }
    }
  }
}
