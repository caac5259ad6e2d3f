/*
 * Workspace screen that receives every exported work item for this module through MEF, with
 * recomposition allowed, and stores them as its child screens. It then sets its title, menu order
 * and icon, and calls FillItems.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Caliburn.Micro;
using MediaOwl.Common.ScreenManagement;
using MediaOwl.Cryptos.Resources;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace MediaOwl.Cryptos.ViewModels
{    
    [Export(typeof(IWorkspace))]
    public sealed class CryptosViewModel : Workspace<IWorkitem<IWorkspace>>
    {
        [ImportingConstructor]
        public CryptosViewModel([ImportMany(AllowRecomposition = true)]IEnumerable<IWorkitem<CryptosViewModel>> childScreens)        
        {
            ChildScreens = childScreens;

            DisplayName = Captions.ModuleTitle;
            Order = 5;
            IconName = Captions.MenuTitle;
            // A relative pack URI pointing at an image resource compiled into this assembly.
            Icon = new ImageBrush { ImageSource = new BitmapImage(new Uri("/MediaOwl.Cryptos;component/Resources/Images/Cryptos.png", UriKind.Relative)) };
            FillItems();
        }
    }
}
