namespace QUAREVIA.Framework.UI.Controls.Types
{
    /// <summary>
    /// The look of the application's buttons.
    /// </summary>
    public enum AppearanceStyle
    {
        VistaBlack,
        XP3D,
        XPFlat
    }
}
