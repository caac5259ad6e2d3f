/*
 * A busy-indicator screen exported by MEF as non-shared, so each IoC.Get returns a new instance.
 * It shows a title, an optional message, an optional cancel button and a progress percentage; with
 * no positive target the progress is indeterminate. ShowBusy calls WithTargetValue after its
 * optional configure step. Callers then report progress through UpdatePercentage, and Cancel
 * raises Canceled for listeners.
 */
namespace MediaOwl.Common.ViewModels
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;

    using Caliburn.Micro;

    using MediaOwl.Common.Busy;

    [Export,
        PartCreationPolicy(CreationPolicy.NonShared)]
    public sealed class DialogBusyViewModel : Screen, IBusy
    {
        #region Fields

        private Exception busyError;

        private bool hasCancel;

        private string busyMessage;

        private double percentage;

        private double target;

        #endregion

        #region Constructors and Destructors

        public DialogBusyViewModel()
        {
            this.DisplayName = "Please wait...";
            this.target = 0;
        }

        #endregion

        #region Public Properties and Indexers

        public Exception BusyError
        {
            get
            {
                return this.busyError;
            }

            set
            {
                this.busyError = value;
                this.NotifyOfPropertyChange(() => this.BusyError);
            }
        }

        public bool HasCancel
        {
            get
            {
                return this.hasCancel;
            }

            private set
            {
                this.hasCancel = value;
                this.NotifyOfPropertyChange(() => this.HasCancel);
            }
        }

        /// <summary>
        /// HasMessage is derived from BusyMessage, and only WithData raises a change notification
        /// for it.
        /// </summary>
        public bool HasMessage { get { return !string.IsNullOrEmpty(this.BusyMessage); } }

        public string BusyMessage
        {
            get
            {
                return this.busyMessage;
            }

            set
            {
                this.busyMessage = value;
                this.NotifyOfPropertyChange(() => this.BusyMessage);
            }
        }

        /// <summary>
        /// target starts at 0, so the indicator is indeterminate until a positive target is given.
        /// </summary>
        public bool IsIndeterminate { get { return this.target <= 0; } }

        public double Percentage
        {
            get
            {
                return this.percentage;
            }

            private set
            {
                this.percentage = value;
                this.NotifyOfPropertyChange(() => this.Percentage);
            }
        }

        #endregion

        #region Public Methods and Operators

        public void WithData(string title, string message = null, bool withCancel = false)
        {
            this.DisplayName = title;
            this.BusyMessage = message;
            this.HasCancel = withCancel;
            this.NotifyOfPropertyChange(() => this.HasMessage);
        }

        public void WithTargetValue(double targetValue)
        {
            // Zero or negative targets are ignored, so the previous target stays in place
            // (initially 0, which is indeterminate).
            if (targetValue <= 0) return;
            this.target = targetValue;
            // Progress restarts at 0 for the new target before bindings are told that the
            // indicator is now determinate.
            this.UpdatePercentage(0);
            this.NotifyOfPropertyChange(() => this.IsIndeterminate);
        }

        public void UpdatePercentage(double currentValue)
        {
            // Example: with target 200 and current value 50, 50/200*100 gives 25. Math.Round with
            // 0 digits uses banker's rounding (12.5 becomes 12), and values above the target give
            // more than 100, because nothing clamps the result.
            this.Percentage = Math.Round((currentValue/this.target)*100, 0);
        }

        public void Cancel()
        {
            this.Canceled(this, new EventArgs());
        }

        /// <summary>
        /// Initialized to an empty delegate so Cancel can raise it without a null check.
        /// </summary>
        public event EventHandler<EventArgs> Canceled = delegate { };

        #endregion
    }
}
