using System;
using System.Collections.Generic;

/// <summary>
/// One Contents row read back, with its source and link data.
/// </summary>
internal sealed class ManifestNode {
  internal long ModTime;
  internal string EntryId;
  internal string ActionIfKnown;
  internal long IdIfKnown;
  /// <summary>
  /// Same shape as A.ManifestEntry, but with a concrete AppData in place of the interface.
  /// </summary>
  internal AppData appData;
}

internal sealed class AppData {
  internal SourceInfo SourceData;
  internal string sourcePath;
  internal string ContentHome;
  internal string relPath;
  internal LinkInfo Links;
}

internal sealed class SourceInfo {
  /// <summary>
  /// Unsigned 32-bit, so values run from 0 to 4294967295.
  /// </summary>
  internal UInt32? attributes;
  internal UInt32? modTime;
  internal UInt32? length;
  internal bool? attributesPresent;
  internal string target;
  internal string altName;
}

internal sealed class LinkInfo {
  internal List<string> linkTargetPieces;
}
