/*
 * Turns an image path string into a BitmapImage for display as a thumbnail in a WPF binding.
 * Convert first uses a prebuilt "-thumb" file beside the image. Otherwise it hands the image to
 * ConvertImage. ConvertImage loads the image and, if it is larger than 106 by 72 pixels, loads it
 * again decoded at a size that fits while keeping the aspect ratio. Empty input, missing files and
 * load errors give null, and ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using log4net;

namespace LostPhotos
{
    /// <summary>
    /// Converts relative and full path into BitmapImage.
    /// Handles empty path and errors by returning null.
    /// </summary>
    internal class PathToThumbnailConverter : IValueConverter
    {

        /// <summary>
        /// Bounding box for thumbnails: ConvertImage scales images so that neither dimension is
        /// larger than these.
        /// </summary>
        private const int Maxheight = 72;
        private const int Maxwidth = 106;

        protected readonly ILog
            Log = LogManager.GetLogger("MyLogger");

        #region IValueConverter Members


        /// <summary>
        /// Convert full or relative path to a full path then load a BitmapImage.
        /// A stored "-thumb" file next to the image is used when present.
        /// If image is >large< replace that with a decoded bitmap, resized to fit 106 x 72
        /// </summary>
        /// <param name="value">path to parse</param>
        /// <param name="targetType">unused</param>
        /// <param name="parameter">unused</param>
        /// <param name="culture">unused</param>
        /// <returns>BitmapImage or null</returns>
        public object Convert(object value, Type targetType, object parameter,
           CultureInfo culture)
        {

            // A value that is not a string becomes null here and falls through to the final null
            // return.
            string fullName = value as string;
            try
            {
                if (!string.IsNullOrEmpty(fullName))
                {
                    // The suffix goes after the full name, extension included, so photo.jpg looks
                    // for photo.jpg-thumb.
                    string fullThumbName = fullName + "-thumb";
                    var fiThumb = new FileInfo(fullThumbName);
                    // A zero-length thumbnail is skipped and the original image is used instead. A
                    // stored thumbnail is shown as is, without resizing.
                    if (fiThumb.Exists && fiThumb.Length > 0)
                    {
                        var result = new BitmapImage();
                        result.BeginInit();
                        // With OnLoad the whole file is read during EndInit, so the file is not
                        // held open after loading.
                        result.CacheOption = BitmapCacheOption.OnLoad;
                        result.UriSource = new Uri(fiThumb.FullName);
                        result.EndInit();
                        return result;
                    }

                    var fi = new FileInfo(fullName);

                    if (fi.Exists && fi.Length > 0)
                    {
                        return ConvertImage(fi.FullName);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in file access or decoding gives null, so the binding shows no image
                // instead of throwing.
                return null;
            }

            return null;
        }

        public static BitmapImage ConvertImage(String fullName)
        {
            
            var bmi = new BitmapImage();
            
            bmi.BeginInit();
            bmi.CacheOption = BitmapCacheOption.OnLoad;
            bmi.UriSource = new Uri(fullName);
            bmi.EndInit();

            int height;
            int width;
            if (bmi.PixelHeight > Maxheight)
            {
                height = Maxheight;
                // The math is done in decimal and the cast to int truncates. For 400x300, width is
                // 72*400/300 = 96, so the result is 96x72. For 800x300, width would be 192, which
                // is over 106, so it becomes 106x39.
                width = (int)(Maxheight * (decimal)bmi.PixelWidth / bmi.PixelHeight);
                if (width > Maxwidth)
                {
                    width = Maxwidth;
                    height = (int)(Maxwidth * (decimal)bmi.PixelHeight / bmi.PixelWidth);
                }
            }
            else
            {
                if (bmi.PixelWidth > Maxwidth)
                {
                    width = Maxwidth;
                    // Only the width is too large here. For 200x50 the result is 106 wide and
                    // 106*50/200 = 26.5, which truncates to 26 high.
                    height = (int)(Maxwidth * (decimal)bmi.PixelHeight / bmi.PixelWidth);
                }
                else
                {
                    // An image within both limits is returned as first loaded, with no second
                    // decode.
                    return bmi;
                }
            }

            // The second load decodes directly at the computed size; both decode dimensions are
            // set, so the truncated values are used exactly.
            bmi = new BitmapImage();
            bmi.BeginInit();
            bmi.DecodePixelWidth = width;
            bmi.DecodePixelHeight = height;
            bmi.CacheOption = BitmapCacheOption.OnLoad;
            bmi.UriSource = new Uri(fullName);
            bmi.EndInit();

            return bmi;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
           CultureInfo culture)
        {
            // The converter only works one way, so any attempt to convert back throws.
            throw new NotSupportedException();
        }
        #endregion
    }
}
