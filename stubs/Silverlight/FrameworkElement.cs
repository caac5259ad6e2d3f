// Stand-in for Silverlight's System.Windows element base, its layout enums, routed event
// arguments, StyleTypedPropertyAttribute and VisualStateManager. Nothing is laid out or drawn.
using System;

namespace System.Windows
{
    public class FrameworkElement : DependencyObject
    {
        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
        }

        public string Name { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Finds the element with this name in this element and its content.
        /// </summary>
        public virtual object FindName(string name)
        {
            return Name == name ? this : null;
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Stretch
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
        public Exception ErrorException { get; internal set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class StyleTypedPropertyAttribute : Attribute
    {
        public string Property { get; set; }

        public Type StyleTargetType { get; set; }
    }

    /// <summary>
    /// Records the state that a control was sent to; there are no storyboards to run.
    /// </summary>
    public static class VisualStateManager
    {
        public static readonly DependencyProperty CurrentStateProperty = DependencyProperty.Register("CurrentState", typeof(string), typeof(VisualStateManager), null);

        public static bool GoToState(Controls.Control control, string stateName, bool useTransitions)
        {
            control.SetValue(CurrentStateProperty, stateName);
            return true;
        }
    }
}
