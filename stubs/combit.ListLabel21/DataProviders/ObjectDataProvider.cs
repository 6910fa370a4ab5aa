// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces ObjectDataProvider, which hands an object, an enumerable or a class with public
// properties to a report as its data. The stand-in keeps the object; ListLabel writes it out via reflection.

namespace combit.ListLabel21.DataProviders
{
    public class ObjectDataProvider
    {
        public ObjectDataProvider(object obj)
        {
            Objekt = obj;
        }

        internal object Objekt { get; private set; }
    }
}
