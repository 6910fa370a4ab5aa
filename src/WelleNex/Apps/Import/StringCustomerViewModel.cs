/*
 * Turns one semicolon-separated line typed into Eingabe into a new Customer. The expected field
 * order, shown by ImportCode, depends on whether the shared CustomerDataView's NewCustomer is
 * private. Saving is enabled only when the split count matches that format: 10 fields for private,
 * 11 for company. On save the parts are mapped by position into Customer, and the view is then
 * closed.
 */
using WelleNex.DataViews;
using WelleNex.DbModel.TableDescription;
using System.Windows.Input;

namespace WelleNex.Apps.Import
{
   public class StringCustomerViewModel:ViewModelBase 
   {
      public Customer Customer { get; private set; }
      
      public ICommand SaveCommand { get; private set; }

      public StringCustomerViewModel():base()
      {
         SaveCommand = new RelayCommand(SaveExecute, SaveCanExecute);
         Init();
      }

      /// <summary>
      /// Index i of the split input maps to the i-th name here; SaveExecute relies on this order.
      /// </summary>
      public const string StringFirma = "Anrede;Firmenname;Kontaktperson;Adresse;Plz;Ort;Land;Telefon;eMail;UID;Kommentar";
      public const string StringPrivat = "Anrede;Vorname;Nachname;Adresse;Plz;Ort;Land;Telefon;eMail;Kommentar";
      
      private bool IstPrivat
      {
         get
         {
            // If the shared view or its NewCustomer is null, the company format is used.
            return CustomerDataView.Instance != null && CustomerDataView.Instance.NewCustomer != null && CustomerDataView.Instance.NewCustomer.IsPrivat;
         }
      }
      
      private string _eingabe;
      public string Eingabe
      {
         get { return _eingabe; }
         set
         {
            if (value == _eingabe)
               return;
            _eingabe = value;
            OnPropertyChanged("Eingabe");
         }
      }

      public string ImportCode
      {
         get
         {
            return IstPrivat ? StringPrivat : StringFirma;
         }
      }

      private bool SaveCanExecute(object o)
      {
         if (string.IsNullOrEmpty(Eingabe))
            return false;

         // A company line with ten semicolons splits into 11 parts and passes, while a semicolon
         // inside a value changes the count and disables saving.
         if (IstPrivat)
            return Eingabe.Split(';').Length == 10;
         else
            return Eingabe.Split(';').Length == 11;
      }

      /// <summary>
      /// The field count was already checked by SaveCanExecute, and IstPrivat is read again here,
      /// so the branch follows the same format as ImportCode.
      /// </summary>
      private void SaveExecute(object o)
      {
         var einTeil = Eingabe.Split(';');
         if (IstPrivat)
            Customer = new Customer(false)
            {
               Anrede = einTeil[0],
               Vorname = einTeil[1],
               Nachname = einTeil[2],
               Straße = einTeil[3],
               PLZ = einTeil[4],
               Ort = einTeil[5],
               Land = einTeil[6],
               TelefonFirma = einTeil[7],
               Email = einTeil[8],
               Kommentar = einTeil[9],
               IsPrivat = true,
               
            };
         else
            Customer = new Customer(false)
            {
               Anrede = einTeil[0],
               Firma = einTeil[1],
               Kontaktperson = einTeil[2],
               Straße = einTeil[3],
               PLZ = einTeil[4],
               Ort = einTeil[5],
               Land = einTeil[6],
               TelefonFirma = einTeil[7],
               Email = einTeil[8],
               UID = einTeil[9],
               Kommentar = einTeil[10],
               IsPrivat = false
            };
         // Customer is set before closing, so it holds the result once the view closes.
         CloseCommand.Execute(null);         
      }

      protected override void InitDesigner()
      {
      }

      protected override void InitProduction()
      {
      }

   }
}
