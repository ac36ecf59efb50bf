/*
 * Makes a new, empty fingerprint table with an int 'index' column and a string 'template' column.
 */
using System.Data;

namespace AccessUtils
{
    public static class AccessUtils
    {
        public static DataTable GenerateFingerStrTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("index", typeof(int));
            dt.Columns.Add("template", typeof(string));
            return dt;
        }
    }
}
