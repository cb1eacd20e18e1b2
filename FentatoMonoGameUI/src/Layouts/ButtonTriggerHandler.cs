namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Called with the button that was triggered.
    /// </summary>
    public delegate void ButtonTriggerHandler(object sender);
}
