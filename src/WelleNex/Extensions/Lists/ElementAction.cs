namespace WelleNex.Extensions.Lists
{
    /// <summary>
    /// Was mit einem Element einer Liste geschieht (Einfügen, Ändern, Löschen).
    /// </summary>
    public enum ElementAction
    {
        Insert,
        Update,
        Delete
    }
}
