/*
 * Abstract base for a power, holding its balance type, power type and impactRemove flag;
 * subclasses compute selected positions and activated boxes.
 */
using System.Collections.Generic;
using m3core.v3.cmp;
using m3core.v3.type;

namespace m3core.v3.api {
public abstract class APower {
    public TypeBalancePower typeBalance;
    public TypePower typePower;
    public bool impactRemove;

    public abstract void init();

    public abstract List<PVector2> selected(ITarget target, IField field, params PVector2[] positions);

    public abstract List<IBox> activation(ITarget target, IField field, params PVector2[] positions);
}
}
