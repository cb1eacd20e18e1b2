namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Told when a busy window it was given is popped.
    /// </summary>
    public interface BusyListening
    {
        void OnBusyPopped();
    }
}
