namespace LCARS_Terminal.Example
{
    using System.Windows;

    /// <summary>
    /// Plays the calling application: configures log4net and fills the palette before the window
    /// opens.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            log4net.Config.BasicConfigurator.Configure();
            LCARSBrush.Init();
            new MainWindow().Show();
        }
    }
}
