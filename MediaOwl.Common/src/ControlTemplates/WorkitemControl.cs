/*
 * Defines a content control that carries two extra bindable values, a dialog context and a busy
 * context, next to its ordinary content, for its template to bind to. The StyleTypedProperty
 * attribute tells design tools that a property named OverlayStyle takes a style targeting Border.
 */
using System.Windows;
using System.Windows.Controls;

namespace MediaOwl.Common.ControlTemplates
{
    [StyleTypedProperty(Property = "OverlayStyle", StyleTargetType = typeof(Border))]
	public class WorkitemControl : ContentControl
	{
        /// <summary>
        /// Both contexts are registered as plain object dependency properties that default to null,
        /// so a view model of any type can be bound to them.
        /// </summary>
        public static readonly DependencyProperty DialogContextProperty = DependencyProperty.Register("DialogContext", typeof(object), typeof(WorkitemControl), new PropertyMetadata(null));

        [System.ComponentModel.Description("Gets or sets a value indicating the Dialog Context displayed to the user.")]
        [System.ComponentModel.Category("Common Properties")]
        public object DialogContext
        {
            get { return GetValue(DialogContextProperty); }
            set { SetValue(DialogContextProperty, value); }
        }

        public static readonly DependencyProperty BusyContextProperty = DependencyProperty.Register("BusyContext", typeof(object), typeof(WorkitemControl), new PropertyMetadata(null));

        [System.ComponentModel.Category("Common Properties")]
        [System.ComponentModel.Description("Gets or sets a value indicating the Busy Context displayed to the user.")]
        public object BusyContext
        {
            get { return GetValue(BusyContextProperty); }
            set { SetValue(BusyContextProperty, value); }
        }

        public WorkitemControl()
        {
            this.DefaultStyleKey = typeof(WorkspaceControl);
        }
	}
}
