namespace WelleNex.DbModel.DAL
{
    using WelleNex;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    public static class Provision
    {
        private static readonly DalTable<TableDescription.Provision> table = new DalTable<TableDescription.Provision>("Provision");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Provision> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Provision>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Provision>("SELECT * FROM " + table.TableName));
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Provision> GetHigherIdThan(int x)
        {
            return table.Get("ID > " + x);
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Provision provision)
        {
            provision._DELETE = true;
            UpdateInsertDelete(provision);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Provision provision)
        {
            if (provision == null)
                return 0;
            provision.ID = DalBase.UpdateInsertDelete(table.TableName, provision, false);
            return provision.ID;
        }

        public static WelleNex.DbModel.TableDescription.Provision GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }

    public static class Setting
    {
        private static readonly DalTable<TableDescription.Setting> table = new DalTable<TableDescription.Setting>("Setting");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Setting> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Setting> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Setting>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Setting>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Setting oDokumentAuftragPositionen)
        {
            oDokumentAuftragPositionen._DELETE = true;
            UpdateInsertDelete(oDokumentAuftragPositionen);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Setting setting, bool dontCheck = false)
        {
            if (setting == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, setting, dontCheck);
            return setting.ID;
        }

        public static WelleNex.DbModel.TableDescription.Setting GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }

    public static class SkontoZuweisung
    {
        private static readonly DalTable<TableDescription.SkontoZuweisung> table = new DalTable<TableDescription.SkontoZuweisung>("SkontoZuweisung");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.SkontoZuweisung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.SkontoZuweisung> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.SkontoZuweisung>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.SkontoZuweisung>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.SkontoZuweisung skontoZuweisung)
        {
            skontoZuweisung._DELETE = true;
            UpdateInsertDelete(skontoZuweisung);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.SkontoZuweisung skontoZuweisung)
        {
            if (skontoZuweisung == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, skontoZuweisung, false);
            return skontoZuweisung.ID;
        }

        public static WelleNex.DbModel.TableDescription.SkontoZuweisung GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }

    public static class StandardText
    {
        private static readonly DalTable<TableDescription.StandardText> table = new DalTable<TableDescription.StandardText>("StandardText");

        public static long Checksum()
        {
            return table.Checksum();
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.StandardText> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x);
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.StandardText> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.StandardText>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.StandardText>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.StandardText oDokumentAuftragPositionen)
        {
            oDokumentAuftragPositionen._DELETE = true;
            UpdateInsertDelete(oDokumentAuftragPositionen);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.StandardText oDokumentAuftragPositionen)
        {
            if (oDokumentAuftragPositionen == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, oDokumentAuftragPositionen, false);
            return oDokumentAuftragPositionen.ID;
        }

        public static WelleNex.DbModel.TableDescription.StandardText GetOne(int id)
        {
            return table.Get("ID = " + id).SingleOrDefault();
        }
    }

    public static class Umsatzstatistikuva
    {
        private static readonly DalTable<TableDescription.Umsatzstatistikuva> table = new DalTable<TableDescription.Umsatzstatistikuva>("Umsatzstatistikuva");

        public static double Checksum()
        {
            return table.Checksum();
        }

        public static System.Collections.Generic.List<WelleNex.DbModel.TableDescription.Umsatzstatistikuva> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x).ToList<WelleNex.DbModel.TableDescription.Umsatzstatistikuva>();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuva> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuva>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Umsatzstatistikuva>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Umsatzstatistikuva oDokumentAuftragPositionen)
        {
            oDokumentAuftragPositionen._DELETE = true;
            UpdateInsertDelete(oDokumentAuftragPositionen);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Umsatzstatistikuva oDokumentAuftragPositionen)
        {
            if (oDokumentAuftragPositionen == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, oDokumentAuftragPositionen, false);
            return oDokumentAuftragPositionen.ID;
        }
    }

    public static class Umsatzstatistikuvaeingangsrechnung
    {
        private static readonly DalTable<TableDescription.Umsatzstatistikuvaeingangsrechnung> table = new DalTable<TableDescription.Umsatzstatistikuvaeingangsrechnung>("Umsatzstatistikuvaeingangsrechnung");

        public static double Checksum()
        {
            return table.Checksum();
        }

        public static List<TableDescription.Umsatzstatistikuvaeingangsrechnung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x).ToList();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung oDokumentAuftragPositionen)
        {
            oDokumentAuftragPositionen._DELETE = true;
            UpdateInsertDelete(oDokumentAuftragPositionen);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvaeingangsrechnung oDokumentAuftragPositionen)
        {
            if (oDokumentAuftragPositionen == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, oDokumentAuftragPositionen, false);
            return oDokumentAuftragPositionen.ID;
        }
    }

    public static class Umsatzstatistikuvarechnung
    {
        private static readonly DalTable<TableDescription.Umsatzstatistikuvarechnung> table = new DalTable<TableDescription.Umsatzstatistikuvarechnung>("Umsatzstatistikuvarechnung");

        public static double Checksum()
        {
            return table.Checksum();
        }

        public static List<TableDescription.Umsatzstatistikuvarechnung> GetHigherIdThen(int x)
        {
            return table.Get("ID > " + x).ToList();
        }

        public static DataTable GetDataTable(string addWhere = "")
        {
            return table.GetDataTable(addWhere);
        }

        public static System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung> Get()
        {
            return new System.Collections.ObjectModel.ObservableCollection<WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung>(DalBase.SQL_select<WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung>("SELECT * FROM " + table.TableName));
        }

        public static void Delete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung oDokumentAuftragPositionen)
        {
            oDokumentAuftragPositionen._DELETE = true;
            UpdateInsertDelete(oDokumentAuftragPositionen);
        }

        public static int UpdateInsertDelete(WelleNex.DbModel.TableDescription.Umsatzstatistikuvarechnung oDokumentAuftragPositionen)
        {
            if (oDokumentAuftragPositionen == null)
                return 0;
            DalBase.UpdateInsertDelete(table.TableName, oDokumentAuftragPositionen, false);
            return oDokumentAuftragPositionen.ID;
        }
    }
}
