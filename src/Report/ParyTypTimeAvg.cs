/*
 * Binds one Crystal Reports layout to typed code and wraps it for cached serving. ParyTypTimeAvg
 * derives from ReportClass, fixes the names of its .rpt resource, and exposes seven sections and
 * three parameter fields by position. CachedParyTypTimeAvg implements ICachedReport, so a report
 * source asks it for a fresh ParyTypTimeAvg through CreateReport, with caching on, logon sharing
 * off and the library's default timeout. Every accessor reads ReportDefinition or DataDefinition
 * when called, so the properties stay correct only while the .rpt keeps the same section and
 * parameter order.
 */
namespace EllaBex.Report {
    
    /// <summary>
    /// Declares no fields, so all report state lives in what ReportClass loads and keeps.
    /// </summary>
    public class ParyTypTimeAvg : CrystalDecisions.CrystalReports.Engine.ReportClass {
        
        public ParyTypTimeAvg() {
        }
        
        /// <summary>
        /// The empty setter drops any assigned value, so the layout name cannot be changed at run
        /// time; renaming the .rpt means editing this string and FullResourceName together.
        /// </summary>
        public override string ResourceName {
            get {
                return "ParyTypTimeAvg.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Always true; assignments are discarded by the empty setter.
        /// </summary>
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
            }
        }
        
        /// <summary>
        /// Namespace plus file name of the layout, fixed like ResourceName, so both strings must
        /// change together if the .rpt or namespace is renamed.
        /// </summary>
        public override string FullResourceName {
            get {
                return "EllaBex.Report.ParyTypTimeAvg.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Hidden from designer serialization and the property grid, so sections are reached only
        /// in code. Each section property reads Sections by position, 0 through 6, so adding or
        /// reordering sections in the .rpt changes which section a name returns.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportHeaderSection1 {
            get {
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section PageHeaderSection1 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 {
            get {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section DetailSection1 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section ReportFooterSection1 {
            get {
                return this.ReportDefinition.Sections[5];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section PageFooterSection1 {
            get {
                return this.ReportDefinition.Sections[6];
            }
        }
        
        /// <summary>
        /// Parameters are read by position too: StartDate at 0, EndDate at 1, ReportFilter at 2;
        /// values set through these properties land in the wrong field if the .rpt declares its
        /// parameters in another order.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_StartDate {
            get {
                return this.DataDefinition.ParameterFields[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_EndDate {
            get {
                return this.DataDefinition.ParameterFields[1];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_ReportFilter {
            get {
                return this.DataDefinition.ParameterFields[2];
            }
        }
    }
    
    /// <summary>
    /// The toolbox icon comes from a report.bmp resource beside the ExportOptions type. The
    /// component keeps no fields; every report it hands out is built by CreateReport.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedParyTypTimeAvg : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport {
        
        public CachedParyTypTimeAvg() {
        }
        
        /// <summary>
        /// Fixed at true, letting the report source cache what CreateReport returns; assignments
        /// are ignored.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsCacheable {
            get {
                return true;
            }
            set {
            }
        }
        
        /// <summary>
        /// Fixed at false; assignments are ignored.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual bool ShareDBLogonInfo {
            get {
                return false;
            }
            set {
            }
        }
        
        /// <summary>
        /// Uses the library's default timeout, not a value chosen for this report.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual System.TimeSpan CacheTimeOut {
            get {
                return CrystalDecisions.ReportSource.CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set {
            }
        }
        
        /// <summary>
        /// Builds a new ParyTypTimeAvg on each call and copies this component's Site onto it, so
        /// the report sits in the same container; a component outside any container passes on a
        /// null Site.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport() {
            ParyTypTimeAvg rpt = new ParyTypTimeAvg();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Returns null whatever the request holds; no key is built from the request context.
        /// </summary>
        public virtual string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request) {
            string key = null;
            return key;
        }
    }
}
