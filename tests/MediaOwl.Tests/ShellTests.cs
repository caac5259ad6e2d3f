/*
 * Drives the shell from start-up through loading, leaving and unloading the Cryptos module. Each
 * test starts the program on its own copy of the built ClientBin, some with one file left out to
 * provoke an error. The module screen needs time to read its list and to load, so helpers and
 * tests poll with Program.WaitUntil before asserting. They wait until IsBusy clears, a dialog
 * appears or the main screen is shown. LoadCryptos selects the only listed module, runs the load
 * coroutine and returns the main screen; other tests go on from there to go back, unload, or
 * restart with a saved choice.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using MediaOwl.Common.ViewModels;
using MediaOwl.Core.Modularity;
using MediaOwl.ViewModels;
using Xunit;

namespace MediaOwl.Tests
{
    public class ShellTests
    {
        private static ModuleViewModel ModuleScreen(ShellViewModel shell)
        {
            var screen = (ModuleViewModel)shell.ActiveItem;
            // IsBusy stays true while the module screen works, and WaitUntil fails the test after
            // 20 seconds.
            Program.WaitUntil(() => !screen.IsBusy);
            return screen;
        }

        private static MainViewModel LoadCryptos(ShellViewModel shell)
        {
            var screen = ModuleScreen(shell);
            // Single throws unless the list holds exactly one module, which is then marked for
            // loading.
            screen.Modules.Single().Selected = true;
            Common.Run.Coroutine(screen.LoadModules());
            // Waiting on both conditions makes sure the shell has switched and the load has
            // finished before the main screen is returned.
            Program.WaitUntil(() => shell.ActiveItem is MainViewModel && !screen.IsBusy);
            return (MainViewModel)shell.ActiveItem;
        }

        [Fact]
        public void StartListsTheModules()
        {
            var screen = ModuleScreen(Program.Start(Program.ClientBin()));

            Assert.Equal("Modules", screen.DisplayName);
            var module = screen.Modules.Single();
            Assert.Equal("Cryptos", module.Name);
            Assert.Equal("Modules/MediaOwl.Cryptos.xap", module.Uri.ToString());
            Assert.False(module.Loaded);
            Assert.False(screen.HasActiveDialog);
        }

        [Fact]
        public void LoadingTheChosenModuleOpensTheMainScreenWithItsWorkspaceAndGoesBack()
        {
            var shell = Program.Start(Program.ClientBin());
            var screen = ModuleScreen(shell);

            var main = LoadCryptos(shell);

            var workspace = main.Items.Single();
            Assert.Equal("Релационни криптосистеми", workspace.DisplayName);
            Assert.Same(workspace, main.ActiveItem);
            Assert.True(((Caliburn.Micro.Screen)workspace).IsActive);
            Assert.True(screen.Modules.Single().Loaded);
            // Loading also registers a catalog for the module with the module manager.
            Assert.NotNull(Caliburn.Micro.IoC.Get<IModuleManager>().GetCatalog(screen.Modules.Single()));

            // Going back reaches the same module screen instance, which now offers unloading.
            Common.Run.Coroutine(main.ShowModules());

            Assert.Same(screen, shell.ActiveItem);
            Assert.True(screen.UnloadModulesAvailable);
        }

        [Fact]
        public void UnloadingTakesTheWorkspaceAway()
        {
            var shell = Program.Start(Program.ClientBin());
            var main = LoadCryptos(shell);
            // The workspace is kept before leaving the main screen so that its deactivation can
            // still be checked after removal.
            var workspace = main.ActiveItem;
            Common.Run.Coroutine(main.ShowModules());
            var screen = ModuleScreen(shell);

            Common.Run.Coroutine(screen.RemoveModules());

            Assert.Empty(main.Items);
            Assert.False(((Caliburn.Micro.Screen)workspace).IsActive);
            Assert.False(screen.Modules.Single().Loaded);
            Assert.False(screen.UnloadModulesAvailable);
        }

        [Fact]
        public void SavedChoiceIsLoadedAtTheNextStart()
        {
            var clientBin = Program.ClientBin();
            var shell = Program.Start(clientBin);
            // The flag is set before loading, so this load also stores the choice for the next
            // start.
            ModuleScreen(shell).SaveForNextStart = true;
            try
            {
                LoadCryptos(shell);

                // A second start on the same ClientBin reads the stored choice and reaches the
                // main screen with no selection made.
                var next = Program.Start(clientBin);

                Program.WaitUntil(() => next.ActiveItem is MainViewModel);
                Assert.NotSame(shell, next);
                Assert.Equal("Релационни криптосистеми", ((MainViewModel)next.ActiveItem).Items.Single().DisplayName);
            }
            finally
            {
                // Deleting settings.xml even on failure keeps the stored choice out of later
                // tests, which use the same isolated storage for the application.
                using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                    store.DeleteFile("settings.xml");
            }
        }

        [Fact]
        public void ModuleWhoseXapIsMissingShowsItsErrorAndStaysOnTheModuleScreen()
        {
            // Path.Combine yields the relative path that ClientBin compares against, so only the
            // module's xap is left out while the list still names it.
            var shell = Program.Start(Program.ClientBin(Path.Combine("Modules", "MediaOwl.Cryptos.xap")));
            var screen = ModuleScreen(shell);
            screen.Modules.Single().Selected = true;

            Common.Run.Coroutine(screen.LoadModules());

            // The failed load ends the busy phase with an error dialog that names the missing
            // file, and the shell stays on the module screen.
            Program.WaitUntil(() => !screen.IsBusy && screen.HasActiveDialog);
            var dialog = (DialogMessageViewModel)screen.ActiveDialog;
            Assert.Equal("Error", dialog.DisplayName);
            Assert.Contains("MediaOwl.Cryptos.xap", dialog.DialogMessage);
            Assert.Same(screen, shell.ActiveItem);
            Assert.False(screen.Modules.Single().Loaded);
        }

        [Fact]
        public void MissingModuleListShowsItsError()
        {
            // Without the module list no modules are shown, and the error dialog is already active
            // once the busy phase ends.
            var screen = ModuleScreen(Program.Start(Program.ClientBin("ModulesList.xml")));

            var dialog = (DialogMessageViewModel)screen.ActiveDialog;
            Assert.Contains("ModulesList.xml", dialog.DialogMessage);
            Assert.Empty(screen.Modules);
        }
    }
}
