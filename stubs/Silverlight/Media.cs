// Stand-in for Silverlight's image sources, ImageBrush and IValueConverter. A BitmapImage opens the
// file at its absolute UriSource and reads its pixel size from the PNG header; nothing is decoded.
using System;
using System.Globalization;
using System.IO;

namespace System.Windows.Media
{
    public class ImageSource : DependencyObject
    {
    }

    public class ImageBrush : DependencyObject
    {
        public ImageSource ImageSource { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapSource : ImageSource
    {
        public int PixelWidth { get; protected set; }

        public int PixelHeight { get; protected set; }
    }

    public class BitmapImage : BitmapSource
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; private set; }

        internal void Open()
        {
            // Signature (8 bytes), IHDR length and type (8), then width and height, big-endian.
            var header = new byte[24];
            using (var stream = File.OpenRead(UriSource.LocalPath))
            {
                if (stream.Read(header, 0, header.Length) < header.Length || !header.AsSpan(0, PngSignature.Length).SequenceEqual(PngSignature))
                    throw new InvalidDataException("Not a PNG image: " + UriSource);
            }

            PixelWidth = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
            PixelHeight = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
