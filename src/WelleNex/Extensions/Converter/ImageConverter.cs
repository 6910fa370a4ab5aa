/*
 * Turns a bound file path into a BitmapImage read fully at load time, optionally decoded to a
 * pixel height given as the converter parameter. Any failure gives null, and the conversion only
 * runs one way.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WelleNex.Extensions.Converter
{
    public class ImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            try
            {
                if (value == null) return null;
                FileInfo fi = new FileInfo(value.ToString());
                // Length throws for a missing file, and the catch turns that into null; an empty
                // file also gives null.
                long length = fi.Length;
                if (length == 0)
                    return null;

                var image = new BitmapImage();
                image.BeginInit();
                // Ignoring the cache makes a file rewritten at the same path decode again.
                image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                image.CacheOption = BitmapCacheOption.OnLoad;         // workaround to get rid of the file lock
                image.UriSource = new Uri(value.ToString());
                if (parameter != null)
                {
                    int i;
                    // A parameter of "120" decodes the image at 120 pixels high; a non-numeric
                    // parameter is ignored.
                    if (int.TryParse(parameter.ToString(), out i))
                        image.DecodePixelHeight = i;
                }
                image.EndInit();
                return image;
            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo cultureBindingHelper)
        {
            throw new NotSupportedException();
        }
    }
}
