namespace Obbenix.Core.Common.DTO.Accounting.Syncronization
{
    // Zuordnung der Spalten einer Import-Datei, je Geldkonto gespeichert
    public class Template
    {
        public TemplateColumn[] TemplateColumns { get; set; } = new TemplateColumn[0];
    }

    public class TemplateColumn
    {
        public int Index { get; set; }
        public ColumnType Type { get; set; }
    }
}
