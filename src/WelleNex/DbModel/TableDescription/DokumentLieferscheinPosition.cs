/*
 * Describes a delivery-note line item that holds the key of its delivery note. The parent note is
 * resolved lazily from StaticTables.Lieferscheine and cached, and Refresh reloads the row's
 * database-backed values through the DAL.
 */
using WelleNex.DbModel.DAL;
using System.ComponentModel;
using System.Linq;
using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Datendefinition der entsprechenden Datenbanktabelle (wird per Codegenerator erstellt).
    /// </summary>
    [Serializable]
    public class DokumentLieferscheinPosition : DokumentPosition
    {
        #region Fields (1) 

        private int _idDokumentLieferschein;

        #endregion Fields 

        #region Constructors (2) 

        public DokumentLieferscheinPosition()
            : this(false)
        {
        }

        public DokumentLieferscheinPosition(bool init)
            : base(init)
        {
        }

        /// <summary>
        /// Copies an existing generic position onto an uninitialised base.
        /// </summary>
        public DokumentLieferscheinPosition(DokumentPosition oBASE)
            : base(false)
        {
            CopyBaseToChild.DoCopy(oBASE, this);
        }

        #endregion Constructors 

        #region Properties (3) 


        /// <summary>
        /// <para>Sql type: INTEGER NOT NULL</para>
        /// </summary>
        /// <returns>INTEGER</returns>
        [DisplayName("ID_DokumentLieferschein")]
        public int ID_DokumentLieferschein
        {
            get { return _idDokumentLieferschein; }
            set
            {
                // PropertyChanged fires only when the key actually changes.
                if (_idDokumentLieferschein != value)
                {
                    _idDokumentLieferschein = value;
                    OnPropertyChanged("ID_DokumentLieferschein");
                }
            }
        }
        
        /// <summary>
        /// Returns the dokument
        /// </summary>
        public override Dokument Dokument
        {
            // Caches the first delivery note with a matching ID. With no match the field stays
            // null and the next read searches again. A later key change does not clear the cache.
            get { return (_dokument = _dokument ?? StaticTables.Lieferscheine.Collection.FirstOrDefault(lieferschein => lieferschein.ID == ID_DokumentLieferschein)); }
            set { _dokument = value; }
        }

   


        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        public void SetDokumentLieferschein(int id)
        {
            // Writes the field directly, so no change notification is raised.
            _idDokumentLieferschein = id;
        }

        public override bool Refresh()
        {
            // Reloads by ID; false when no row is returned, and this instance is then left
            // unchanged.
            var item = DAL.DokumentLieferscheinPosition.GetOne(ID);

            if (item != null)
            {
                // Only readable and writable properties whose type the DAL supports are copied
                // across.
                var itemProperties = item.GetType().GetProperties().Where(x => x.CanRead && x.CanWrite
                                                                            && DalBase.IsDataBaseSupportedType(x.PropertyType));

                foreach (var pInItem in itemProperties)
                {
                    pInItem.SetValue(this, pInItem.GetValue(item));
                }
                return true;
            }
            return false;
        }

        public override bool RefreshAll()
        {
            // Always false; no collection reload is done for positions.
            return false;
        }


        #endregion Methods 
    }
}
