/*
 * Draws an L-shaped figure that fills the control: a strip along one horizontal edge and a strip
 * along one vertical edge, joined by a rounded outer corner and an inner curve, with the label's
 * width fitted to the vertical strip. The Alignment, ContentPadding, InnerWidth, InnerHeight and
 * IsRounded setters and SizeChanged all call updatePath, which rebuilds the path from ActualWidth
 * and ActualHeight, so nothing real is drawn until layout gives the control a size. The fill is
 * SingleBrush until InitTimer supplies a Random; from then on, while BrushList is non-empty, a
 * Windows Forms timer swaps in a random brush from the list at random intervals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Forms = System.Windows.Forms;

namespace LCARS_Terminal
{
	public partial class LCARSBow : UserControl
	{
		/// <summary>
		/// Each value names the corner the figure leaves empty; SouthWest, for example, fills the
		/// top and right strips and rounds the top-right outer corner.
		/// </summary>
		public enum BowAlignment
		{
			SouthWest,
			SouthEast,
			NorthWest,
			NorthEast
		}

		private bool rounded;

		/// <summary>
		/// Index of the brush most recently picked by brushTimer_Tick.
		/// </summary>
		private int colorIndex;

		/// <summary>
		/// Thickness of the horizontal strip; updatePath clamps it to ActualHeight.
		/// </summary>
		private double innerHeight;

		/// <summary>
		/// Thickness of the vertical strip; updatePath clamps it to ActualWidth.
		/// </summary>
		private double innerWidth;

		private double contentPadding;

		private Brush singleBrush;

		private List<Brush> brushList;

		/// <summary>
		/// Set only by InitTimer and read by brushTimer_Tick, which runs only once InitTimer has
		/// created the timer.
		/// </summary>
		private Random random;

		private BowAlignment alignment;

		/// <summary>
		/// Stays null until InitTimer gets a non-null Random; updateTimer does nothing while it is
		/// null.
		/// </summary>
		private System.Windows.Forms.Timer brushTimer;

		[Category("Eigene Eigenschaften")]
		public BowAlignment Alignment
		{
			get
			{
				return alignment;
			}
			set
			{
				alignment = value;
				updatePath();
			}
		}

		[Category("Pinsel")]
		public List<Brush> BrushList
		{
			get
			{
				return brushList;
			}
			set
			{
				brushList = value;
				// Only assigning a new list starts or stops the timer; adding to or clearing the
				// current list in place does not.
				updateTimer();
			}
		}

		[Category("Eigene Eigenschaften")]
		[DefaultValue(6)]
		public double ContentPadding
		{
			get
			{
				return contentPadding;
			}
			set
			{
				contentPadding = value;
				// The margin must be rebuilt first, because updatePath reads label.Margin.Left to
				// size the label.
				createLabelMargin();
				updatePath();
			}
		}

		public new double FontSize
		{
			get
			{
				return base.FontSize;
			}
			set
			{
				base.FontSize = value;
				// Because this hides the base property, a set made through a UserControl-typed
				// reference skips createLabelMargin; the label width only picks up the new margin
				// on the next updatePath.
				createLabelMargin();
			}
		}

		[Category("Eigene Eigenschaften")]
		public HorizontalAlignment HorizontalLabelAlignment
		{
			get
			{
				return label.HorizontalContentAlignment;
			}
			set
			{
				label.HorizontalContentAlignment = value;
			}
		}

		/// <summary>
		/// updatePath draws nothing while either inner size is zero.
		/// </summary>
		[Category("Eigene Eigenschaften")]
		[DefaultValue(32)]
		public double InnerWidth
		{
			get
			{
				return innerWidth;
			}
			set
			{
				innerWidth = value;
				updatePath();
			}
		}

		[DefaultValue(16)]
		[Category("Eigene Eigenschaften")]
		public double InnerHeight
		{
			get
			{
				return innerHeight;
			}
			set
			{
				innerHeight = value;
				updatePath();
			}
		}

		[Category("Eigene Eigenschaften")]
		public bool IsRounded
		{
			get
			{
				return rounded;
			}
			set
			{
				rounded = value;
				updatePath();
			}
		}

		[Category("Pinsel")]
		public Brush SingleBrush
		{
			get
			{
				return singleBrush;
			}
			set
			{
				singleBrush = value;
				// With a non-empty BrushList the new brush is not shown here; the tick handler
				// uses it only if the list becomes empty.
				if ((brushList == null) || (brushList.Count == 0))
				{
					path.Fill = value;
				}
			}
		}

		[Category("Eigene Eigenschaften")]
		public string Text
		{
			get
			{
				// Non-string content is returned through ToString.
				if (label.Content == null)
				{
					return null;
				}
				return label.Content.ToString();
			}
			set
			{
				label.Content = value;
			}
		}

		[Category("Eigene Eigenschaften")]
		public VerticalAlignment VerticalLabelAlignment
		{
			get
			{
				return label.VerticalContentAlignment;
			}
			set
			{
				label.VerticalContentAlignment = value;
			}
		}

		public LCARSBow()
		{
			InitializeComponent();
			rounded = true;
			brushList = new List<Brush>();
			// ContentPadding is set before the sizes so the first margin exists; the InnerWidth
			// call returns early because innerHeight is still zero, so the InnerHeight set is the
			// first to draw.
			ContentPadding = 6;
			InnerWidth = 32;
			InnerHeight = 16;
			SizeChanged += Event_SizeChanged;
		}

		private void brushTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				if ((brushList != null) && (brushList.Count > 0))
				{
					// Next(Count) yields 0 to Count-1, so the same brush can be picked twice in a
					// row.
					colorIndex = random.Next(brushList.Count);
					path.Fill = brushList[colorIndex];
				}
				else
				{
					path.Fill = singleBrush;
				}
				// Each tick draws a new delay from 5000 to 29999 ms; a draw of 12000 gives 17
				// seconds until the next change.
				brushTimer.Interval = 5000 + random.Next(25000);
			}
			catch (Exception ex)
			{
				// The exception is logged and rethrown wrapped from inside a synchronous
				// dispatcher call at Send priority, so it is not swallowed by the tick handler.
				Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, new DispatcherOperationCallback(delegate(object arg)
				{
					Exception ex2 = arg as Exception;
					string message = "Es ist ein Fehler aufgetreten, der nicht abgefangen wurde;";
					Logger.Exception(ex2, message);
					throw new Exception(message, ex2);
				}), ex);
			}
		}

		private void Event_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			updatePath();
		}

		public void InitTimer(Random random)
		{
			// A null Random leaves the control with no timer, so the fill never cycles.
			if (random != null)
			{
				this.random = random;
				brushTimer = new System.Windows.Forms.Timer();
				brushTimer.Interval = 5000 + random.Next(25000);
				brushTimer.Tick += brushTimer_Tick;
				// Starts the timer only if the brush list already has entries.
				updateTimer();
			}
		}

		private void updateTimer()
		{
			if (brushTimer != null)
			{
				if ((brushList != null) && (brushList.Count > 0))
				{
					brushTimer.Start();
				}
				else
				{
					brushTimer.Stop();
				}
			}
		}

		private void createLabelMargin()
		{
			Thickness margin = default(Thickness);
			// FontSize 12 with padding 6: 12/4.25 + 5 = 7.82, rounded to 8, so Top = Bottom = -2
			// and Left = Right = 1; negative values let the label extend past the strip.
			margin.Top = ContentPadding - Math.Round(FontSize / 4.25 + 5.0, MidpointRounding.AwayFromZero);
			margin.Left = ContentPadding - 5.0;
			margin.Right = ContentPadding - 5.0;
			margin.Bottom = margin.Top;
			label.Margin = margin;
		}

		private void updatePath()
		{
			// Returns while either inner size is exactly zero, leaving the previous path in place.
			if (innerWidth.Equals(0.0) || innerHeight.Equals(0.0))
			{
				return;
			}
			PathFigure pathFigure = new PathFigure();
			PathGeometry pathGeometry = new PathGeometry();
			Point point = default(Point);
			double armWidth = Math.Min(innerWidth, ActualWidth);
			double armHeight = Math.Min(innerHeight, ActualHeight);
			// Uses Left on both sides, since createLabelMargin sets Right equal to it; armWidth 32
			// with margin 1 gives 30, and a result of zero or less leaves the old width.
			double labelWidth = armWidth - 2.0 * label.Margin.Left;
			if (labelWidth > 0.0)
			{
				label.Width = labelWidth;
			}
			double outerRadius;
			double innerRadius;
			if (!rounded)
			{
				outerRadius = 0.0;
				innerRadius = 0.0;
			}
			else if (!armHeight.Equals(armWidth))
			{
				// Unequal strips: outer radius is two thirds of the thicker strip, capped at 64
				// and at 80% of each control side; inner radius is a third of that, capped at two
				// thirds of the smaller open gap. Strips 32x16 in a 200x100 control give outer
				// 21.33 and inner 7.11.
				outerRadius = Math.Min(64.0, Math.Max(armHeight, armWidth) * 2.0 / 3.0);
				double radiusLimit = ActualHeight * 0.8;
				if (outerRadius > radiusLimit)
				{
					outerRadius = radiusLimit;
				}
				radiusLimit = ActualWidth * 0.8;
				if (outerRadius > radiusLimit)
				{
					outerRadius = radiusLimit;
				}
				innerRadius = Math.Min(outerRadius / 3.0, Math.Min(ActualWidth - armWidth, ActualHeight - armHeight) * 2.0 / 3.0);
			}
			else
			{
				// Equal strips: inner radius is half the strip up to 64, outer is inner plus
				// strip, capped by both control sides; a strip of 20 gives inner 10 and outer 30.
				innerRadius = Math.Min(64.0, armWidth / 2.0);
				outerRadius = innerRadius + armWidth;
				if (outerRadius > ActualHeight)
				{
					outerRadius = ActualHeight;
				}
				if (outerRadius > ActualWidth)
				{
					outerRadius = ActualWidth;
				}
			}
			switch (alignment)
			{
			case BowAlignment.SouthWest:
				// Only one label alignment is set per draw, horizontal when the vertical strip is
				// thicker and vertical otherwise; the other keeps whatever value it already had.
				if (armWidth > armHeight)
				{
					label.HorizontalAlignment = HorizontalAlignment.Right;
				}
				else
				{
					label.VerticalAlignment = VerticalAlignment.Bottom;
				}
				// Traces top edge, outer arc down the right side, bottom of the vertical strip, up
				// its inner edge, inner arc, along the horizontal strip's lower edge and back to
				// the start; the other cases mirror this horizontally, vertically or both, with
				// arc sweep directions swapped to match.
				point.X = 0.0;
				point.Y = 0.0;
				pathFigure.StartPoint = point;
				point.X = ActualWidth - outerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = ActualWidth;
				point.Y = outerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0.0, isLargeArc: false, SweepDirection.Clockwise, isStroked: true));
				point.Y = ActualHeight;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = ActualWidth - armWidth;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = armHeight + innerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X -= innerRadius;
				point.Y -= innerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0.0, isLargeArc: false, SweepDirection.Counterclockwise, isStroked: true));
				point.X = 0.0;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = 0.0;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				break;
			case BowAlignment.SouthEast:
				if (armWidth > armHeight)
				{
					label.HorizontalAlignment = HorizontalAlignment.Left;
				}
				else
				{
					label.VerticalAlignment = VerticalAlignment.Bottom;
				}
				point.X = ActualWidth;
				point.Y = 0.0;
				pathFigure.StartPoint = point;
				point.X = outerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = 0.0;
				point.Y = outerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0.0, isLargeArc: false, SweepDirection.Counterclockwise, isStroked: true));
				point.Y = ActualHeight;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = armWidth;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = armHeight + innerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X += innerRadius;
				point.Y -= innerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0.0, isLargeArc: false, SweepDirection.Clockwise, isStroked: true));
				point.X = ActualWidth;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = 0.0;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				break;
			case BowAlignment.NorthWest:
				if (armWidth > armHeight)
				{
					label.HorizontalAlignment = HorizontalAlignment.Right;
				}
				else
				{
					label.VerticalAlignment = VerticalAlignment.Top;
				}
				point.X = 0.0;
				point.Y = ActualHeight;
				pathFigure.StartPoint = point;
				point.X = ActualWidth - outerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = ActualWidth;
				point.Y = ActualHeight - outerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0.0, isLargeArc: false, SweepDirection.Counterclockwise, isStroked: true));
				point.Y = 0.0;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = ActualWidth - armWidth;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = ActualHeight - armHeight - innerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X -= innerRadius;
				point.Y += innerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0.0, isLargeArc: false, SweepDirection.Clockwise, isStroked: true));
				point.X = 0.0;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = ActualHeight;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				break;
			case BowAlignment.NorthEast:
				if (armWidth > armHeight)
				{
					label.HorizontalAlignment = HorizontalAlignment.Left;
				}
				else
				{
					label.VerticalAlignment = VerticalAlignment.Top;
				}
				point.X = ActualWidth;
				point.Y = ActualHeight;
				pathFigure.StartPoint = point;
				point.X = outerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = 0.0;
				point.Y = ActualHeight - outerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(outerRadius, outerRadius), 0.0, isLargeArc: false, SweepDirection.Clockwise, isStroked: true));
				point.Y = 0.0;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X = armWidth;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = ActualHeight - armHeight - innerRadius;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.X += innerRadius;
				point.Y += innerRadius;
				pathFigure.Segments.Add(new ArcSegment(point, new Size(innerRadius, innerRadius), 0.0, isLargeArc: false, SweepDirection.Counterclockwise, isStroked: true));
				point.X = ActualWidth;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				point.Y = ActualHeight;
				pathFigure.Segments.Add(new LineSegment(point, isStroked: true));
				break;
			}
			pathGeometry.Figures.Add(pathFigure);
			// A fresh geometry replaces the old one on every call.
			path.Data = pathGeometry;
		}
	}
}
