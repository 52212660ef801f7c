/*
 * Wraps its content in an inner ScrollViewer whose own bars are hidden, so that ScrollBar controls
 * placed anywhere can be assigned to scroll it. OnInitialized builds the inner viewer and moves
 * the current content into it. Each assigned bar has its range bound to the viewer's scrollable
 * length, and moving the bar sets the viewer's offset. Each scroll change of the viewer writes the
 * offsets back to the bars and is re-raised as this control's ScrollChanged. Bars should be
 * assigned after OnInitialized, because the bindings and the bar handlers use the inner viewer,
 * which is null before then.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LCARS_Terminal
{
    public class LCARSScrollViewer : ContentControl
    {
        /// <summary>
        /// The bars currently attached for each direction; null when none is assigned.
        /// </summary>
        private ScrollBar hScrollBar;
        private ScrollBar vScrollBar;
        /// <summary>
        /// Created in OnInitialized and held as this control's only content from then on.
        /// </summary>
        private ScrollViewer scrollViewer;
        /// <summary>
        /// Raised from the inner viewer's ScrollChanged with this control as sender.
        /// </summary>
        public event RoutedEventHandler ScrollChanged;
        public static readonly DependencyProperty CanContentScrollProperty;

        static LCARSScrollViewer()
        {
            // Defaults to false; OnInitialized binds the inner viewer's own CanContentScroll to
            // it, so setting it here switches the viewer between pixel and item scrolling.
            CanContentScrollProperty = DependencyProperty.Register("CanContentScroll", typeof(bool), typeof(LCARSScrollViewer), new PropertyMetadata(false));
        }
        public LCARSScrollViewer()
        {

        }
        public bool CanContentScroll
        {
            get { return (bool)GetValue(CanContentScrollProperty); }
            set { SetValue(CanContentScrollProperty, value); }
        }
        public ScrollBar HorizontalScrollBar
        {
            get { return hScrollBar; }
            // Assigning null only detaches the previous bar, since applyScrollBar stores whatever
            // it is given.
            set { applyScrollBar(value, Orientation.Horizontal); }
        }
        public ScrollBar VerticalScrollBar
        {
            get { return vScrollBar; }
            set { applyScrollBar(value, Orientation.Vertical); }
        }
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            scrollViewer = new ScrollViewer();
            // Hidden rather than Disabled keeps the viewer scrollable while its built-in bars stay
            // out of sight, leaving the assigned bars as the only visible ones.
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;

            var binding = new System.Windows.Data.Binding("CanContentScroll");
            binding.Source = this;
            scrollViewer.SetBinding(ScrollViewer.CanContentScrollProperty, binding);

            scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;

            // The content is cleared before being handed to the inner viewer because a WPF element
            // can have only one logical parent; moving it without clearing would throw.
            object content = Content;
            Content = null;
            scrollViewer.Content = content;
            Content = scrollViewer;
        }
        /// <summary>
        /// Moves the assigned bars to the inner viewer's offsets, however it was scrolled, then
        /// re-raises its event with this control as sender, passing the original arguments through.
        /// </summary>
        void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs scrollChangedEventArgs)
        {
            // Setting Value raises the bar's ValueChanged, which scrolls to the same offset again;
            // because the offset does not change, this does not lead to another scroll change.
            if (hScrollBar != null) hScrollBar.Value = scrollViewer.HorizontalOffset;
            if (vScrollBar != null) vScrollBar.Value = scrollViewer.VerticalOffset;
            if (ScrollChanged != null)
            {
                ScrollChanged(this, scrollChangedEventArgs);
            }
        }
        /// <summary>
        /// The bar's value is used directly as the offset, which works because its Maximum is bound
        /// to ScrollableWidth.
        /// </summary>
        void scrollHorizontal(object o, RoutedPropertyChangedEventArgs<double>args)
        {
            scrollViewer.ScrollToHorizontalOffset(args.NewValue);
        }
        void scrollVertical(object o, RoutedPropertyChangedEventArgs<double> args)
        {
            scrollViewer.ScrollToVerticalOffset(args.NewValue);
        }
        /// <summary>
        /// Detaches the previous bar of the given orientation, then binds the new one so its
        /// Maximum follows the scrollable length (extent less viewport) and its ViewportSize the
        /// viewport. Moving a bar updates the offset directly.
        /// </summary>
        void applyScrollBar(ScrollBar scrollBar, Orientation orientation)
        {
            if (orientation == Orientation.Horizontal)
            {
                if (hScrollBar != null)
                {
                    // The handler is removed before the bindings are cleared so that the reset
                    // below does not scroll the viewer.
                    hScrollBar.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(scrollHorizontal);

                    hScrollBar.ClearValue(RangeBase.MaximumProperty);
                    hScrollBar.ClearValue(ScrollBar.ViewportSizeProperty);
                    // Setting Maximum to 0 collapses the released bar's range, which also pulls
                    // its Value down to 0.
                    hScrollBar.Maximum = 0;
                }
                if (scrollBar != null)
                {
                    scrollBar.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollHorizontal);

                    // Example: extent 1000 and viewport 400 give Maximum 600 and a thumb sized
                    // for 400.
                    var binding = new System.Windows.Data.Binding("ScrollableWidth");
                    binding.Source = scrollViewer;
                    scrollBar.SetBinding(RangeBase.MaximumProperty, binding);

                    binding = new System.Windows.Data.Binding("ViewportWidth");
                    binding.Source = scrollViewer;
                    scrollBar.SetBinding(ScrollBar.ViewportSizeProperty, binding);
                }
                hScrollBar = scrollBar;
            }
            else
            {
                if (vScrollBar != null)
                {
                    vScrollBar.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(scrollVertical);

                    vScrollBar.ClearValue(RangeBase.MaximumProperty);
                    vScrollBar.ClearValue(ScrollBar.ViewportSizeProperty);
                    vScrollBar.Maximum = 0;
                }
                if (scrollBar != null)
                {
                    scrollBar.ValueChanged += new RoutedPropertyChangedEventHandler<double>(scrollVertical);

                    // Same as the horizontal branch, but bound to the heights.
                    var binding = new System.Windows.Data.Binding("ScrollableHeight");
                    binding.Source = scrollViewer;
                    scrollBar.SetBinding(RangeBase.MaximumProperty, binding);

                    binding = new System.Windows.Data.Binding("ViewportHeight");
                    binding.Source = scrollViewer;
                    scrollBar.SetBinding(ScrollBar.ViewportSizeProperty, binding);
                }
                vScrollBar = scrollBar;
            }
        }
    }
}
