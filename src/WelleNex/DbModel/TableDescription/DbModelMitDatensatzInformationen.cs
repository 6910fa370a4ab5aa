/*
 * Abstract base for models that carry a list of DatensatzInformation records and an integer
 * Status, both exposed with change notification. The list is built lazily from the shared
 * StaticTables.DatensatzInformationen collection by keeping entries whose foreign key for this
 * object equals ID.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    ///     Vorlage für Dokumente
    /// </summary>
    public abstract class DbModelMitDatensatzInformationen : DbModelBase, ICloneable
    {
        #region Fields

        private ObservableCollection<DatensatzInformation> _dokumentStatus;
        private int _status;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Built once on first read and cached, so later changes to the shared collection do not
        /// appear until the setter replaces it; assigning null makes the next read rebuild it.
        /// </summary>
        public ObservableCollection<DatensatzInformation> DokumentStatus
        {
            get
            {
                return
                    _dokumentStatus ??
                    (_dokumentStatus =
                        new ObservableCollection<DatensatzInformation>(
                            StaticTables.DatensatzInformationen.Collection.Where(
                                status => status.GetForeignKey(this) == ID)));
            }
            set
            {
                // Raises the notification on every assignment, even of the same collection.
                _dokumentStatus = value;
                OnPropertyChanged("DokumentStatus");
            }
        }


        public virtual int Status
        {
            get { return _status; }
            set
            {
                if (value == _status)
                {
                    return;
                }

                _status = value;
                OnPropertyChanged("Status");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Shallow copy: the clone shares the original's cached DokumentStatus collection instance.
        /// </summary>
        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        #endregion Methods
    }
}
