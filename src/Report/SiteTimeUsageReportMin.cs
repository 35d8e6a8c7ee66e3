/*
 * Binds a second five-parameter layout to typed code and wraps it for cached serving, matching
 * SiteTimeUsageReportMax member for member except for its resource names. SiteTimeUsageReportMin
 * derives from ReportClass and exposes seven sections and five parameter fields by position.
 * CachedSiteTimeUsageReportMin implements ICachedReport and returns a new SiteTimeUsageReportMin
 * from CreateReport, with caching on, logon sharing off and the default timeout. Because
 * properties read the loaded definition on each call, the .rpt's section and parameter order must
 * match the indexes used here.
 */
namespace EllaBex.Report {
    
    /// <summary>
    /// Declares no fields; properties only index into the definition ReportClass loads.
    /// </summary>
    public class SiteTimeUsageReportMin : CrystalDecisions.CrystalReports.Engine.ReportClass {
        
        public SiteTimeUsageReportMin() {
        }
        
        /// <summary>
        /// The empty setter ignores assignments; this name and FullResourceName are the only
        /// strings that tell this report apart from the Max variant.
        /// </summary>
        public override string ResourceName {
            get {
                return "SiteTimeUsageReportMin.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Always true; assigned values are dropped.
        /// </summary>
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
            }
        }
        
        /// <summary>
        /// Namespace-qualified resource name, fixed like ResourceName and kept in step with it.
        /// </summary>
        public override string FullResourceName {
            get {
                return "EllaBex.Report.SiteTimeUsageReportMin.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Not serialized by the designer and not shown in the property grid. Sections are read at
        /// indexes 0 to 6, with the two group sections at 2 and 4, so a change to section order in
        /// the .rpt changes what these names return.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2 {
            get {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[5];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return this.ReportDefinition.Sections[6];
            }
        }
        
        /// <summary>
        /// Parameters by position: reportBeginDate 0, reportEndDate 1, reportMode 2, reportTop 3,
        /// ReportFilter 4, the same order as the Max report but not as SiteMinTimeUseReport, where
        /// reportBeginDate is at 10.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_reportBeginDate {
            get {
                return this.DataDefinition.ParameterFields[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_reportEndDate {
            get {
                return this.DataDefinition.ParameterFields[1];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_reportMode {
            get {
                return this.DataDefinition.ParameterFields[2];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_reportTop {
            get {
                return this.DataDefinition.ParameterFields[3];
            }
        }
        
        /// <summary>
        /// Index 4, the last read, so the layout needs at least five parameters for every accessor
        /// to resolve.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_ReportFilter {
            get {
                return this.DataDefinition.ParameterFields[4];
            }
        }
    }
    
    /// <summary>
    /// Toolbox icon comes from a report.bmp resource beside ExportOptions; the component stores
    /// nothing and builds reports on demand.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedSiteTimeUsageReportMin : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport {
        
        public CachedSiteTimeUsageReportMin() {
        }
        
        /// <summary>
        /// Fixed at true so the report source may cache what CreateReport returns; the setter does
        /// nothing.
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
        /// Uses the library's default timeout constant for this report.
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
        /// Creates a new SiteTimeUsageReportMin on every call and copies this component's Site onto
        /// it so both share a container; with no container the copied Site is null.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport() {
            SiteTimeUsageReportMin rpt = new SiteTimeUsageReportMin();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Null for any request; the request context does not shape a key.
        /// </summary>
        public virtual string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request) {
            string key = null;
            return key;
        }
    }
}
