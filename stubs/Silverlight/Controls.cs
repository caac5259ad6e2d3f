// Stand-in for Silverlight's System.Windows.Controls and the Silverlight Toolkit's scrolling
// extension methods. No templates are applied and nothing is drawn: an Image opens its bitmap to
// raise ImageOpened or ImageFailed, a ListBox holds the ScrollViewer that its template would, and a
// ScrollViewer keeps its offsets within the scrollable size that layout would give it.
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        protected object DefaultStyleKey { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        public override object FindName(string name)
        {
            var content = Content as FrameworkElement;
            return base.FindName(name) ?? (content == null ? null : content.FindName(name));
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class Border : FrameworkElement
    {
    }

    public class ListBox : Control
    {
        public ListBox()
        {
            ScrollHost = new ScrollViewer();
        }

        internal ScrollViewer ScrollHost { get; private set; }
    }

    public enum ScrollBarVisibility
    {
        Disabled,
        Auto,
        Hidden,
        Visible
    }

    public class ScrollViewer : ContentControl
    {
        public double VerticalOffset { get; private set; }

        public double HorizontalOffset { get; private set; }

        /// <summary>
        /// Set in place of layout: how far the content reaches beyond the viewport.
        /// </summary>
        public double ScrollableHeight { get; set; }

        public double ScrollableWidth { get; set; }

        public void ScrollToVerticalOffset(double offset)
        {
            VerticalOffset = Math.Max(0, Math.Min(offset, ScrollableHeight));
        }

        public void ScrollToHorizontalOffset(double offset)
        {
            HorizontalOffset = Math.Max(0, Math.Min(offset, ScrollableWidth));
        }
    }

    /// <summary>
    /// The Toolkit's extension methods.
    /// </summary>
    public static class ScrollViewerExtensions
    {
        public static ScrollViewer GetScrollHost(this ListBox control)
        {
            return control.ScrollHost;
        }

        public static void ScrollToTop(this ScrollViewer viewer)
        {
            viewer.ScrollToVerticalOffset(0);
        }

        public static void ScrollToBottom(this ScrollViewer viewer)
        {
            viewer.ScrollToVerticalOffset(viewer.ScrollableHeight);
        }

        public static void ScrollToLeft(this ScrollViewer viewer)
        {
            viewer.ScrollToHorizontalOffset(0);
        }

        public static void ScrollToRight(this ScrollViewer viewer)
        {
            viewer.ScrollToHorizontalOffset(viewer.ScrollableWidth);
        }
    }

    public class Image : FrameworkElement
    {
        private ImageSource source;

        public event EventHandler<RoutedEventArgs> ImageOpened = delegate { };

        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed = delegate { };

        public ImageSource Source
        {
            get { return source; }
            set
            {
                source = value;
                if (source == null)
                    return;

                try
                {
                    var bitmap = source as BitmapImage;
                    if (bitmap != null)
                        bitmap.Open();
                }
                catch (Exception exception)
                {
                    ImageFailed(this, new ExceptionRoutedEventArgs { OriginalSource = this, ErrorException = exception });
                    return;
                }

                ImageOpened(this, new RoutedEventArgs { OriginalSource = this });
            }
        }
    }
}
