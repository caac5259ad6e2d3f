/*
 * Static helpers that let view-model actions work on named controls in the view of a
 * Caliburn.Micro ActionExecutionContext, either moving a control to a visual state or scrolling
 * it. Each public method finds the control by name with FindName on the context's view. It does
 * nothing if the context, the view, the name or the control is missing or of the wrong type.
 * Scrolling accepts a ListBox, in which case its scroll host is used, or a ScrollViewer found
 * directly by that name.
 */
namespace MediaOwl.Common
{
    using System.Windows;
    using System.Windows.Controls;

    using Caliburn.Micro;

    public class ViewHelper
    {
        #region Enums

        public enum ScrollTo
        {
            Top = 0,
            Bottom = 1,
            Left = 2,
            Right = 3
        }

        public enum ScrollToOffset
        {
            Vertical = 0,
            Horizontal = 1
        }

        #endregion

        #region Public Methods and Operators

        public static void ShowAnimation(ActionExecutionContext context, string controlName, string animationName)
        {
            var control = FindControl<Control>(context, controlName);
            if (control == null) return;
            VisualStateManager.GoToState(control, animationName, true);
        }

        public static void SetScroll(ActionExecutionContext context, string controlName, ScrollTo scrollTo = ScrollTo.Top)
        {
            var listBox = FindControl<ListBox>(context, controlName);
            // A ListBox with that name takes precedence; otherwise the name is looked up as a
            // ScrollViewer. If neither resolves, the method returns without scrolling.
            var scrollViewer = listBox != null
                                   ? listBox.GetScrollHost()
                                   : FindControl<ScrollViewer>(context, controlName);
            if (scrollViewer == null) return;

            switch (scrollTo)
            {
                case ScrollTo.Top:
                    scrollViewer.ScrollToTop();
                    break;
                case ScrollTo.Bottom:
                    scrollViewer.ScrollToBottom();
                    break;
                case ScrollTo.Left:
                    scrollViewer.ScrollToLeft();
                    break;
                case ScrollTo.Right:
                    scrollViewer.ScrollToRight();
                    break;
            }
        }

        /// <summary>
        /// Any value other than Vertical scrolls horizontally, by the given offset.
        /// </summary>
        public static void SetScroll(ActionExecutionContext context, string controlName, double offset, ScrollToOffset scrollTo = ScrollToOffset.Vertical)
        {
            var listBox = FindControl<ListBox>(context, controlName);
            var scrollViewer = listBox != null
                                   ? listBox.GetScrollHost()
                                   : FindControl<ScrollViewer>(context, controlName);
            if (scrollViewer == null) return;

            if (scrollTo == ScrollToOffset.Vertical)
                scrollViewer.ScrollToVerticalOffset(offset);
            else
                scrollViewer.ScrollToHorizontalOffset(offset);
        }

        #endregion

        #region Methods

        private static T FindControl<T>(ActionExecutionContext context, string controlName) where T : class
        {
            return FindControl<T>(GetFrameworkElementFromContext(context), controlName);
        }

        private static FrameworkElement GetFrameworkElementFromContext(ActionExecutionContext context)
        {
            // Returns null instead of throwing when there is no context or view, and the "as" cast
            // also gives null when the view is not a FrameworkElement.
            if (context == null || context.View == null) return null;
            return context.View as FrameworkElement;
        }

        private static T FindControl<T>(FrameworkElement view, string controlName) where T : class
        {
            // An empty or whitespace name returns null without a lookup, and a found element that
            // is not a T also yields null through the "as" cast.
            if (view == null || string.IsNullOrWhiteSpace(controlName)) return default(T);
            return view.FindName(controlName) as T;
        }

        #endregion
    }
}
