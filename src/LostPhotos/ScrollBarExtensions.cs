using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace LostPhotos
{
	public static class ScrollBarExtensions
	{
		/// <summary>
		/// Expects the ListBox template's first visual child to be a Border that wraps the
		/// ScrollViewer, and returns null for any other shape. Call it after the template is
		/// applied.
		/// </summary>
		public static ScrollViewer GetScrollViewer(this ListBox listBox)
		{
			var border = VisualTreeHelper.GetChild(listBox, 0) as Border;
			if (border != null)
			{
				var scrollViewer = border.Child as ScrollViewer;
				if (scrollViewer != null)
				{
					return scrollViewer;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		///<summary>
		/// Gets the location of the center of the scrollbar's thumb,
		/// measured in device-independent units.
		///</summary>
		public static double GetThumbCenter(this ScrollBar s)
		{
			var thumbLength = s.GetThumbLength();
			var range = s.Maximum - s.Minimum;
			// Maps Value from [Min, Max] onto [Min + L/2, Max - L/2]. For example, Min 0, Max 100,
			// ViewportSize 100 gives L 50, and Value 50 gives 25 + 50 * 50/100 = 50.
			var thumbCenter = (thumbLength / 2) + s.Minimum + ((s.Value - s.Minimum) * ((range - thumbLength) / range));
			return thumbCenter;
		}

		///<summary>
		/// Sets the location of the center of the scrollbar's thumb.
		///</summary>
		///<param name="s">The ScrollBar whose thumb is to be positioned.</param>
		///<param name="thumbCenter">The location of the thumb's center, in scrollbar coordinates.</param>
		public static void SetThumbCenter(this ScrollBar s, double thumbCenter)
		{
			var thumbLength = s.GetThumbLength();
			var range = s.Maximum - s.Minimum;
			// Centers within half a thumb of either end snap to that end. A thumb that fills the
			// range pins to Minimum, so the division below never uses range - thumbLength <= 0.
			if (thumbCenter >= s.Maximum - (thumbLength / 2))
				s.Value = s.Maximum;
			else if (thumbCenter <= s.Minimum + (thumbLength / 2))
				s.Value = s.Minimum;
			else if (thumbLength >= range)
				s.Value = s.Minimum;
			else
				s.Value = s.Minimum + (range * ((thumbCenter - s.Minimum - thumbLength / 2) / (range - thumbLength)));
		}

		///<summary>
		/// Gets the length of the scrollbar's thumb, in device-independent units.
		///</summary>
		///<param name="s">The ScrollBar object whose thumb you want to measure.</param>
		public static double GetThumbLength(this ScrollBar s)
		{
			var range = s.Maximum - s.Minimum;
			// For example, range 100 and ViewportSize 100 give 50, and ViewportSize 0 gives 0.
			return range * s.ViewportSize / (range + s.ViewportSize);
		}

		///<summary>
		/// Sets the length of the scrollbar's thumb to the specified number of device-independent units.
		///</summary>
		///<param name="s">The ScrollBar object whose thumb is to be resized.</param>
		///<param name="thumbLength">The desired length of the thumb, in device-independent units.</param>
		public static void SetThumbLength(this ScrollBar s, double thumbLength)
		{
			var range = s.Maximum - s.Minimum;
			// Inverse of GetThumbLength. For example, range 100 and length 50 give ViewportSize
			// 100. No finite viewport reaches the full range, hence MaxValue.
			if (thumbLength < 0)
				s.ViewportSize = 0;
			else if (thumbLength < range)
				s.ViewportSize = (range * thumbLength) / (range - thumbLength);
			else
				s.ViewportSize = Double.MaxValue;
		}
	}
}
