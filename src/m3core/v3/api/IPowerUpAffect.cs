using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.api {
/// <summary>
/// The cells a power-up would act on, for highlighting.
/// </summary>
public interface IPowerUpAffect {
    TypePower power { get; set; }
    List<PVector2> positions { get; set; }
}
}
