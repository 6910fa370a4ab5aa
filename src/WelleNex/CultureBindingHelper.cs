/*
 * Exposes the current thread's culture as a CultureInfo, its name string, and a WPF XmlLanguage
 * built from that name. Each getter reads the thread culture again, so results follow the thread
 * that calls it.
 */
using System;
using System.Threading;
using System.Windows.Markup;

namespace WelleNex
{
    public static class CultureBindingHelper
    {
        public static System.Globalization.CultureInfo CurrentCulture
        {
            get { return Thread.CurrentThread.CurrentCulture; }
        }

        public static String CurrentCultureString
        {
            get { return CurrentCulture.Name; }
        }

        public static XmlLanguage CurrentXmlLanguage
        {
            get { return XmlLanguage.GetLanguage(CurrentCultureString); }
        }
    }
}
