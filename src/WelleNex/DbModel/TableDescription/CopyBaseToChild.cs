using System;
using System.Linq;
using System.Reflection;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Kopiert einen Datensatz in einen Datensatz eines anderen Typs mit gleicher Basis,
    /// z.B. ein Angebot in einen Auftrag oder eine Angebotsposition in eine Rechnungsposition.
    /// </summary>
    public static class CopyBaseToChild
    {
        /// <summary>
        /// Kopiert alle öffentlichen, les- und schreibbaren Eigenschaften des gemeinsamen Basistyps
        /// von <paramref name="source"/> nach <paramref name="target"/>, die ID eingeschlossen.
        /// </summary>
        public static void DoCopy(object source, object target)
        {
            if (source == null || target == null)
            {
                return;
            }

            var basisTyp = GemeinsamerBasisTyp(source.GetType(), target.GetType());

            var eigenschaften = basisTyp.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(eigenschaft => eigenschaft.GetIndexParameters().Length == 0
                                      && eigenschaft.GetGetMethod() != null
                                      && eigenschaft.GetSetMethod() != null);

            foreach (var eigenschaft in eigenschaften)
            {
                eigenschaft.SetValue(target, eigenschaft.GetValue(source));
            }
        }

        /// <summary>
        /// Der speziellste Typ, von dem beide Objekte abgeleitet sind (im schlechtesten Fall object).
        /// </summary>
        private static Type GemeinsamerBasisTyp(Type quelle, Type ziel)
        {
            var typ = quelle;
            while (typ != null && !typ.IsAssignableFrom(ziel))
            {
                typ = typ.BaseType;
            }
            return typ ?? typeof(object);
        }
    }
}
