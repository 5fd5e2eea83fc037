/*
 * Kinds of screen orientation, with Landscape4x3 kept apart from Landscape.
 */
namespace Common.Managers.Display.Types
{
public enum ScreenOrientationType
{
    Portrait,
    Landscape,
    Landscape4x3
}
}
