/*
 * Exercises the three cipher screens of the Cryptos workspace through their view models. xUnit
 * makes a new instance for each test, so the constructor starts the program from the built
 * ClientBin for every test and resolves a fresh workspace. Tests pick a screen from the
 * workspace's items, set input, key and direction, call Execute or Hack, and read Result. The
 * cipher classes are also used directly, either to build an input or to check a round trip without
 * a screen.
 */
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Caliburn.Micro;
using MediaOwl.Common;
using MediaOwl.Common.Dialog;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Common.ViewModels;
using MediaOwl.Cryptos.Services;
using MediaOwl.Cryptos.ViewModels;
using Xunit;

namespace MediaOwl.Tests
{
    public class CryptosTests
    {
        private readonly CryptosViewModel workspace;

        public CryptosTests()
        {
            Program.Start();
            // The Cryptos assembly is added to the shared catalog before IWorkspace is resolved,
            // so that its workspace can be found; the cast below throws if a different workspace
            // comes back.
            IoC.Get<AggregateCatalog>().Catalogs.Add(new AssemblyCatalog(typeof(CryptosViewModel).Assembly));
            workspace = (CryptosViewModel)IoC.Get<IWorkspace>();
        }

        private T Screen<T>()
        {
            // Single throws unless exactly one item of type T is in the workspace, so a missing or
            // duplicated screen fails the test here.
            return workspace.Items.OfType<T>().Single();
        }

        [Fact]
        public void WorkspaceListsItsThreeScreensByOrderWithCaesarActive()
        {
            Assert.Equal("Релационни криптосистеми", workspace.DisplayName);
            Assert.Equal(new[] { typeof(CaesarChiffreViewModel), typeof(XorChiffreViewModel), typeof(RijndaelChiffreViewModel) }, workspace.Items.Select(x => x.GetType()));
            Assert.IsType<CaesarChiffreViewModel>(workspace.ActiveItem);
            Assert.Same(workspace, Screen<CaesarChiffreViewModel>().TypedParent);
        }

        [Fact]
        public void CaesarEncryptsDecryptsAndMovesTheResultToInput()
        {
            var caesar = Screen<CaesarChiffreViewModel>();
            caesar.TextInput = "Attack at Dawn, 6 o'clock!";
            // 40 wraps like 14 in a 26-letter alphabet: A (0) becomes O (14) and t (19) becomes 33
            // mod 26 = 7, h, while digits, spaces and punctuation pass through unchanged.
            caesar.Rotation = 40;
            caesar.Execute();
            Assert.Equal("Ohhoqy oh Rokb, 6 c'qzcqy!", caesar.Result);
            Assert.True(caesar.CanMoveInput);

            caesar.MoveInput();
            Assert.Equal("Ohhoqy oh Rokb, 6 c'qzcqy!", caesar.TextInput);
            Assert.False(caesar.CanMoveInput);

            caesar.Decrypt = true;
            Assert.Equal(System.Windows.Visibility.Visible, caesar.HackVisibility);
            // -12 and 14 are the same shift modulo 26, so decrypting with -12 undoes the
            // encryption by 40 above.
            caesar.Rotation = -12;
            caesar.Execute();
            Assert.Equal("Attack at Dawn, 6 o'clock!", caesar.Result);
        }

        [Fact]
        public void CaesarHackFindsTheEnglishText()
        {
            var caesar = Screen<CaesarChiffreViewModel>();
            // The cipher text comes from the Caesar class itself with shift 15; Hack is given no
            // rotation, so it has to find the shift on its own.
            caesar.TextInput = new CaesarChiffre().Encrypt("Meet me near the old bridge after sunset", 15);
            caesar.Hack();
            Assert.Equal("Meet me near the old bridge after sunset", caesar.Result);
        }

        [Fact]
        public void XorEncryptsAndDecryptsWithItsKey()
        {
            var xor = Screen<XorChiffreViewModel>();
            xor.TextInput = "Owl";
            // Rotation serves as the XOR key: O (79) ^ 7 = 72 (H), w (119) ^ 7 = 112 (p), l (108)
            // ^ 7 = 107 (k).
            xor.Rotation = 7;
            xor.Execute();
            Assert.Equal("Hpk", xor.Result);

            xor.MoveInput();
            xor.Decrypt = true;
            // XOR with the same key is its own inverse, so running key 7 over the moved result
            // restores the text.
            xor.Execute();
            Assert.Equal("Owl", xor.Result);
        }

        [Fact]
        public void XorOneTimePadRoundTrips()
        {
            var xor = new XorChiffre();
            // The assertions check only that the pad changes the text and that decryption restores
            // it, not any particular cipher text.
            var text = new string('e', 200);
            var cipher = xor.EncryptOneTimePad(text);
            Assert.NotEqual(text, cipher);
            Assert.Equal(text, xor.DecryptOneTimePad(cipher));
        }

        [Fact]
        public void RijndaelRoundTripsAndAnEditedKeyByteChangesTheCipher()
        {
            var rijndael = Screen<RijndaelChiffreViewModel>();
            // Cyrillic letters check that text beyond ASCII survives the round trip.
            rijndael.TextInput = "Сова and owl";
            rijndael.Execute();
            var cipher = rijndael.Result;

            // The first key byte is edited in place, and the decryption below runs with this
            // edited key, so encryption and decryption must both read the same KeyList.
            rijndael.KeyList[0].Value++;
            rijndael.Execute();
            Assert.NotEqual(cipher, rijndael.Result);

            rijndael.MoveInput();
            rijndael.Decrypt = true;
            rijndael.Execute();
            Assert.Equal("Сова and owl", rijndael.Result);
        }

        [Fact]
        public void DescriptionShowsAnInformationDialog()
        {
            // Record wraps IoC.GetInstance, so each DialogMessageViewModel resolved from here on
            // is added to the list.
            var shown = Program.Record<DialogMessageViewModel>();
            var xor = Screen<XorChiffreViewModel>();

            Run.Coroutine(xor.ShowDescription());

            // These checks run right after Run.Coroutine and expect the dialog to exist and be
            // active by the time it returns.
            var dialog = shown.Single();
            Assert.True(dialog.IsActive);
            Assert.Equal(DialogType.Information, dialog.DialogType);
            Assert.Equal("Info", dialog.DisplayName);
            Assert.Equal(xor.Description, dialog.DialogMessage);
        }

        [Fact]
        public void EmptyInputLeavesExecuteDisabled()
        {
            var caesar = Screen<CaesarChiffreViewModel>();
            // The screen starts with input that allows Execute; clearing it disables both Execute
            // and Hack.
            Assert.True(caesar.CanExecute);
            caesar.TextInput = string.Empty;
            Assert.False(caesar.CanExecute);
            Assert.False(caesar.CanHack);
        }
    }
}
