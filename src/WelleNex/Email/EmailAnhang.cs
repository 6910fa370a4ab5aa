/*
 * Holds one attachment's display name and file path, both fixed at construction.
 */
namespace WelleNex.Email
{
    public class EmailAnhang
    {
        public EmailAnhang(string name, string pfad)
        {
            AnhangName = name;
            AnhangPfad = pfad;
        }

        public string AnhangName { get; private set; }
        public string AnhangPfad { get; private set; }
    }
}
