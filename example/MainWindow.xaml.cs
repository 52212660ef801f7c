namespace LCARS_Terminal.Example
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// One of each control, painted from LCARSBrush. The slider drives the scale and the graph; the
    /// button toggles its checker and the tooltip.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // This has to run first, because it creates the named fields from the XAML; every
            // assignment below would hit a null field without it.
            this.InitializeComponent();

            this.bow.SingleBrush = LCARSBrush.Orange;
            this.bow.Text = "LCARS";

            this.end.SingleBrush = LCARSBrush.Blue;
            this.end.Alignment = LCARSEnd.EndAlignment.East;

            this.button.Text = "TOOLTIP";
            this.button.CornerRadius = new CornerRadius(20);
            this.button.CheckerPosition = CheckerPosition.Left;
            this.button.PressedBrush = LCARSBrush.Yellow;
            this.button.BrushList = new List<Brush> { LCARSBrush.Beige, LCARSBrush.LightBlue, LCARSBrush.Ocker };
            this.button.MouseLeftButtonUp += this.button_MouseLeftButtonUp;

            this.tooltip.PlacementTarget = this.button;
            this.tooltip.Text = "Slide the bar on the left.";
            this.tooltip.FontSize = 16;
            this.tooltip.Cursor = Cursors.Hand;

            this.slider.BarBrush = LCARSBrush.Violet;
            this.slider.LineBrush = LCARSBrush.DarkViolet;
            this.slider.NumberBrush = LCARSBrush.White;
            this.slider.ValueChanged += this.slider_ValueChanged;

            this.scale.BarBrush = LCARSBrush.LightYellow;
            this.scale.LineBrush = LCARSBrush.Violet;
            // The handler only copies values on later changes, so the scale is set once here to
            // match the slider's starting value.
            this.scale.Value = this.slider.Value;

            this.graph.Lines = 1;
            // SetColor takes a Color rather than a Brush, so the brush is cast to SolidColorBrush
            // to reach its Color; the cast throws InvalidCastException if Orange is any other kind
            // of brush.
            this.graph.SetColor(0, ((SolidColorBrush)LCARSBrush.Orange).Color);
            this.graph.ScaleMin = 0;
            this.graph.ScaleMax = 1;
            // These labels mark the ScaleMax of 1 and the ScaleMin of 0 set just above.
            this.graph.LabelNorthWest = "1";
            this.graph.LabelSouthWest = "0";
            this.graph.LineBrush = LCARSBrush.Gray66;

            this.scrollViewer.VerticalScrollBar = this.scrollBar;
        }

        private void button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The first release checks the button and opens the tooltip; the next one unchecks it
            // and closes the tooltip again.
            this.button.IsChecked = !this.button.IsChecked;
            this.tooltip.IsOpen = this.button.IsChecked;
        }

        private void slider_ValueChanged(object sender, System.EventArgs e)
        {
            this.scale.Value = this.slider.Value;
            // Index 0 is the graph's only line, since Lines was set to 1.
            this.graph.SetValue(0, this.slider.Value);
        }
    }
}
