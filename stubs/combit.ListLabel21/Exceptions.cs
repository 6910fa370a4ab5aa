// Stand-in for combit List & Label 21 (a commercial report renderer and designer that cannot be had here).
// This file replaces the List & Label exceptions that WelleNex catches. They are siblings under one base
// class, so that the callers' catch order compiles.

using System;

namespace combit.ListLabel21
{
    /// <summary>Gemeinsame Basis aller List &amp; Label-Ausnahmen.</summary>
    public class ListLabelException : Exception
    {
        public ListLabelException() { }
        public ListLabelException(string message) : base(message) { }
        public ListLabelException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Es läuft bereits ein Druckjob.</summary>
    public class LL_Already_Printing_Exception : ListLabelException
    {
        public LL_Already_Printing_Exception() { }
        public LL_Already_Printing_Exception(string message) : base(message) { }
        public LL_Already_Printing_Exception(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Der Benutzer hat abgebrochen.</summary>
    public class LL_User_Aborted_Exception : ListLabelException
    {
        public LL_User_Aborted_Exception() { }
        public LL_User_Aborted_Exception(string message) : base(message) { }
        public LL_User_Aborted_Exception(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Der Druckjob konnte nicht durchgeführt werden.</summary>
    public class LL_Printing_Job_Exception : ListLabelException
    {
        public LL_Printing_Job_Exception() { }
        public LL_Printing_Job_Exception(string message) : base(message) { }
        public LL_Printing_Job_Exception(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Fehler in einem Ausdruck des Projekts.</summary>
    public class LL_Expression_Exception : ListLabelException
    {
        public LL_Expression_Exception() { }
        public LL_Expression_Exception(string message) : base(message) { }
        public LL_Expression_Exception(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Allgemeiner List &amp; Label-Fehler.</summary>
    public class LL_Exception_Exception : ListLabelException
    {
        public LL_Exception_Exception() { }
        public LL_Exception_Exception(string message) : base(message) { }
        public LL_Exception_Exception(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>Fehler beim Export.</summary>
    public class LL_Exporting_Exception : ListLabelException
    {
        public LL_Exporting_Exception() { }
        public LL_Exporting_Exception(string message) : base(message) { }
        public LL_Exporting_Exception(string message, Exception inner) : base(message, inner) { }
    }
}
