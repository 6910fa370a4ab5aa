/*
 * An ObservableCollection of Product that adds no behavior, only a named type with an internal
 * constructor.
 */
using System.Collections.ObjectModel;
using WelleNex.DbModel.TableDescription;
namespace WelleNex.View.ListViews.Products
{
    internal class ProdukteObservableCollection : ObservableCollection<Product>
    {
        internal ProdukteObservableCollection()
        {
        }
    }
}
