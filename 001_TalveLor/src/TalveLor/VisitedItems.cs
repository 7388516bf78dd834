namespace TalveLor
{
    // The item types that IItemVisitor visits.
    internal sealed class TF { }
    /// <summary>
    /// These types have no members, so only the type itself tells one from another.
    /// </summary>
    internal sealed class FG { }
    internal sealed class RG { }
    internal sealed class BH { }
    internal sealed class SG { }
    internal sealed class KI { }
    internal sealed class FH { }
    internal sealed class VG { }
    internal sealed class TG { }
    internal sealed class UH { }
    internal sealed class GH { }
    internal sealed class IH { }
    internal sealed class HH { }
    internal sealed class WH { }
    internal sealed class JH { }
    internal sealed class YH { }
    internal sealed class PH { }
    internal sealed class QH { }
    internal sealed class TH { }
    internal sealed class ZH { }
    internal sealed class BI { }
    internal sealed class VF { }
    internal sealed class OH { }
    internal sealed class AI { }
    internal sealed class EI { }
    internal sealed class NH { }
}
