/*
 * An IResult for a coroutine step that either shows a busy indicator on an IBusyCapable parent or
 * hides it. In busy mode it reuses the parent's current busy view model if the parent is already
 * busy, or else resolves a new DialogBusyViewModel from IoC. It then runs the optional configure
 * callback, sets the target value and hands the view model to the parent. In both modes Completed
 * is raised synchronously at the end of Execute, so the coroutine goes on at once rather than
 * waiting for the busy state to end.
 */
namespace MediaOwl.Common.Busy
{
    using System;

    using Caliburn.Micro;

    using MediaOwl.Common.ViewModels;

    /// <summary>
    /// This class is to show the busy dialog
    /// </summary>
    public class ShowBusy : IResult
    {
        #region Fields

        private readonly bool notBusy;

        private readonly IBusyCapable parent;

        private readonly double targetValue;

        private IBusy busy;

        private Action<IBusy> onConfigure;

        /// <summary>
        /// The <see cref="Completed"/> event.
        /// </summary>
        public event EventHandler<ResultCompletionEventArgs> Completed = delegate { };

        #endregion

        #region Constructors and Destructors

        public ShowBusy(IBusyCapable parent)
        {
            this.parent = parent;
            this.targetValue = 0;
            this.notBusy = false;
        }

        public ShowBusy(IBusyCapable parent, double targetValue)
        {
            this.parent = parent;
            this.targetValue = targetValue;
            this.notBusy = false;
        }

        public ShowBusy(IBusyCapable parent, bool notBusy)
        {
            this.parent = parent;
            // targetValue keeps its default of 0 here, which DialogBusyViewModel treats as no
            // target (indeterminate); it matters only if notBusy is false.
            this.notBusy = notBusy;
        }

        /// <summary>
        /// This provides an option to configure the <see cref="IBusy"/> viewModel
        /// </summary>
        /// <param name="configure"></param>
        /// <returns></returns>
        public ShowBusy Configured(Action<IBusy> configure)
        {
            this.onConfigure = configure;

            return this;
        }

        /// <summary>
        ///   Executes the result using the specified context.
        /// </summary>
        /// <param name = "context">The context.</param>
        public void Execute(ActionExecutionContext context)
        {
            if (this.notBusy)
            {
                this.parent.HideBusy();

                this.Completed(this, new ResultCompletionEventArgs());
            }
            else
            {
                // Reusing the current view model means a second ShowBusy updates the indicator
                // already shown rather than creating another. The configure callback and target
                // value are then applied to that reused instance.
                this.busy = this.parent.IsBusy
                                ? this.parent.CurrentBusyViewModel
                                : IoC.Get<DialogBusyViewModel>();

                // The callback runs before WithTargetValue and before the parent shows the view
                // model, so its settings are in place when it is displayed.
                if (this.onConfigure != null) this.onConfigure(this.busy);
                this.busy.WithTargetValue(this.targetValue);

                this.parent.ShowBusy(this.busy);

                this.Completed(this, new ResultCompletionEventArgs());
            }
        }

        #endregion
    }
}
