// Stand-in for the Crystal Reports engine and web viewer (a renderer that can't be had here).
// It holds only the members the site calls: a report keeps its layout path, its data table and
// its parameter values, and the viewer writes them out as plain HTML tables. No .rpt is read.
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;

namespace CrystalDecisions.Shared
{
    public interface IParameterField
    {
        string Name { get; }
        object CurrentValue { get; set; }
    }

    public class ParameterField : IParameterField
    {
        public string Name { get; set; }
        public object CurrentValue { get; set; }
    }

    public class ParameterFields : List<IParameterField>
    {
        public IParameterField this[string name]
        {
            get
            {
                var field = Find(f => f.Name == name);
                if (field == null) Add(field = new ParameterField { Name = name });
                return field;
            }
        }
    }

    public class ExportOptions { }

    public class RequestContext { }
}

namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport();
        string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;

    public class Section { }

    public class ReportDefinition
    {
        public List<Section> Sections { get; } = new List<Section>();
    }

    public class DataDefinition
    {
        public ParameterFields ParameterFields { get; } = new ParameterFields();
    }

    public class ReportDocument : System.ComponentModel.Component
    {
        public string FileName { get; private set; }
        public DataTable DataSource { get; private set; }
        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();
        public DataDefinition DataDefinition { get; } = new DataDefinition();

        public void Load(string filename) { FileName = filename; }

        /// <summary>
        /// Only a DataTable is accepted here, while Crystal's ReportDocument also has SetDataSource
        /// overloads for a DataSet and an IEnumerable.
        /// </summary>
        public void SetDataSource(DataTable dataTable) { DataSource = dataTable; }

        /// <summary>
        /// A name that is not defined adds a new parameter in this stub, unlike Crystal, which
        /// throws for an unknown parameter name.
        /// </summary>
        public void SetParameterValue(string name, object value)
        {
            DataDefinition.ParameterFields[name].CurrentValue = value;
        }

        /// <summary>Releases the report: its layout, data and parameter values.</summary>
        public void Close()
        {
            FileName = null;
            DataSource = null;
            DataDefinition.ParameterFields.Clear();
        }
    }

    public class ReportClass : ReportDocument
    {
        public virtual string ResourceName { get; set; }
        public virtual bool NewGenerator { get; set; }
        public virtual string FullResourceName { get; set; }
    }
}

namespace CrystalDecisions.CrystalReports.ViewerObjectModel
{
    // The pages import this namespace but use none of its types.
    internal static class ViewerObjectModel { }
}

namespace CrystalDecisions.Web
{
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    public class CrystalReportViewer : System.Web.UI.WebControls.WebControl
    {
        public object ReportSource { get; set; }
        public ParameterFields ParameterFieldInfo { get; set; } = new ParameterFields();
        public bool AutoDataBind { get; set; }
        public bool BestFitPage { get; set; }
        /// <summary>
        /// RefreshReport does nothing in this stub, unlike Crystal's viewer, which reloads the
        /// report; ShowFirstPage below is empty too.
        /// </summary>
        public void RefreshReport() { }

        public void ShowFirstPage() { }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            var report = ReportSource as ReportDocument;
            if (report == null) return;
            writer.Write("<table class=\"report-parameters\">");
            foreach (var field in report.DataDefinition.ParameterFields)
                writer.Write("<tr><th>{0}</th><td>{1}</td></tr>", HttpUtility.HtmlEncode(field.Name), HttpUtility.HtmlEncode(Convert.ToString(field.CurrentValue)));
            writer.Write("</table>");
            if (report.DataSource == null) return;
            writer.Write("<table class=\"report-rows\"><tr>");
            foreach (DataColumn column in report.DataSource.Columns)
                writer.Write("<th>{0}</th>", HttpUtility.HtmlEncode(column.ColumnName));
            writer.Write("</tr>");
            foreach (DataRow row in report.DataSource.Rows)
            {
                writer.Write("<tr>");
                foreach (var cell in row.ItemArray)
                    writer.Write("<td>{0}</td>", HttpUtility.HtmlEncode(Convert.ToString(cell, System.Globalization.CultureInfo.InvariantCulture)));
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }
    }
}
