/*
 * Adds four integer layout values for a document barcode to the base report filter and round-trips
 * them through row 0 of the base DataTable. GetReportFilter appends offsetX, offsetY, height and
 * width columns and fills them; SetReportFilter restores the base fields first and then unboxes
 * the same four columns.
 */
using System.Data;

namespace IxtaVik
{
    public class TzReportFilter_DocumentBarcode : TzReportFilter_Base
    {
        public TzReportFilter_DocumentBarcode(int filterID, string filterName):base(filterID,filterName)
        {
            
        }

        public int OffsetX
        {
            get;set;
        }

        public int OffsetY
        {
            get;set;
        }

        public int Height
        {
            get;set;
        }

        public int Width
        {
            get;set;
        }


        public override System.Data.DataTable GetReportFilter()
        {
            DataTable dt =  base.GetReportFilter();
            dt.Columns.Add("offsetX", typeof(int));
            dt.Columns.Add("offsetY", typeof(int));
            dt.Columns.Add("height", typeof(int));
            dt.Columns.Add("width", typeof(int));

            DataRow dr = dt.Rows[0];
            dr["offsetX"] = OffsetX;
            dr["offsetY"] = OffsetY;
            dr["height"] = Height;
            dr["width"] = Width;    

            return dt;
        }


        /// <summary>
        /// Each of these columns must hold a boxed int; DBNull in any of them makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public override void SetReportFilter(System.Data.DataTable dt)
        {
            base.SetReportFilter(dt);

            OffsetX = (int)dt.Rows[0]["offsetX"];
            OffsetY = (int)dt.Rows[0]["offsetY"];
            Height = (int)dt.Rows[0]["height"];
            Width = (int)dt.Rows[0]["width"];
        }
    }
}
