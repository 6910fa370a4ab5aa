/*
 * Holds the per-country contact constants shown in the footer and builds the full homepage address
 * for the country currently set in CommonCode.ApplicationCountrySetting.
 */
namespace WelleNex
{
    /// <summary>
    /// Kontaktdaten des Herstellers je Land (Fußleiste).
    /// </summary>
    public static class PublicConst
    {
        public const string StandardEmailDe = "office@vendor.example";
        public const string StandardEmailAt = "office@vendor.example";
        public const string StandardEmailCh = "office@vendor.example";
        public const string StandardEmailCom = "office@vendor.example";

        /// <summary>
        /// The homepage constants hold host and path without a scheme, so they can be printed as
        /// they are; StandardHomepage adds the scheme.
        /// </summary>
        public const string StandardHomepageDe = "www.vendor.example/de";
        public const string StandardHomepageAt = "www.vendor.example";
        public const string StandardHomepageCh = "www.vendor.example/ch";
        public const string StandardHomepageCom = "www.vendor.example/en";

        /// <summary>
        /// Die Homepage für das eingestellte Land (wie in der Fußleiste angezeigt).
        /// </summary>
        public static string StandardHomepage
        {
            get
            {
                switch (CommonCode.ApplicationCountrySetting.Land)
                {
                    case CountrySettings.DE:
                        return "http://" + StandardHomepageDe;
                    case CountrySettings.AT:
                        return "http://" + StandardHomepageAt;
                    case CountrySettings.CH:
                        return "http://" + StandardHomepageCh;
                    default:
                        return "http://" + StandardHomepageCom;
                }
            }
        }
    }
}
