using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    /// <summary>Die MWST-Codes des Mandanten (Tabelle VAT der Belegdaten).</summary>
    public class VatProvider : IDisposable
    {
        public Vat this[int id] => FindById(id);
        public Vat this[string code] => FindByCode(code);
        public DataTable Table { get; private set; }
        public Vat[] Vats => _vats.ToArray();
        readonly List<Vat> _vats = new List<Vat>();
        public VatProvider(DataContext provider, DataTable dt_Vat)
        {
            if (dt_Vat == null)
                return;
            Table = dt_Vat.Copy();
            foreach (var dr in new TzDataTable(dt_Vat).Rows)
                _vats.Add(new Vat(dr));
        }
        public Vat FindById(int vatFID) => _vats.Where(v => v.Id == vatFID).FirstOrDefault();
        public Vat FindByCode(string code) => string.IsNullOrEmpty(code) ? null : _vats.Where(v => v.Code == code.Trim()).FirstOrDefault();
        public void Dispose()
        {
            Table?.Dispose();
            Table = null;
        }
    }
}
