/*
 * Vertical fill control holding a value from 0.0 to 1.0, drawn by sharing the height of
 * gridValue's two star-sized rows in proportion to that value. A left-button press starts a drag
 * that follows the pointer until the button is released or the pointer leaves, and the wheel moves
 * the value in small steps. Both go through the Value setter, which clamps the value, resizes the
 * rows and raises ValueChanged only on a real change. The brush properties keep their brush but
 * apply it only while enabled, and the IsEnabled replacement swaps between these brushes and gray
 * ones.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;


namespace LCARS_Terminal
{
    /// <summary>
    /// Interaction logic for LCARSSlider.xaml
    /// </summary>
    public partial class LCARSSlider : UserControl
    {
        /// <summary>
        /// True only between a button press and the following release or mouse leave; updateSlider
        /// ignores moves otherwise.
        /// </summary>
        private bool dragging;
        /// <summary>
        /// Backing store for Value; once the setter has run it stays within 0.0 to 1.0.
        /// </summary>
        private double fill;
        private Brush barBrush;
        private Brush disabledBrush;
        private Brush lineBrush;
        private Brush numberBrush;
        private Color gray33 = new Color { R = 33, G = 33, B = 33, A = 255 };
        private Color gray66 = new Color { R = 66, G = 66, B = 66, A = 255 };
        /// <summary>
        /// Vertical gradient between the two grays, shown in place of barBrush while disabled.
        /// </summary>
        private LinearGradientBrush disabledBar;
        public event EventHandler ValueChanged;
        [Category("Pinsel")]
        public Brush BarBrush
        {
            get { return barBrush; }
            set
            {
                barBrush = value;
                // While disabled the brush is only stored; setting IsEnabled back to true applies
                // it.
                if (IsEnabled)
                    barGradient.Fill = barBrush;
            }
        }
        /// <summary>
        /// Hides the base property with new, so the brush swap runs only when it is set through an
        /// LCARSSlider reference; a set through a base-class reference changes only the enabled
        /// state.
        /// </summary>
        public new bool IsEnabled
        {
            get { return base.IsEnabled; }
            set
            {
                base.IsEnabled = value;
                barGradient.Fill = (value) ? barBrush : disabledBar;
                border.BorderBrush = (value) ? lineBrush : disabledBrush;
                // Rectangles in gridScale take the line brush and Labels take the number brush,
                // matching LineBrush and NumberBrush.
                foreach (UIElement uie in gridScale.Children)
                {
                    if (uie is Rectangle)
                        ((Rectangle)uie).Fill = (value) ? lineBrush : disabledBrush;
                    if (uie is Label)
                        ((Label)uie).Foreground = (value) ? numberBrush : disabledBrush;
                }
            }
        }
        [Category("Pinsel")]
        public Brush LineBrush
        {
            get { return lineBrush; }
            set
            {
                lineBrush = value;
                if (IsEnabled)
                {
                    border.BorderBrush = lineBrush;
                    foreach (UIElement uie in gridScale.Children)
                    {
                        if (uie is Rectangle)
                            ((Rectangle)uie).Fill = lineBrush;
                    }
                }
            }
        }
        [Category("Pinsel")]
        public Brush NumberBrush
        {
            get { return numberBrush; }
            set
            {
                numberBrush = value;
                if (IsEnabled)
                {
                    foreach (UIElement uie in gridScale.Children)
                    {
                        if (uie is Label)
                            ((Label)uie).Foreground = numberBrush;
                    }
                }
            }
        }
        [DefaultValue(0.75)]
        [Category("Eigene Eigenschaften")]
        public double Value
        {
            get { return fill; }
            set
            {
                double currentfill = fill;
                if (value < 0.0)
                    fill = 0.0;
                else if (value > 1.0)
                    fill = 1.0;
                else
                    fill = value;
                // Compared after clamping, so setting 1.3 when the value is already 1.0 leaves the
                // layout alone and raises no event.
                if (!fill.Equals(currentfill))
                {
                    // Example: fill 0.75 gives rows of 0.25* and 0.75*, so the lower row takes
                    // three quarters of the height.
                    gridValue.RowDefinitions[0].Height = new GridLength(1.0 - fill, GridUnitType.Star);
                    gridValue.RowDefinitions[1].Height = new GridLength(fill, GridUnitType.Star);
                    if (ValueChanged != null)
                        ValueChanged(this, new EventArgs());
                }
            }
        }
        public LCARSSlider()
        {
            InitializeComponent();
            disabledBar = new LinearGradientBrush(gray33, gray66, 90.0);
            disabledBrush = new SolidColorBrush(gray66);
            // Runs after InitializeComponent because the setter uses gridValue's rows; since the
            // field starts at 0.0, this counts as a change and lays out the rows.
            Value = 0.75;
        }
        /// <summary>
        /// Maps the pointer so the top is 1.0 and the bottom 0.0: Y 30 on Height 120 gives 0.75.
        /// </summary>
        private void updateSlider(Point point)
        {
            if (!dragging)
                return;
            // A point above or below the control gives a value outside 0 to 1, which the setter
            // clamps.
            Value = 1.0 - point.Y / ActualHeight;
        }
        private void UserControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            dragging = false;
        }
        private void UserControl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The press itself moves the value, so a click without dragging also jumps to the
            // clicked position.
            dragging = true;
            updateSlider(e.GetPosition(this));
        }
        private void UserControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            dragging = false;
        }
        private void UserControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            updateSlider(e.GetPosition(this));
        }
        private void UserControl_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            double value = Value;
            // One wheel notch reports a Delta of 120, the same as MouseWheelDeltaForOneLine, so
            // Delta +120 lowers the value by 0.01 and Delta -120 raises it by 0.01.
            value -= ((double)e.Delta / System.Windows.Input.Mouse.MouseWheelDeltaForOneLine) / 100.0;
            if (value > 1.0) value = 1.0;
            if (value < 0.0) value = 0.0;
            Value = value;
        }
    }
}
