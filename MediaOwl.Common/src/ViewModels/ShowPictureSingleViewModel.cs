/*
 * View model that shows one picture in an Image element it owns and switches between fit-to-screen
 * and original size. WithPicture stores the bitmap and title and runs LoadImage, which shows a
 * busy state and then sets the Image source. The Image's opened and failed events clear that busy
 * state, and a failure also shows a message dialog in this screen. Because of the NonShared
 * policy, MEF creates a new instance for each import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using MediaOwl.Common.Busy;
using MediaOwl.Common.Dialog;
using MediaOwl.Common.ScreenManagement;

namespace MediaOwl.Common.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class ShowPictureSingleViewModel : Workitem<IWorkspace>
    {
        private BitmapSource picture;
        private bool isOriginalSize;
        private Image image;
        private ScrollBarVisibility scrollBarVisibility;

        public ShowPictureSingleViewModel()
        {
            ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;

            Image = new Image();
            // Busy state ends when the Image reports that it has opened, not when LoadImage
            // assigns the source.
            Image.ImageOpened += delegate
                {
                    Run.Coroutine(Show.NotBusy(this));
                };

            Image.ImageFailed += (s, e) =>
                {
                    Run.Coroutine(Show.NotBusy(this));
                    // The dialog text names the failing source and gives the exception message.
                    Run.Coroutine(
                        Show.Dialog<DialogMessageViewModel>().In(this).Configured(
                            x => x.WithData(string.Format("Could not open the picture {0}; {1}", e.OriginalSource, e.ErrorException.Message))));
                };
        }

        // True -> original size
        // False -> fit to screen
        public bool IsOriginalSize
        {
            get { return isOriginalSize; }
            set
            {
                isOriginalSize = value;
                NotifyOfPropertyChange(() => IsOriginalSize);
                // Setting the flag resizes the Image at once, so it reads picture, which
                // WithPicture must have set first; if picture is still null, the resize throws.
                ChangeSize();
            }
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                NotifyOfPropertyChange(() => Image);
            }
        }

        public ScrollBarVisibility ScrollBarVisibility
        {
            get { return scrollBarVisibility; }
            set
            {
                scrollBarVisibility = value;
                NotifyOfPropertyChange(() => ScrollBarVisibility);
            }
        }

        public void WithPicture(BitmapSource bitmapImage, string title)
        {
            picture = bitmapImage;
            DisplayName = title;

            Run.Coroutine(LoadImage());
        }

        public void WithPicture(Uri imageUri, string title)
        {
            picture = new BitmapImage(imageUri);
            DisplayName = title;

            Run.Coroutine(LoadImage());
        }

        public IEnumerable<IResult> LoadImage()
        {
            // Busy is yielded first so the overlay is requested before the source is assigned.
            yield return Show.Busy(this);

            Image.Source = picture;
        }

        public void ChangeSize()
        {
            if(IsOriginalSize)
            {
                // Original size uses the bitmap's pixel dimensions, centred, with scrollbars shown
                // when needed.
                Image.Height = picture.PixelHeight;
                Image.Width = picture.PixelWidth;

                Image.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                Image.VerticalAlignment = VerticalAlignment.Center;

                ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            }
            else
            {
                // NaN resets Width and Height to automatic sizing so the stretched Image fits its
                // container, and scrolling is turned off.
                Image.Height = double.NaN;
                Image.Width = double.NaN;
                Image.HorizontalAlignment = HorizontalAlignment.Stretch;
                Image.VerticalAlignment = VerticalAlignment.Stretch;

                ScrollBarVisibility = ScrollBarVisibility.Disabled;
            }
        }
    }
}
