namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Called with a slider's new value, a portion from 0 to 1.
    /// </summary>
    public delegate void SliderChangeHandler(float value);
}
