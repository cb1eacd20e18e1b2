namespace fentato
{
    using Fentato.App;

    /// <summary>
    /// The app's application object. Instance is the one running, as the kit knows it (be_app).
    /// </summary>
    public class Application : BApplication
    {
        public Application()
            : base("application/x-vnd.fentato")
        {
        }

        public static Application Instance => (Application) Symbols.be_app;
    }
}
