/*
 * Binds a layout with five parameters to typed code and wraps it for cached serving.
 * SiteTimeUsageReportMax derives from ReportClass, fixes its .rpt resource names, and exposes
 * seven sections and five parameter fields, each by position. CachedSiteTimeUsageReportMax
 * implements ICachedReport and returns a fresh SiteTimeUsageReportMax from CreateReport, with
 * caching on, logon sharing off and the default timeout. No state is kept; each property reads the
 * loaded definition on every call.
 */
namespace EllaBex.Report {
    
    /// <summary>
    /// No fields; each property is a positional view into the definition ReportClass loads from the
    /// resource named below.
    /// </summary>
    public class SiteTimeUsageReportMax : CrystalDecisions.CrystalReports.Engine.ReportClass {
        
        public SiteTimeUsageReportMax() {
        }
        
        /// <summary>
        /// Assignments are ignored, so the file name stays fixed; renaming the .rpt means editing
        /// this and FullResourceName together.
        /// </summary>
        public override string ResourceName {
            get {
                return "SiteTimeUsageReportMax.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Always true; the setter discards values.
        /// </summary>
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
            }
        }
        
        /// <summary>
        /// Namespace plus file name, fixed like ResourceName and changed together with it.
        /// </summary>
        public override string FullResourceName {
            get {
                return "EllaBex.Report.SiteTimeUsageReportMax.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Hidden from designer serialization and the property grid. Section properties map to
        /// Sections indexes 0 through 6; the two group properties sit at 2 and 4 between the
        /// numbered ones, so reordering sections in the .rpt makes names and sections disagree.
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
        /// Parameter fields by position: reportBeginDate 0, reportEndDate 1, reportMode 2,
        /// reportTop 3, ReportFilter 4. The same names sit at other indexes in
        /// SiteMinTimeUseReport, so set values through these properties, not shared index
        /// constants.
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
        /// Index 4, the highest read, so the layout must declare at least five parameters.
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
    /// Toolbox icon from a report.bmp resource beside ExportOptions; no fields are held, and every
    /// report comes from CreateReport.
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedSiteTimeUsageReportMax : System.ComponentModel.Component, CrystalDecisions.ReportSource.ICachedReport {
        
        public CachedSiteTimeUsageReportMax() {
        }
        
        /// <summary>
        /// Fixed at true so created reports may be cached by the report source; assignments are
        /// dropped.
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
        /// Fixed at false; the setter discards assignments.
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
        /// Returns the library's default timeout constant rather than a value set for this report.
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
        /// Builds a new SiteTimeUsageReportMax on each call and hands it this component's Site,
        /// placing it in the same container; outside a container that Site is null.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport() {
            SiteTimeUsageReportMax rpt = new SiteTimeUsageReportMax();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Returns null for every request; nothing from the request context feeds a key.
        /// </summary>
        public virtual string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request) {
            string key = null;
            return key;
        }
    }
}
