// 018 Web.DataObjects: C12 META records saved, loaded, changed and deleted, as the web pages
// would with a connection of their own.
using System;
using DataAccess;
using Web.DataObjects;

namespace DataWeb
{
    public static class WebExample
    {
        public static void C12()
        {
            // Every record shares this operator through Connection, and it is closed only after
            // the last delete.
            BaseOperator bo = BaseOperator.GetDataAccessObjectInstance();
            METAOBJECTS obj = new METAOBJECTS { Connection = bo, OBJECTNAME = "DMO_printerinfo", OBJTYPE = 1, CHS = "打印机", ENU = "Printer" };
            // A new record is saved with Save(false) and a loaded one with Save(true). After each
            // insert, LastId reads the new key as the table's largest _IDN.
            obj.Save(false);
            METAOBJECTS loaded = new METAOBJECTS { Connection = bo, METAOBJECTS_IDN = LastId(bo, "METAOBJECTS") };
            loaded.LoadData();
            loaded.ENU = "Printers";
            loaded.Save(true);
            loaded.LoadData();
            Console.WriteLine("METAOBJECTS " + loaded.METAOBJECTS_IDN + ": " + loaded.OBJECTNAME + " " + loaded.CHS + "/" + loaded.ENU);

            METAATTRIBUTES attr = new METAATTRIBUTES { Connection = bo, ATTRNAME = "printername", LENGTH = 255, DATATYPE = "varchar", CHS = "打印机名" };
            attr.Save(false);
            attr.METAATTRIBUTES_IDN = LastId(bo, "METAATTRIBUTES");
            attr.LoadData();
            // The relation points at the object saved above, and the attribute link names the new
            // keys of both the attribute and the relation, so the rows must be created in this
            // order.
            METAOBJRELATIONS rel = new METAOBJRELATIONS { Connection = bo, PARENTREL_IDN = 0, METAOBJECTS_IDN = loaded.METAOBJECTS_IDN, BITMAP = "printer.bmp" };
            rel.Save(false);
            rel.METAOBJRELATIONS_IDN = LastId(bo, "METAOBJRELATIONS");
            rel.LoadData();
            METAOBJATTRRELATIONS link = new METAOBJATTRRELATIONS { Connection = bo, METAATTRIBUTES_IDN = attr.METAATTRIBUTES_IDN, METAOBJRELATIONS_IDN = rel.METAOBJRELATIONS_IDN, TABLENAME = "DMO_printerinfo", DISPORDER = 1 };
            link.Save(false);
            link.METAOBJATTRRELATIONS_IDN = LastId(bo, "METAOBJATTRRELATIONS");
            link.LoadData();
            Console.WriteLine("METAATTRIBUTES " + attr.METAATTRIBUTES_IDN + ": " + attr.ATTRNAME + " " + attr.DATATYPE + "(" + attr.LENGTH + ") " + attr.CHS
                + "; METAOBJRELATIONS " + rel.METAOBJRELATIONS_IDN + " -> object " + rel.METAOBJECTS_IDN + " " + rel.BITMAP
                + "; METAOBJATTRRELATIONS " + link.METAOBJATTRRELATIONS_IDN + ": " + link.TABLENAME + " attribute " + link.METAATTRIBUTES_IDN);

            // Deletes run in reverse order: link, relation, attribute, object. The relation's
            // Delete takes an array of ids, and the object's call passes its id followed by ", x".
            link.Delete(link.METAOBJATTRRELATIONS_IDN.ToString(), false);
            rel.Delete(new[] { rel.METAOBJRELATIONS_IDN.ToString() }, false);
            attr.Delete(attr.METAATTRIBUTES_IDN.ToString(), false);
            loaded.Delete(loaded.METAOBJECTS_IDN + ", x", false);
            // Any exception from loading the deleted object is caught and its message printed
            // instead of ending the job.
            try { loaded.LoadData(); }
            catch (Exception e) { Console.WriteLine("after Delete, LoadData: " + e.Message); }
            bo.Close();
        }

        static int LastId(BaseOperator bo, string table)
        {
            // Builds the column name from the table name: "METAOBJECTS" gives select
            // max(METAOBJECTS_IDN) from METAOBJECTS.
            return Convert.ToInt32(bo.ExecuteScalar("select max(" + table + "_IDN) from " + table));
        }
    }
}
