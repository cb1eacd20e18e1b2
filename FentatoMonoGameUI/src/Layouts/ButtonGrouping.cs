namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Keeps at most one of its group buttons selected.
    /// </summary>
    public interface ButtonGrouping
    {
        void DeselectAll();
        GroupButton SelectButton(int tag);
    }
}
