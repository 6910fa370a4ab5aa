/*
 * Describes one register journal entry: a main element (id, kind, action, detail), an optional
 * sub-element of the same shape, the acting employee and free info text. Unlike the neighbouring
 * types, its setters only store values and raise no change notifications, and it has no Clone. Its
 * constructors fill in any unspecified ids with -1 and any unspecified strings with empty strings.
 */
using System;
using WelleNex.DbModel.DAL;
using WelleNex.Annotations;
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelleNex.DbModel.TableDescription
{
    [Serializable]
    public class Kassenjournal : DbModelBasis
    {
        #region declare
        /// <summary>
        /// The main element's id, kind, action and detail, which the optional sub-element below
        /// mirrors.
        /// </summary>
        private int _elementId;
        private string _elementArt;
        private string _elementTat;
        private string _elementTatDetail;
        // falls die Hauptbewegung noch mit einer Untergruppe Verbindung hat

        private int _subElementId;
        private string _subElementArt;
        private string _subElementTat;
        private string _subElementTatDetail;
        // der Mitarbeiter, welcher die Hauptaktion ausführt
        private int _mitarbeiterId;
        private string _mitarbeiterName;

        private string _info;
        #endregion

        #region constructor
        /// <summary>
        /// Stores all values as given, so null strings passed in stay null.
        /// </summary>
        public Kassenjournal(int id, string art, string tat, string detail, int subid, string subart, string subtat, string subtatdetail, int empid, string empname, string info)
        {
            ElementId = id;
            ElementArt = art;
            ElementTat = tat;
            ElementTatDetail = detail;
            SubElementId = subid;
            SubElementArt = subart;
            SubElementTat = subtat;
            SubElementTatDetail = subtatdetail;
            MitarbeiterId = empid;
            MitarbeiterName = empname;
            Info = info;
        }

        /// <summary>
        /// For entries without a sub-element: the sub id becomes -1 and the sub strings become
        /// empty, so readers never see null there.
        /// </summary>
        public Kassenjournal(int id, string art, string tat, string detail, int empid, string empname, string info)
        {
            ElementId = id;
            ElementArt = art;
            ElementTat = tat;
            ElementTatDetail = detail;
            SubElementId = -1;
            SubElementArt = string.Empty;
            SubElementTat = string.Empty;
            SubElementTatDetail = string.Empty;
            MitarbeiterId = empid;
            MitarbeiterName = empname;
            Info = info;
        }

        /// <summary>
        /// Every id starts at -1 and every string at string.Empty, so a bare instance holds no
        /// nulls until a caller assigns one.
        /// </summary>
        public Kassenjournal()
        {
            ElementId = -1;
            ElementArt = string.Empty;
            ElementTat = string.Empty;
            ElementTatDetail = string.Empty;
            SubElementId = -1;
            SubElementArt = string.Empty;
            SubElementTat = string.Empty;
            SubElementTatDetail = string.Empty;
            MitarbeiterId = -1;
            MitarbeiterName = string.Empty;
            Info = string.Empty;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Plain get/set without an equality check or notification; the same holds for every
        /// property of this class.
        /// </summary>
        public int ElementId
        {
            get { return _elementId; }
            set { _elementId = value; }
        }

        public string ElementArt
        {
            get { return _elementArt; }
            set { _elementArt = value; }
        }

        public string ElementTat
        {
            get { return _elementTat; }
            set { _elementTat = value; }
        }

        public string ElementTatDetail
        {
            get { return _elementTatDetail; }
            set { _elementTatDetail = value; }
        }

        public int SubElementId
        {
            get { return _subElementId; }
            set { _subElementId = value; }
        }

        public string SubElementArt
        {
            get { return _subElementArt; }
            set { _subElementArt = value; }
        }

        public string SubElementTat
        {
            get { return _subElementTat; }
            set { _subElementTat = value; }
        }

        public string SubElementTatDetail
        {
            get { return _subElementTatDetail; }
            set { _subElementTatDetail = value; }
        }

        public int MitarbeiterId
        {
            get { return _mitarbeiterId; }
            set { _mitarbeiterId = value; }
        }

        public string MitarbeiterName
        {
            get { return _mitarbeiterName; }
            set { _mitarbeiterName = value; }
        }

        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }
        #endregion
    }
}
