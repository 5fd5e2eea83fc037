/*
 * Stores one position per item color and returns it by color. GetPosition indexes _positionsList
 * by the enum's integer value, so entry i must belong to the i-th ItemType, with Pink at 0 through
 * Yellow at 5.
 */
using System;
using UnityEngine;

[Serializable]
public class ComponentPositionsList
{
    public enum ItemType
    {
        Pink,
        Red,
        Green,
        Blue,
        Orange,
        Yellow,
    }
    public ItemType _itemType;
    public Vector3 _positions;
}

public class ComponentPositions : MonoBehaviour
{
    public ComponentPositionsList[] _positionsList;

    public Vector3 GetPosition(ComponentPositionsList.ItemType type)
    {
        return _positionsList[(int)type]._positions;
    }
}
