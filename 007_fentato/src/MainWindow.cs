/*
 * Closing this window also asks the shared application instance to quit.
 */
namespace fentato
{
    using Fentato.Interface;
    public class MainWindow : BWindow
    {
        public override bool QuitRequested()
        {
            Application.Instance.Quit();
            return true;
        }
    }
}
