namespace LCARS_Terminal
{
    using System.ComponentModel;
    using System.Windows;

    public static class DataContainer
    {
        /// <summary>
        /// True while a designer hosts the controls, where the application's resources may be missing.
        /// </summary>
        public static bool DesignMode
        {
            get
            {
                return DesignerProperties.GetIsInDesignMode(new DependencyObject());
            }
        }
    }
}
