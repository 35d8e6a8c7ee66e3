/*
 * Extends the generated LINQ to SQL context with a per-request shared instance, two ways to turn
 * query results into a DataTable, and a lookup of the signed-in user's id. Pages run their queries
 * through Instance and pass procedure or view results to LINQToDataTable to feed report documents.
 * The user id comes from the session entry that the directory sign-in handler fills.
 */
using SYDAVANData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Configuration;

namespace EllaBex
{
    public class MDataContext : SYDAVANData.SYDAVANDataContext
    {
        /// <summary>One context a request: a DataContext is not thread-safe and keeps the rows it read.</summary>
        public static MDataContext Instance
        {
            get
            {
                // The key is the Type object itself, so no string key can clash with other Items
                // entries; the lookup needs a live HttpContext and throws outside a request.
                var instance = HttpContext.Current.Items[typeof(MDataContext)] as MDataContext;
                if (instance == null)
                {

                    instance = new MDataContext();
                    HttpContext.Current.Items[typeof(MDataContext)] = instance;
                }
                return instance;
            }
        }

        public MDataContext() : base(WebConfigurationManager.ConnectionStrings["EllaBex.Properties.Settings.SSOCONNECTION"].ConnectionString)
        {
            // Zero means commands wait with no time limit, so long report procedures are not cut
            // off.
            this.CommandTimeout = 0;
        }

        public DataTable LINQToDataTable<T>(IEnumerable<T> varlist, String tbName)
        {
            DataTable dtReturn = new DataTable();
            try {
                // column names 
                System.Reflection.PropertyInfo[] oProps = null;

                // A null list gives an empty table with no columns, and so does an empty list,
                // because columns are only built from the first record.
                if (varlist == null) return dtReturn;
                foreach (T rec in varlist)
                {
                    // Use reflection to get property names, to create table, Only first time, others will follow 
                    if (oProps == null)
                    {
                        oProps = rec.GetType().GetProperties();
                        foreach (System.Reflection.PropertyInfo pi in oProps)
                        {
                            Type colType = pi.PropertyType;

                            // DataColumn does not accept Nullable<T>, so the underlying type is
                            // used; for example an int? property becomes an Int32 column, and a
                            // null value is stored as DBNull below.
                            if ((colType.IsGenericType) && (colType.GetGenericTypeDefinition() == typeof(Nullable<>)))
                            {
                                colType = colType.GetGenericArguments()[0];
                            }

                            dtReturn.Columns.Add(new DataColumn(pi.Name, colType));
                        }
                    }

                    DataRow dr = dtReturn.NewRow();

                    foreach (System.Reflection.PropertyInfo pi in oProps)
                    {
                        dr[pi.Name] = pi.GetValue(rec, null) == null ? DBNull.Value : pi.GetValue
                        (rec, null);
                    }

                    dtReturn.Rows.Add(dr);
                }

                // The name is set only after all rows are added; an exception returns the table as
                // filled so far, without this name.
                dtReturn.TableName = tbName;
            } catch { }
            return dtReturn;
        }

        public DataTable ToDataTable(System.Data.Linq.DataContext ctx, Object query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // LINQ to SQL supplies the SQL command it would run; query must be an IQueryable from
            // ctx and the command a SqlCommand, or the casts throw.
            IDbCommand cmd = ctx.GetCommand((IQueryable)query);
            var da = new System.Data.SqlClient.SqlDataAdapter();
            da.SelectCommand = (System.Data.SqlClient.SqlCommand)cmd;
            var tbl = new DataTable("dataTbl");
            try
            {
                cmd.Connection.Open();
                // FillSchema copies column types and keys from the source before Fill loads the
                // rows; the finally closes the connection even if either fails.
                da.FillSchema(tbl, SchemaType.Source);
                da.Fill(tbl);
            }
            finally
            {
                cmd.Connection.Close();
            }
            return tbl;
        }

        public int GetCurrentUserID()
        {
            // Returns 0 when no MUser is in session, for example before sign-in has stored one.
            var result = HttpContext.Current.Session["user_authen"] as MUser;
            if (result != null)
            {
                return result.Id;
            }

            return 0;
        }
    }
}
