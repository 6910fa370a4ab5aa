/*
 * Declares two view-model base classes that hold no state and whose constructors do nothing.
 */
using System.Windows;
using System.Windows.Threading;
using WelleNex.Common;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.ViewModel.Bases
{
    class DataViewModelBase
    {
        public DataViewModelBase()
        {
            
        }
    }

    class ListViewModelBase
    {
        public ListViewModelBase()
        {
            
        }
    }
}
