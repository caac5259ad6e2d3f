/*
 * A screen that runs XorChiffre over a text. The user picks a direction and a whole-number key,
 * runs Execute, and can move the result back into the input for another round. One flag backs both
 * the Encrypt and Decrypt radio choices. Caliburn's Can guards enable the Execute and MoveInput
 * actions, and each is re-raised when the text it depends on changes.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.Dialog;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Common.ViewModels;
using MediaOwl.Cryptos.Resources;
using MediaOwl.Cryptos.Services;

namespace MediaOwl.Cryptos.ViewModels
{
    [Export(typeof(IWorkitem<CryptosViewModel>))]
    public sealed class XorChiffreViewModel : Workitem<CryptosViewModel>
    {
        private readonly XorChiffre chiffre;
        private bool crypt;
        private double rotation;
        private string textInput;
        private string result;

        [ImportingConstructor]
        public XorChiffreViewModel(XorChiffre chiffre)
        {
            this.chiffre = chiffre;
            DisplayName = Captions.XorChiffreTitle;
            // As a home screen with Order 1, it is among the screens that Workspace.FillItems puts
            // into Items and sorts.
            IsHomeScreen = true;
            Order = 1;
            Description = Captions.XorChiffreDescription;

            // The defaults are encrypt mode, key 13 and a sample text, so Execute is enabled from
            // the start.
            crypt = true;
            rotation = 13.0;
            textInput = Captions.DefaultTextInput;
        }

        public string Description { get; private set; }

        public bool Encrypt
        {
            get
            {
                return crypt;
            }

            set
            {
                // Both properties are raised because they read the same flag, so the opposite
                // radio button updates too.
                crypt = value;
                NotifyOfPropertyChange(() => Encrypt);
                NotifyOfPropertyChange(() => Decrypt);
            }
        }

        public bool Decrypt
        {
            get
            {
                return !crypt;
            }

            set
            {
                crypt = !value;
                NotifyOfPropertyChange(() => Encrypt);
                NotifyOfPropertyChange(() => Decrypt);
            }
        }

        /// <summary>
        /// The key, as the view's spinner names it.
        /// </summary>
        public double Rotation
        {
            get
            {
                return rotation;
            }

            set
            {
                // Equal values return early, so a spinner that writes back the same number raises
                // no change.
                if (value == rotation)
                    return;

                rotation = value;
                NotifyOfPropertyChange(() => Rotation);
            }
        }

        public string TextInput
        {
            get
            {
                return textInput;
            }

            set
            {
                textInput = value;
                NotifyOfPropertyChange(() => TextInput);
                // CanExecute is the guard Caliburn binds to the Execute action. It is computed, so
                // it has to be raised here by hand.
                NotifyOfPropertyChange(() => CanExecute);
            }
        }

        public string Result
        {
            get
            {
                return result;
            }

            set
            {
                result = value;
                NotifyOfPropertyChange(() => Result);
            }
        }

        public bool CanExecute
        {
            get
            {
                return !string.IsNullOrEmpty(TextInput);
            }
        }

        public bool CanMoveInput
        {
            get
            {
                return !string.IsNullOrEmpty(Result);
            }
        }

        public void Execute()
        {
            // The cast truncates toward zero, so a spinner value of 13.7 becomes key 13.
            Result = crypt ? chiffre.Encrypt(textInput, (int)rotation) : chiffre.Decrypt(textInput, (int)rotation);
            // The Result setter does not raise CanMoveInput, so it is raised here once a result
            // exists.
            NotifyOfPropertyChange(() => CanMoveInput);
        }

        public void MoveInput()
        {
            // Going through the TextInput setter also refreshes CanExecute. Clearing Result then
            // turns CanMoveInput off again.
            TextInput = Result;
            Result = string.Empty;
            NotifyOfPropertyChange(() => CanMoveInput);
        }

        public IEnumerable<IResult> ShowDescription()
        {
            // A one-step coroutine that shows the description in an information dialog.
            yield return Show
                .Dialog<DialogMessageViewModel>()
                    .Configured(x => x.WithData(Description, "Info", DialogType.Information));
        }
    }
}
