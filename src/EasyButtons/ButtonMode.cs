/*
 * Three states for when a button is enabled relative to play mode.
 */
namespace EasyButtons
{
    public enum ButtonMode
    {
        AlwaysEnabled,
        EnabledInPlayMode,
        DisabledInPlayMode
    }
}
