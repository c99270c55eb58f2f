using System.Data;

namespace JalviNo.CalteNo.Common.Extensions
{
    /// <summary>
    /// DataTable helpers for results gathered in rounds (the SMS group send's member look-ups).
    /// </summary>
    public static class DataTableExtension
    {
        /// <summary>
        /// The rows of both tables in one: <paramref name="dt"/>'s rows are added to <paramref name="source"/>; a null
        /// source (the first round) gives a copy of <paramref name="dt"/>.
        /// </summary>
        public static DataTable Contact(this DataTable source, DataTable dt)
        {
            if (source == null)
            {
                return dt == null ? null : dt.Copy();
            }
            if (dt != null)
            {
                source.Merge(dt, false, MissingSchemaAction.Add);
            }
            return source;
        }

        /// <summary>The distinct rows of the table over the given columns (only those columns), or null for null.</summary>
        public static DataTable Distinct(this DataTable source, params string[] columns)
        {
            return source == null ? null : source.DefaultView.ToTable(true, columns);
        }
    }
}
