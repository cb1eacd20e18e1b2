namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Told of a scrolling content's moves: the user scrolled it, it moved for any reason, and a
    /// drag that scrolled it ended.
    /// </summary>
    public interface ScrollListening
    {
        void OnUserScrolled();
        void OnScrolled();
        void OnDragScrollEnded();
    }
}
