/*
 * Describes one field element as data (preset flag, color, power, position and property layers)
 * and converts between that data and live elements. convertToElement builds a new element on a
 * box, and applyConfig either does that or overwrites the box's existing element. convertToConfig
 * and Clone produce copies whose EProperty objects are new instances.
 */
using System.Collections.Generic;
using m3core.v3.api;
using m3core.v3.impl;
using m3core.v3.service;
using m3core.v3.type;

namespace m3core.v3.cmp {
public class ElementConfig {
    public ElementConfig() {
        properties = new List<EProperty>();
    }

    public ElementConfig(int i, int j) {
        position = new PVector2(i, j);
        properties = new List<EProperty>();
    }

    public ElementConfig(PVector2 pos) {
        position = new PVector2(pos);
        properties = new List<EProperty>();
    }

    public bool preset { get; set; }

    public int color { get; set; }

    public TypePower power { get; set; }

    public PVector2 position { get; set; }

    public List<EProperty> properties { get; set; }

    /// <summary>
    /// Returns null for a null box. BOOSTER_SUPER forces color 0. JEWEL properties get one layer,
    /// or two for BOOSTER_BOMB_3x3; the layer is written into this config's own properties before
    /// each is cloned onto the element, so the config keeps that value.
    /// </summary>
    public IElement convertToElement(IBox box, ServiceCreateFieldElements sCreator = null) {
        if (box == null) return null;
        IElement element = new Element(box);
        element.color = color;
        element.power = power;
        if (element.power == TypePower.BOOSTER_SUPER) {
            element.color = 0;
        }

        var layer = 1;
        if (element.power == TypePower.BOOSTER_BOMB_3x3) {
            layer = 2;
        }

        // When a creator is given, its id is written to the element, and after each clone it is
        // also written to element.property.
        if (sCreator != null) {
            element.id = sCreator.id;
        }

        foreach (var prop in properties) {
            if (prop.typeElement == TypeElement.JEWEL) {
                prop.numberLayer = layer;
            }

            element.addCloneProperty(prop);
            if (sCreator != null) {
                element.property.id = sCreator.id;
            }
        }

        return element;
    }

    public void applyConfig(IBox box) {
        if (box == null) return;
        if (box.element == null) {
            convertToElement(box);
        } else {
            box.element.color = color;
            box.element.power = power;
            if (power == TypePower.BOOSTER_SUPER) {
                box.element.color = 0;
            }

            // Replacing the list drops every property the element had before; the config's
            // properties are then cloned onto it in order.
            box.element.properties = new LinkedList<EProperty>();
            foreach (var prop in properties) {
                box.element.addCloneProperty(prop);
            }
        }

        // Runs after either branch; only the first JEWEL property of a BOOSTER_BOMB_3x3 element is
        // set to two layers.
        if (box.element != null && box.element.power == TypePower.BOOSTER_BOMB_3x3) {
            foreach (var prop in box.element.properties) {
                if (prop.typeElement == TypeElement.JEWEL) {
                    prop.numberLayer = 2;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// position stays unset when the element has no parent box, and preset stays false.
    /// </summary>
    public static ElementConfig convertToConfig(IElement element) {
        var config = new ElementConfig();
        config.color = element.color;
        config.power = element.power;
        if (element.parent != null) {
            config.position = new PVector2(element.parent.position);
        }

        foreach (var prop in element.properties) {
            config.properties.Add(new EProperty(prop));
        }

        return config;
    }

    public ElementConfig Clone() {
        var config = new ElementConfig();
        config.preset = preset;
        config.color = color;
        config.power = power;
        config.position = new PVector2(position);
        foreach (var p in properties) {
            config.properties.Add(new EProperty(p));
        }

        return config;
    }
}
}
