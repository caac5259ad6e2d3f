/*
 * Screen model for the Caesar cipher that binds the input text, a rotation and an encrypt or
 * decrypt mode, and passes them to the injected CaesarChiffre service. Execute and Hack write into
 * Result, and MoveInput feeds Result back into TextInput so that operations can be chained. One
 * flag backs both the Encrypt and Decrypt properties and also decides whether the hack control is
 * shown. Caliburn command guards (Can…) are refreshed by hand wherever the values they read
 * change.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.Dialog;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Common.ViewModels;
using MediaOwl.Cryptos.Resources;
using MediaOwl.Cryptos.Services;

namespace MediaOwl.Cryptos.ViewModels
{
    /// <summary>
    /// Exported as a work item of CryptosViewModel, which gathers every such export through its
    /// ImportMany constructor parameter.
    /// </summary>
    [Export(typeof(IWorkitem<CryptosViewModel>))]
    public sealed class CaesarChiffreViewModel : Workitem<CryptosViewModel>
    {
        private readonly CaesarChiffre chiffre;
        /// <summary>
        /// True means encrypt mode; Decrypt is simply its negation.
        /// </summary>
        private bool crypt;
        private double rotation;
        private string textInput;
        private string result;
        /// <summary>
        /// Collapsed while encrypting and Visible while decrypting; HackVisibilityChange keeps it
        /// in step with crypt.
        /// </summary>
        private Visibility hackVisibility;

        [ImportingConstructor]
        public CaesarChiffreViewModel(CaesarChiffre chiffre)
        {
            this.chiffre = chiffre;
            DisplayName = Captions.CaesarChiffreTitle;
            IsHomeScreen = true;
            Order = 0;
            Description = Captions.CaesarChiffreDescription;

            // The defaults start in encrypt mode with rotation 13, so the hack control starts
            // collapsed to match.
            crypt = true;
            rotation = 13.0;
            textInput = Captions.DefaultTextInput;
            hackVisibility = Visibility.Collapsed;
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
                crypt = value;
                // Both mode setters recompute hack visibility and raise notifications for both
                // properties, because a single flag backs the pair.
                HackVisibilityChange();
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
                HackVisibilityChange();
                NotifyOfPropertyChange(() => Encrypt);
                NotifyOfPropertyChange(() => Decrypt);
            }
        }

        public double Rotation
        {
            get
            {
                return rotation;
            }

            set
            {
                // An unchanged rotation raises no notification.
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
                // Both guards read TextInput, so each change must be announced for the buttons to
                // enable or disable.
                NotifyOfPropertyChange(() => CanExecute);
                NotifyOfPropertyChange(() => CanHack);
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

        public Visibility HackVisibility
        {
            get
            {
                return hackVisibility;
            }

            set
            {
                hackVisibility = value;
                NotifyOfPropertyChange(() => HackVisibility);
            }
        }

        public bool CanExecute
        {
            get
            {
                return !string.IsNullOrEmpty(TextInput);
            }
        }

        public bool CanHack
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
            // The (int) cast truncates toward zero, so a rotation of 3.7 is applied as 3.
            Result = crypt ? chiffre.Encrypt(textInput, (int)rotation) : chiffre.Decrypt(textInput, (int)rotation);
            // The Result setter does not raise CanMoveInput, so it is raised here after each new
            // result.
            NotifyOfPropertyChange(() => CanMoveInput);
        }

        public void Hack()
        {
            Result = chiffre.Hack(textInput);
            NotifyOfPropertyChange(() => CanMoveInput);
        }

        public void MoveInput()
        {
            // The TextInput setter refreshes CanExecute and CanHack, and clearing Result
            // afterwards disables MoveInput.
            TextInput = Result;
            Result = string.Empty;
            NotifyOfPropertyChange(() => CanMoveInput);
        }
        
        private void HackVisibilityChange()
        {
            HackVisibility = crypt ? Visibility.Collapsed : Visibility.Visible;
        }
    
        /// <summary>
        /// A Caliburn coroutine: the framework executes the yielded result, which opens an
        /// information dialog showing Description.
        /// </summary>
        public IEnumerable<IResult> ShowDescription()
        {
            yield return Show
                .Dialog<DialogMessageViewModel>()
                    .Configured(x => x.WithData(Description, "Info", DialogType.Information));
        }
    }
}
