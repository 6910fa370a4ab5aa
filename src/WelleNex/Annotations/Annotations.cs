using System;

namespace WelleNex.Annotations
{
    /// <summary>
    /// Kennzeichnet eine Methode, die PropertyChanged auslöst (Hinweis für die Code-Analyse).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }

    /// <summary>
    /// Kennzeichnet ein Element, das nur über Reflexion oder Bindung benutzt wird (Hinweis für die Code-Analyse).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
