/*
 * xUnit tests of MediaOwl.Common, run against the Caliburn.Micro and Silverlight classes under
 * stubs: message boxes and dialogs as coroutine results, the busy indicator, settings in isolated
 * storage, WebClient downloads, the single-picture viewer, two value converters and ViewHelper's
 * scrolling and visual states. Most tests take their view models from IoC after the constructor's
 * Program.Start. The Then helper appends a step after a result, so a test can see whether the
 * coroutine went on past it. A finished dialog and a settings read that reports to onFail go on. A
 * dialog error and a failed download stop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.Converters;
using MediaOwl.Common.Dialog;
using MediaOwl.Common.IsolatedStorage;
using MediaOwl.Common.Messages;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Common.ViewModels;
using Xunit;

namespace MediaOwl.Tests
{
    public class CommonTests : IHandle<SettingsUpdatedMessage>
    {
        /// <summary>
        /// Holds the announcements this instance receives, one list per test, since xUnit creates a
        /// new instance for each test.
        /// </summary>
        private readonly List<SettingsUpdatedMessage> updates = new List<SettingsUpdatedMessage>();

        public CommonTests()
        {
            // Runs before every test, because of that per-test instance.
            Program.Start();
        }

        public void Handle(SettingsUpdatedMessage message)
        {
            updates.Add(message);
        }

        /// <summary>
        /// Next runs only when the enumerator is advanced past the yielded result. A coroutine that
        /// stops at the result never calls it, which is what the tests check.
        /// </summary>
        private static IEnumerable<IResult> Then(IResult result, Action next)
        {
            yield return result;
            next();
        }

        [Fact]
        public void MessageBoxOffersTheButtonsOfItsTypeAndReturnsTheOneClicked()
        {
            var box = Show.MessageBox("Save?", null, DialogType.YesNoCancel);
            DialogMessageViewModel dialog = null;
            DialogResult? answer = null;
            // Captures the dialog view model that the message box shows, so the test can read its
            // buttons and press one.
            box.Configured(x => dialog = x);
            Run.Coroutine(Then(box, () => answer = dialog.DialogMessageResult));

            Assert.True(dialog.IsActive);
            Assert.Equal("Dialog", dialog.DisplayName);
            Assert.Equal(new[] { true, true, true, false }, new[] { dialog.HasYes, dialog.HasNo, dialog.HasCancel, dialog.HasOk });
            // Still null: the coroutine waits on the open dialog, so the continuation has not run
            // yet.
            Assert.Null(answer);

            // Pressing No completes the result. The continuation then reads No from
            // DialogMessageResult, and the dialog is no longer active.
            dialog.No();

            Assert.Equal(DialogResult.No, answer);
            Assert.False(dialog.IsActive);
        }

        [Fact]
        public void ScreenShowsItsDialogsOneAtATimeFirstInFirstOut()
        {
            var screen = new ExtendedScreen();
            var first = IoC.Get<DialogMessageViewModel>();
            var second = IoC.Get<DialogMessageViewModel>();
            var closed = new List<DialogMessageViewModel>();
            // Both dialogs target the same screen. The second waits behind the first instead of
            // opening at once.
            Run.Coroutine(Then(Show.Dialog(first).In(screen), () => closed.Add(first)));
            Run.Coroutine(Then(Show.Dialog(second).In(screen), () => closed.Add(second)));

            Assert.Same(first, screen.ActiveDialog);
            Assert.False(second.IsActive);

            // Ok on the first closes it, which resumes its coroutine and brings up the queued
            // second dialog.
            first.Ok();

            Assert.Same(second, screen.ActiveDialog);
            Assert.True(second.IsActive);
            Assert.Equal(new[] { first }, closed);

            // Cancel still lets this coroutine go on: the final list shows that the second
            // continuation ran.
            second.Cancel();

            Assert.False(screen.HasActiveDialog);
            Assert.Equal(new[] { first, second }, closed);
        }

        [Fact]
        public void DialogErrorStopsTheCoroutine()
        {
            var dialog = IoC.Get<DialogMessageViewModel>();
            var reached = false;
            Run.Coroutine(Then(Show.Dialog(dialog), () => reached = true));

            // With an error set, Ok ends the coroutine instead of resuming it. The assertion below
            // checks that the continuation never ran.
            dialog.DialogError = new InvalidOperationException();
            dialog.Ok();

            Assert.False(reached);
        }

        [Fact]
        public void BusyIndicatorShowsPercentageCancelsAndHides()
        {
            var screen = new ExtendedScreen();
            var cancelled = false;
            // The 8 makes the indicator determinate, as IsIndeterminate shows below. WithData
            // supplies the title, a message and a cancel button, which the next assertions check.
            Run.Coroutine(Show.Busy(screen, 8).Configured(x => ((DialogBusyViewModel)x).WithData("Loading", "pictures", true)));

            var busy = (DialogBusyViewModel)screen.CurrentBusyViewModel;
            Assert.True(screen.IsBusy);
            Assert.Equal("Loading", busy.DisplayName);
            Assert.True(busy.HasMessage && busy.HasCancel);
            Assert.False(busy.IsIndeterminate);

            busy.UpdatePercentage(1);
            // One step of the 8 is 12.5 percent, and the expected value is 12, without the
            // fraction.
            Assert.Equal(12, busy.Percentage);

            busy.Canceled += delegate { cancelled = true; };
            busy.Cancel();
            Assert.True(cancelled);

            // A second Show.Busy keeps the indicator on screen.
            Run.Coroutine(Show.Busy(screen));
            Assert.Same(busy, screen.CurrentBusyViewModel);

            // A single NotBusy hides the indicator even after the two Show.Busy calls.
            Run.Coroutine(Show.NotBusy(screen));
            Assert.False(screen.IsBusy);
        }

        [Fact]
        public void SettingsAreSavedReadBackAndAnnounced()
        {
            // Once subscribed, Handle records the announcements of both the save and the read.
            IoC.Get<IEventAggregator>().Subscribe(this);
            var manager = IoC.Get<ISettingsManager>();
            manager.CurrentSettings.SavedModuleSelection.Add("Modules/A.xap");
            Settings read = null;
            try
            {
                Run.Coroutine(manager.SaveSettings());
                // A second manager, built directly rather than taken from IoC, reads back what the
                // first one saved.
                var other = new SettingsManager(IoC.Get<IEventAggregator>());
                Run.Coroutine(other.GetSettings(x => read = x));

                Assert.Equal(new[] { "Modules/A.xap" }, read.SavedModuleSelection);
                Assert.Same(read, other.CurrentSettings);
                // There are two announcements, in order. The save carries the first manager's
                // settings, and the read carries the object it returned.
                Assert.Equal(new[] { manager.CurrentSettings, read }, updates.ConvertAll(x => x.NewSettings));
            }
            finally
            {
                // Removes the file so that later tests start without saved settings.
                DeleteSettingsFile();
            }
        }

        [Fact]
        public void UnreadableSettingsGoToOnFailAndKeepTheSettings()
        {
            // Puts text that is not XML into the settings file, so that reading it fails.
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var writer = new StreamWriter(store.CreateFile("settings.xml")))
                writer.Write("not xml");
            var manager = IoC.Get<ISettingsManager>();
            var kept = manager.CurrentSettings;
            Exception error = null;
            var reached = false;
            try
            {
                Run.Coroutine(Then(manager.GetSettings(x => { }, x => error = x), () => reached = true));
            }
            finally
            {
                // The file is removed before the assertions, so a failing assertion cannot leave
                // it behind for other tests.
                DeleteSettingsFile();
            }

            Assert.NotNull(error);
            // Unlike a dialog error, a read failure goes to onFail, and the coroutine still
            // continues.
            Assert.True(reached);
            // The failed read keeps the settings object that was there before.
            Assert.Same(kept, manager.CurrentSettings);

            // No file at all is no error.
            error = null;
            Run.Coroutine(manager.GetSettings(x => { }, x => error = x));
            Assert.Null(error);
        }

        private static void DeleteSettingsFile()
        {
            // The tests take settings.xml in the application's user store to be the settings file.
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                store.DeleteFile("settings.xml");
        }

        [Fact]
        public void DownloadsAStringAndAStream()
        {
            // A three-byte temporary file, fetched once as text and once as a stream of length 3.
            var uri = new Uri(Program.TempFile(new byte[] { 111, 119, 108 }));
            string text = null;
            long length = 0;

            Run.Coroutine(new WebClientDownload(uri, x => text = x));
            Run.Coroutine(new WebClientDownload(uri, (Stream x) => length = x.Length));

            // The downloads complete asynchronously, so the test polls until both callbacks have
            // stored a value.
            Program.WaitUntil(() => text != null && length > 0);
            Assert.Equal("owl", text);
            Assert.Equal(3, length);
        }

        [Fact]
        public void DownloadFailureReachesOnFailAndStopsTheCoroutine()
        {
            // A fresh GUID name gives a path where no file exists.
            var missing = new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"));
            Exception error = null;
            var reached = false;

            Run.Coroutine(Then(new WebClientDownload(missing, (string x) => { }, x => error = x), () => reached = true));

            Program.WaitUntil(() => error != null);
            // Gives a continuation that would follow the failure time to run, so a pass means it
            // was skipped.
            Thread.Sleep(100);
            Assert.False(reached);
        }

        [Fact]
        public void PictureViewerOpensThePictureAndSwitchesBetweenOriginalSizeAndFit()
        {
            var viewer = IoC.Get<ShowPictureSingleViewModel>();

            // The PNG built here has a header of 640 by 480. The picture is opened inside
            // WithPicture, so busy is already off on the next line.
            viewer.WithPicture(new Uri(Program.TempFile(Program.Png(640, 480))), "Owl");

            Assert.False(viewer.IsBusy);
            Assert.Equal("Owl", viewer.DisplayName);
            viewer.IsOriginalSize = true;
            // Original size gives the image the bitmap's pixel size and automatic scroll bars.
            Assert.Equal(new[] { 640.0, 480.0 }, new[] { viewer.Image.Width, viewer.Image.Height });
            Assert.Equal(ScrollBarVisibility.Auto, viewer.ScrollBarVisibility);
            viewer.IsOriginalSize = false;
            // Fit returns the width to NaN, the element's unset default, stretches the image and
            // disables scrolling.
            Assert.True(double.IsNaN(viewer.Image.Width));
            Assert.Equal(HorizontalAlignment.Stretch, viewer.Image.HorizontalAlignment);
            Assert.Equal(ScrollBarVisibility.Disabled, viewer.ScrollBarVisibility);
        }

        [Fact]
        public void PictureThatCannotBeOpenedShowsAFailureDialog()
        {
            var viewer = IoC.Get<ShowPictureSingleViewModel>();

            // Three bytes are too short for the PNG header that the bitmap reads, so opening fails
            // and the viewer shows a dialog instead of the picture.
            viewer.WithPicture(new Uri(Program.TempFile(new byte[] { 1, 2, 3 })), "Broken");

            Assert.False(viewer.IsBusy);
            var dialog = (DialogMessageViewModel)viewer.ActiveDialog;
            Assert.StartsWith("Could not open the picture", dialog.DialogMessage);
            Assert.True(dialog.HasOk);
        }

        [Fact]
        public void ConvertersMapRatingsAndImageSources()
        {
            var rating = new FiveStarRatingConverter();
            // Four stars become 4 / 5 = 0.8 and convert back to 4. The precision of 10 decimal
            // places absorbs floating-point error.
            Assert.Equal(0.8, (double)rating.Convert(4, null, null, CultureInfo.InvariantCulture), 10);
            Assert.Equal(4.0, (double)rating.ConvertBack(0.8, null, null, CultureInfo.InvariantCulture), 10);
            // -1 is not scaled: it comes back as the double -1.0, not -0.2.
            Assert.Equal(-1.0, rating.Convert(-1, null, null, CultureInfo.InvariantCulture));

            var images = new ImageSourceConverter();
            var remote = (BitmapImage)images.Convert("https://example.org/owl.png", null, null, CultureInfo.InvariantCulture);
            var local = (BitmapImage)images.Convert("Images/owl.png", null, null, CultureInfo.InvariantCulture);
            // An absolute address keeps an absolute UriSource. A plain path stays relative, and
            // ConvertBack returns that path as given.
            Assert.True(remote.UriSource.IsAbsoluteUri);
            Assert.False(local.UriSource.IsAbsoluteUri);
            Assert.Equal("Images/owl.png", images.ConvertBack(local, null, null, CultureInfo.InvariantCulture));
            Assert.Null(images.Convert(null, null, null, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void ViewHelperScrollsAndChangesVisualState()
        {
            var list = new ListBox { Name = "Pictures" };
            // No layout runs, so the scrollable sizes are set by hand. Offsets then clamp to
            // 0..300 vertically and 0..200 horizontally.
            var viewer = new ScrollViewer { Name = "Text", ScrollableHeight = 300, ScrollableWidth = 200 };
            // Text lies two levels deep: the UserControl's FindName falls through to its Panel
            // content, whose FindName reaches the viewer.
            var context = new ActionExecutionContext { View = new UserControl { Content = new ContentControl { Name = "Panel", Content = viewer } } };
            list.GetScrollHost().ScrollableHeight = 100;

            ViewHelper.SetScroll(context, "Text", ViewHelper.ScrollTo.Bottom);
            ViewHelper.SetScroll(context, "Text", ViewHelper.ScrollTo.Right);
            // Bottom and Right land on the full scrollable sizes, 300 and 200.
            Assert.Equal(new[] { 300.0, 200.0 }, new[] { viewer.VerticalOffset, viewer.HorizontalOffset });
            ViewHelper.SetScroll(context, "Text", 50, ViewHelper.ScrollToOffset.Horizontal);
            // An explicit offset of 50 lies within 0..200, so it is kept as given.
            Assert.Equal(50, viewer.HorizontalOffset);

            context.View = new UserControl { Content = list };
            // For a ListBox the helper scrolls the list's own ScrollViewer, so Bottom gives that
            // viewer's 100 rather than anything from the outer view.
            ViewHelper.SetScroll(context, "Pictures", ViewHelper.ScrollTo.Bottom);
            Assert.Equal(100, list.GetScrollHost().VerticalOffset);
            ViewHelper.SetScroll(context, "Pictures", ViewHelper.ScrollTo.Top);
            Assert.Equal(0, list.GetScrollHost().VerticalOffset);

            ViewHelper.ShowAnimation(context, "Pictures", "Expanded");
            // The named control is sent to the state, which VisualStateManager records in
            // CurrentStateProperty.
            Assert.Equal("Expanded", list.GetValue(VisualStateManager.CurrentStateProperty));

            // A missing name or view does nothing.
            ViewHelper.SetScroll(context, "Missing", ViewHelper.ScrollTo.Bottom);
            ViewHelper.ShowAnimation(new ActionExecutionContext(), "Pictures", "Collapsed");
            // Still Expanded: the missing name and the context without a view changed nothing and
            // threw nothing.
            Assert.Equal("Expanded", list.GetValue(VisualStateManager.CurrentStateProperty));
        }
    }
}
