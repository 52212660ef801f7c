/*
 * Provides a WPF user control drawn as a coloured button whose fill depends on its state.
 * Disabled, hover, pressed and checked brushes override either a fixed brush or a colour picked at
 * random intervals from a list. Every instance hooks the same static WinForms timer. On each tick,
 * a button with a brush list picks a new random colour once its own deadline has passed, and any
 * button repaints when its enabled, mouse-over or pressed state differs from the values
 * updateBorder last recorded. updateBorder puts the chosen brush either on the border and side
 * checkers or, when Points is set, on a polygon scaled to the control's size, while layout setters
 * recompute the content margin at once.
 */
namespace LCARS_Terminal
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;

    public partial class LCARSButton : UserControl
    {
        /// <summary>
        /// ContentPadding is set after InitializeComponent because its setter writes the label and
        /// image margins, which must already exist. The tick handler is added to the shared timer
        /// for each instance, so every tick visits every constructed button, not just the ones that
        /// cycle colours.
        /// </summary>
        public LCARSButton()
        {
            this.InitializeComponent();
            this.ContentPadding = 6;
            brushTimer.Tick += new System.EventHandler(this.brushTimer_Tick);
        }

        private void brushTimer_Tick(object sender, System.EventArgs e)
        {
            bool lUpdate = false;
            try
            {
                // nextChange starts at 0, so the first call always picks a brush immediately.
                if (System.DateTime.Now.Ticks > this.nextChange)
                {
                    if (random == null)
                        random = new System.Random();
                    // A button with no list, or an empty one, takes its fixed brush as timerBrush.
                    if (this.brushList != null && this.brushList.Count > 0)
                    {
                        this.colorIndex =random.Next(this.brushList.Count);
                        this.timerBrush = this.brushList[this.colorIndex];
                    }
                    else
                        this.timerBrush = this.singleBrush;
                    lUpdate = true;
                    // The next deadline lies 5 to just under 30 seconds ahead, in DateTime ticks:
                    // if Next returns 10000 that is 15000 ms, times 10000 ticks per millisecond,
                    // so 150,000,000 ticks.
                    this.nextChange = System.DateTime.Now.Ticks + (5000 + random.Next(25000)) * System.TimeSpan.TicksPerMillisecond;
                }
                // The tick also works as a poll: it compares the current states with those stored
                // at the end of updateBorder and repaints when any has changed.
                if (this.lastEnabled != this.IsEnabled || this.lastMouseOver != this.IsMouseOver || this.lastPressed != this.isPressed)
                    lUpdate = true;
                if (lUpdate)
                    this.updateBorder();
            }
            catch (System.Exception ex)
            {
                // The exception is logged and rethrown, wrapped, synchronously on the
                // application's dispatcher at Send priority.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.Threading.DispatcherOperationCallback(
                    delegate(object arg)
                        {
                            System.Exception exception = arg as System.Exception;
                            Logger.Exception(exception, "Brushtimer:");
                            throw new Exception("Brushtimer:", exception);
                        }
                    ),ex);
            }
        }

        /// <summary>
        /// The shared timer runs while any button has colours to cycle. It stops only when the
        /// last such button is given none.
        /// </summary>
        private void updateTimer()
        {
            if (brushTimer == null)
                return;
            if (this.brushList != null && this.brushList.Count > 0)
            {
                cyclingButtons.Add(this);
                brushTimer.Start();
                return;
            }
            cyclingButtons.Remove(this);
            if (cyclingButtons.Count == 0)
                brushTimer.Stop();
        }

        /// <summary>
        /// Top and bottom are the padding less a font-size share rounded away from zero: with
        /// padding 6, FontSize 17 gives 17 / 4.25 = 4, so 2, and FontSize 20 gives 4.71, rounded to
        /// 5, so 1. Unless UseCornerSpace is set, each side margin is at least the larger of that
        /// side's two corner radii, so padding 6 with TopLeft 20 gives a left margin of 20. The
        /// image gets the plain padding on all four sides.
        /// </summary>
        private void createContentMargin()
        {
            var margin = new Thickness();
            margin.Top = this.contentPadding - System.Math.Round(this.FontSize / 4.25, MidpointRounding.AwayFromZero);
            double sideMargin = this.contentPadding;
			if (!this.useCornerSpace)
				sideMargin = System.Math.Max(this.contentPadding, System.Math.Max(sideMargin, System.Math.Max(this.CornerRadius.TopLeft, this.CornerRadius.BottomLeft)));
			margin.Left = sideMargin;
			sideMargin = this.contentPadding;
			if (!this.useCornerSpace)
				sideMargin = System.Math.Max(this.contentPadding, System.Math.Max(sideMargin, System.Math.Max(this.CornerRadius.TopRight, this.CornerRadius.BottomRight)));
			margin.Right = sideMargin;
			margin.Bottom = margin.Top;
			this.label.Margin = margin;
			this.image.Margin = new Thickness(this.contentPadding);
        }
        
		/// <summary>
		/// Repainting before the base render lets the polygon points follow the current ActualWidth
		/// and ActualHeight.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			this.updateBorder();
			base.OnRender(drawingContext);
		}

		[DefaultValue(false)]
		[Category("Eigene Eigenschaften")]
		public bool UseCornerSpace
		{
			get
			{
				return this.useCornerSpace;
			}
			set
			{
				this.useCornerSpace = value;
				this.createContentMargin();
			}
		}

		[Category("Eigene Eigenschaften")]
		[DefaultValue(6)]
		public double ContentPadding
		{
			get
			{
				return this.contentPadding;
			}
			set
			{
				this.contentPadding = value;
				createContentMargin();
			}
		}

        [Category("Eigene Eigenschaften")]
        public System.Windows.CornerRadius CornerRadius
        {
            get
            {
                return this.border.CornerRadius;
            }
            set
            {
                this.border.CornerRadius = value;
                createContentMargin();
            }
        }

        [Category("Pinsel")]
        public System.Windows.Media.Brush DisabledBrush
        {
            get
            {
                return this.disabledBrush;
            }
            set
            {
                this.disabledBrush = value;
                updateBorder();
            }
        }

		/// <summary>
		/// Hides the inherited FontSize, so only assignments made through an LCARSButton reference
		/// recompute the margin; a value set through a base-type reference, a style or property
		/// inheritance bypasses this setter.
		/// </summary>
		public new double FontSize
		{
			get
			{
				return base.FontSize;
			}
			set
			{
				base.FontSize = value;
				createContentMargin();
			}
		}

		[Category("Eigene Eigenschaften")]
		public HorizontalAlignment HorizontalImageAlignment
		{
			get
			{
				return this.image.HorizontalAlignment;
			}
			set
			{
				this.image.HorizontalAlignment = value;
			}
		}

		[Category("Eigene Eigenschaften")]
		public HorizontalAlignment HorizontalLabelAlignment
		{
			get
			{
				return this.label.HorizontalContentAlignment;
			}
			set
			{
				this.label.HorizontalContentAlignment = value;
				createContentMargin();
			}
		}

        [Category("Pinsel")]
        public System.Windows.Media.Brush HoverBrush
        {
            get
            {
                return this.hoverBrush;
            }
            set
            {
                this.hoverBrush = value;
                updateBorder();
            }
        }

		[Category("Eigene Eigenschaften")]
		public ImageSource ImageSource
		{
			get
			{
				return this.image.Source;
			}
			set
			{
				this.image.Source = value;
			}
		}
        
		[Category("Eigene Eigenschaften")]
		public bool IsDisplayed
		{
			get
			{
				// PointToScreen needs the control to be connected to a presentation source, so an
				// unconnected button counts as not displayed.
				if (System.Windows.PresentationSource.FromVisual(this) == null)
					return false;
				var point = new Point(ActualWidth / 2, ActualHeight / 2);

				point = PointToScreen(point);
				point = TopLevelParent.PointFromScreen(point);
				// True only when the topmost visual at the button's centre is the button itself or
				// one of its descendants, so a button whose centre is covered by another element
				// counts as not displayed.
				var hitTestResult = System.Windows.Media.VisualTreeHelper.HitTest(TopLevelParent, point);
				return hitTestResult != null && (hitTestResult.VisualHit == this || IsAncestorOf(hitTestResult.VisualHit));
			}
		}

		[Category("Eigene Eigenschaften")]
		public bool IsChecked
		{
			get
			{
				return this.isChecked;
			}
			set
			{
				this.isChecked = value;
				// The checker on the chosen side is Visible when checked and Hidden when not, so
				// it keeps its space either way; the other checker, and both when the position is
				// neither side, are Collapsed.
				this.checkerLeft.Visibility = checkerPosition == CheckerPosition.Left ? this.isChecked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden
					: System.Windows.Visibility.Collapsed;
				this.checkerRight.Visibility = checkerPosition == CheckerPosition.Right ? (this.isChecked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden)
					: System.Windows.Visibility.Collapsed;
				this.updateBorder();
			}
		}

		[Category("Eigene Eigenschaften")]
		public CheckerPosition CheckerPosition
		{
			get
			{
				return this.checkerPosition;
			}
			set
			{
				this.checkerPosition = value;
				this.checkerLeft.Visibility = checkerPosition == CheckerPosition.Left ? this.isChecked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden
					: System.Windows.Visibility.Collapsed;
				this.checkerRight.Visibility = checkerPosition == CheckerPosition.Right ? (this.isChecked ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden)
					: System.Windows.Visibility.Collapsed;
				this.updateBorder();
			}
		}

		[Category("Eigene Eigenschaften")]
		public bool IsPressed
		{
			get
			{
				return this.isPressed;
			}
			set
			{
				this.isPressed = value;
				this.updateBorder();
			}
		}

		[Category("Pinsel")]
		public System.Collections.Generic.List<Brush> BrushList
		{
			get
			{
				return this.brushList;
			}
			set
			{
				// Registering first keeps the shared timer running for this button, and the direct
				// tick call applies a colour now instead of waiting for the next tick. A
				// replacement list only gets a new pick here once the button's current deadline
				// has passed.
				this.brushList = value;
				this.updateTimer();
				this.brushTimer_Tick(this,null);
			}
		}

		[Category("Eigene Eigenschaften")]
		public PointCollection Points
		{
			get
			{
				return this.points;
			}
			set
			{
				this.points = value;
				this.updateBorder();
			}
		}

		[Category("Pinsel")]
		public Brush PressedBrush
		{
			get
			{
				return this.pressedBrush;
			}
			set
			{
				this.pressedBrush = value;
				this.updateBorder();
			}
		}

        [Category("Pinsel")]
        public System.Windows.Media.Brush SingleBrush
        {
            get
            {
                return this.singleBrush;
            }
            set
            {
                this.singleBrush = value;
                updateBorder();
            }
        }

		[Category("Eigene Eigenschaften")]
        public string Text
		{
			get
			{
				// Returns null when there is no content, otherwise the content's string form.
				if (this.label.Content == null)
					return null;
				return this.label.Content.ToString();
			}
			set
			{
				this.label.Content = value;
			}
		}

		private System.Windows.FrameworkElement TopLevelParent
		{
			get
			{
				// Walks the logical Parent chain once and caches the element at the top; the
				// cached element stays in use even if the button is moved later.
				if (this.topLevelParent == null)
				{
					this.topLevelParent = this;
					while (this.topLevelParent.Parent != null)
					{
						this.topLevelParent = (System.Windows.FrameworkElement)this.topLevelParent.Parent;
					}
				}
				return this.topLevelParent;
			}
		}

		[Category("Eigene Eigenschaften")]
		public VerticalAlignment VerticalImageAlignment
		{
			get
			{
				return this.image.VerticalAlignment;
			}
			set
			{
				this.image.VerticalAlignment = value;
			}
		}

		[Category("Eigene Eigenschaften")]
		public VerticalAlignment VerticalLabelAlignment
		{
			get
			{
				return this.label.VerticalAlignment;
			}
			set
			{
				this.label.VerticalAlignment = value;
				createContentMargin();
			}
		}


		/// <summary>
		/// Brush priority runs disabled, hover, pressed, then checked (only with a checker position
		/// and a pressed brush), then the fixed brush when no cycled colour is available, and
		/// otherwise the cycled one. Each override applies only when its brush is set, so a
		/// disabled button without a DisabledBrush falls through to the later tests.
		/// </summary>
		private void updateBorder()
		{
			Brush mySingleBrush;
			if (!this.IsEnabled && this.DisabledBrush != null)
				mySingleBrush = this.DisabledBrush;
			else if (this.IsMouseOver && this.hoverBrush != null)
				mySingleBrush = this.hoverBrush;
			else if (this.IsPressed && this.pressedBrush != null)
				mySingleBrush = this.pressedBrush;
			else if (this.checkerPosition != CheckerPosition.None && this.IsChecked && this.pressedBrush != null)
            {
                mySingleBrush = this.pressedBrush;
            }
			else if (this.brushList == null || this.brushList.Count == 0 || this.timerBrush == null)
				mySingleBrush = this.singleBrush;
			else
				mySingleBrush = this.timerBrush;
			// With a polygon the fill moves from the border and checkers to the polygon. Points
			// are fractions of the actual width and height; for example, (0.5, 1) on a 200 by 40
			// button maps to (100, 40).
			if (this.points != null)
			{
				this.polygon.Fill = mySingleBrush;
				this.border.Background = Brushes.Transparent;
				this.checkerLeft.Fill = Brushes.Transparent;
				this.checkerRight.Fill = Brushes.Transparent;
				this.polygon.Points.Clear();
				foreach (var point in this.points)
				{
					this.polygon.Points.Add(new Point(point.X * this.ActualWidth, point.Y * this.ActualHeight));
				}
			}
			else
			{
				this.border.Background = mySingleBrush;
				this.checkerLeft.Fill = mySingleBrush;
				this.checkerRight.Fill = mySingleBrush;
				this.polygon.Fill = Brushes.Transparent;
			}
			// Stored so the timer tick can tell when one of these states has changed since the
			// last repaint.
			this.lastEnabled = this.IsEnabled;
			this.lastMouseOver = this.IsMouseOver;
			this.lastPressed = this.isPressed;
		}

        private static System.Random random;

        private static System.Windows.Forms.Timer brushTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Buttons whose brush list is currently non-empty; updateTimer stops the shared timer when
        /// this set becomes empty.
        /// </summary>
        private static HashSet<LCARSButton> cyclingButtons = new HashSet<LCARSButton>();

        private bool isChecked;

        private bool isPressed;

        private bool lastEnabled;

        private bool lastMouseOver;

        private bool lastPressed;

        private bool useCornerSpace;

        /// <summary>
        /// Index into brushList of the last random pick.
        /// </summary>
        private int colorIndex;

        /// <summary>
        /// Time in DateTime ticks after which the next random colour is chosen; 0 means pick at the
        /// next check.
        /// </summary>
        private long nextChange;

        private double contentPadding;

        private System.Windows.Media.Brush disabledBrush;

        private System.Windows.Media.Brush hoverBrush;

        private System.Windows.Media.Brush pressedBrush;

        private System.Windows.Media.Brush singleBrush;

        /// <summary>
        /// Colour most recently chosen by the tick; updateBorder uses it only while the brush list
        /// is non-empty.
        /// </summary>
        private System.Windows.Media.Brush timerBrush;

        private CheckerPosition checkerPosition;

        private System.Windows.FrameworkElement topLevelParent;

        private System.Collections.Generic.List<Brush> brushList;

        /// <summary>
        /// Polygon corners as fractions of the control's size; null means the border itself is
        /// filled.
        /// </summary>
        private System.Windows.Media.PointCollection points;
    }
}
