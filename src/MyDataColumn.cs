namespace ZensaNo
{
    using System;

    /// <summary>
    /// Describes one grid column: the table column, the style's mapping and header all take the
    /// column name, shown at the given width.
    /// </summary>
    public class MyDataColumn
    {
        public MyDataColumn(string columnName, Type type, int width)
        {
            this.ColumnName = columnName;
            this.MappingName = columnName;
            this.HeaderText = columnName;
            this.Width = width;
        }

        public string ColumnName { get; private set; }

        public string MappingName { get; private set; }

        public string HeaderText { get; private set; }

        public int Width { get; private set; }
    }
}
