/*
 * Screen model for Rijndael encryption that shows the key and IV as editable lists of single
 * bytes, seeded once from the injected RijndaelChiffre service. Execute copies the current list
 * values into byte arrays and calls Encrypt or Decrypt according to a mode flag, putting the
 * string into Result. MoveInput moves Result back into TextInput so that a ciphertext can be
 * decrypted right after it is produced.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Common.ViewModels;
using MediaOwl.Common.Dialog;
using MediaOwl.Cryptos.Model;
using MediaOwl.Cryptos.Resources;
using MediaOwl.Cryptos.Services;

namespace MediaOwl.Cryptos.ViewModels
{
    [Export(typeof(IWorkitem<CryptosViewModel>))]
    public sealed class RijndaelChiffreViewModel : Workitem<CryptosViewModel>
    {
        private readonly RijndaelChiffre chiffre;

        /// <summary>
        /// Each entry wraps one byte, so the view can bind and edit the bytes individually.
        /// </summary>
        private BindableCollection<CryptValue<byte>> ivList;
        private BindableCollection<CryptValue<byte>> keyList;
        private string textInput;
        private string result;
        /// <summary>
        /// True means encrypt; the Encrypt and Decrypt properties are both backed by this one flag.
        /// </summary>
        private bool crypt;

        [ImportingConstructor]
        public RijndaelChiffreViewModel(RijndaelChiffre chiffre)
        {
            this.chiffre = chiffre;
            DisplayName = Captions.RijndaelChiffreTitle;
            IsHomeScreen = true;
            Order = 2;
            Description = Captions.RijndaelChiffreDescription;

            // Key and IV are read from the service only here; after this point, edits made through
            // the bound lists are what Execute uses.
            IvList = new BindableCollection<CryptValue<byte>>(chiffre.GetVector());
            KeyList = new BindableCollection<CryptValue<byte>>(chiffre.GetKey());

            crypt = true;
            textInput = Captions.DefaultTextInput;
        }

        public string Description { get; private set; }

        public BindableCollection<CryptValue<byte>> IvList 
        {
            get
            {
                return ivList;
            }
            
            set
            {
                ivList = value;
                NotifyOfPropertyChange(() => IvList);
            }
        }

        public BindableCollection<CryptValue<byte>> KeyList
        {
            get 
            {
                return keyList;
            }
            
            set
            {
                keyList = value;
                NotifyOfPropertyChange(() => KeyList);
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
                // CanExecute reads TextInput, so it is re-announced on each change to enable or
                // disable the Execute command.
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

        public bool Encrypt
        {
            get
            {
                return crypt;
            }

            set
            {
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
            // Fresh arrays are built from the lists on every call, so any byte edited in the view
            // takes effect at once.
            Result = !crypt 
                ? chiffre.Decrypt(textInput, KeyList.Select(x => x.Value).ToArray(), IvList.Select(x => x.Value).ToArray())
                : chiffre.Encrypt(textInput, KeyList.Select(x => x.Value).ToArray(), IvList.Select(x => x.Value).ToArray());

            // The Result setter does not raise CanMoveInput, so it is raised here.
            NotifyOfPropertyChange(() => CanMoveInput);
        }

        public void MoveInput()
        {
            // Assigning through TextInput refreshes CanExecute, and clearing Result then disables
            // MoveInput.
            TextInput = Result;
            Result = string.Empty;
            NotifyOfPropertyChange(() => CanMoveInput);
        }
    
        /// <summary>
        /// A Caliburn coroutine whose yielded result opens an information dialog showing
        /// Description.
        /// </summary>
        public IEnumerable<IResult> ShowDescription()
        {
            yield return Show
                .Dialog<DialogMessageViewModel>()
                    .Configured(x => x.WithData(Description, "Info", DialogType.Information));
        }
    }
}
