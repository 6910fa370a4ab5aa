/*
 * Describes a credit-note line item that carries the key of its credit note and a revenue account.
 * The parent note is resolved lazily from StaticTables.Gutschriften and cached. The revenue
 * account is chosen from a customer account or from the product's bookkeeping account. Refresh
 * reloads the row's database-backed properties through the DAL.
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
    public class DokumentGutschriftPosition : DokumentPosition
    {
        #region Fields (2) 

        private int _idDokumentGutschrift;
        private string _erloeskonto;

        #endregion Fields 

        #region Constructors (2) 

        public DokumentGutschriftPosition()
            : this(false)
        {
        }

        public DokumentGutschriftPosition(bool init)
            : base(init)
        {
        }

        /// <summary>
        /// Copies an existing generic position onto an uninitialised base.
        /// </summary>
        public DokumentGutschriftPosition(DokumentPosition oBASE)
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
        [DisplayName("ID_DokumentGutschrift")]
        public int ID_DokumentGutschrift
        {
            get { return _idDokumentGutschrift; }
            set
            {
                // PropertyChanged fires only when the key actually changes.
                if (_idDokumentGutschrift != value)
                {
                    _idDokumentGutschrift = value;
                    OnPropertyChanged("ID_DokumentGutschrift");
                }
            }
        }

        /// <summary>
        /// Returns the dokument
        /// </summary>
        public override Dokument Dokument
        {
            // Caches the first matching credit note; while nothing matches, each read searches
            // again. A cached note is kept when ID_DokumentGutschrift changes later, until the
            // setter replaces it.
            get { return (_dokument = _dokument ?? StaticTables.Gutschriften.Collection.FirstOrDefault(gutschrift => gutschrift.ID == ID_DokumentGutschrift)); }
            set { _dokument = value; }
        }

		/// <summary>
		/// <para>Sql type: VARCHAR(100) NULL</para>
		/// </summary>
		/// <returns>VARCHAR(100)</returns>
		public string Erloeskonto
		{
            get { return _erloeskonto; }
            set
            {
                // Equal values, including two nulls, return early without notification.
                if (value == _erloeskonto)
                    return;

                _erloeskonto = value;
                OnPropertyChanged("Erloeskonto");
            }
        }

        #endregion Properties 

        #region Methods (5) 

        // Public Methods (5) 

        public void SetIdDokumentGutschrift(int id)
        {
            // Sets the key without raising PropertyChanged.
            _idDokumentGutschrift = id;
        }


        public void SetErloeskonto(string customerKonto)
        {
            // Precedence is a non-empty customer account, then the product's bookkeeping account,
            // then an empty string. For example, "" with a product account of "8400" yields
            // "8400". The value goes through the property, so a change is announced.
            Erloeskonto = !string.IsNullOrEmpty(customerKonto)?customerKonto:
                         Product != null?Product.Buchhaltungskonto:string.Empty;
        }
        

        public override bool Refresh()
        {
            // Loads the row again by ID. Database-supported read/write properties of the loaded
            // item overwrite this instance, and false is returned when no row is found.
            var item = DAL.DokumentGutschriftPosition.GetOne(ID);

            if (item != null)
            {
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
            // No table-wide reload is done for positions, so this reports false without doing
            // anything.
            return false;
        }


        #endregion Methods 
    }
}
