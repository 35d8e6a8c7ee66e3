/*
 * Defines two classes: a typed wrapper for an embedded Crystal report with eleven sections and
 * three parameters, and a factory that implements ICachedReport. The Crystal caching layer calls
 * the factory's CreateReport to get fresh instances, and the factory copies its own Site onto each
 * one. The factory's settings are fixed: caching on, no shared database logon, the default
 * timeout, and a null custom cache key.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.ComponentModel;
using System.Drawing;

namespace EllaBex.Report
{
    /// <summary>
    /// Summary description for ReportCarParkTimeUse.
    /// </summary>
    public class ReportCarParkTimeUse : ReportClass
    {
        public ReportCarParkTimeUse()
        {
        }
        /// <summary>
        /// The setter is ignored, so the short resource name cannot be changed.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "ReportCarParkTimeUse.rpt";
            }
            set
            {
                // do nothing
            }
        }
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
                // do nothing
            }
        }
        /// <summary>
        /// Must match the embedded resource's manifest name; renaming the namespace or file breaks
        /// loading.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "EllaBex.Report.ReportCarParkTimeUse.rpt";
            }
            set
            {
                // do nothing
            }
        }

        #region Report Sections
        /// <summary>
        /// Accessors read sections by position in the .rpt, so adding or moving a section shifts
        /// every later index.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[0];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[1];
            }
        }
        /// <summary>
        /// Group headers run from outermost to innermost: GroupHeaderSection3 at 2 wraps
        /// GroupHeaderSection1 at 3, which wraps GroupHeaderSection2 at 4.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection3
        {
            get
            {
                return ReportDefinition.Sections[2];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[3];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection2
        {
            get
            {
                return ReportDefinition.Sections[4];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection1
        {
            get
            {
                return ReportDefinition.Sections[5];
            }
        }
        /// <summary>
        /// Footers close in the reverse order of the headers: GroupFooterSection2 at 6,
        /// GroupFooterSection1 at 7, GroupFooterSection3 at 8.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection2
        {
            get
            {
                return ReportDefinition.Sections[6];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[7];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection3
        {
            get
            {
                return ReportDefinition.Sections[8];
            }
        }
        /// <summary>
        /// The report footer sits at 9, ahead of the page footer at 10, the last index.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[9];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[10];
            }
        }


        #endregion

        #region Report Parameters
        /// <summary>
        /// Parameters are read by position: begin date at 0, end date at 1, ReportFilter at 2.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_reportBeginDate
        {
            get
            {
                return DataDefinition.ParameterFields[0];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_reportEndDate
        {
            get
            {
                return DataDefinition.ParameterFields[1];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_ReportFilter
        {
            get
            {
                return DataDefinition.ParameterFields[2];
            }
        }
        #endregion
    }



    /// <summary>
    /// The ToolboxBitmap attribute takes report.bmp from the ExportOptions assembly as the toolbox
    /// icon; it affects design time only.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedReportCarParkTimeUse : Component, ICachedReport
    {
        public CachedReportCarParkTimeUse()
        {
        }

        #region ICachedReport Members
        /// <summary>
        /// Always true, and the empty setter means assignments cannot switch caching off.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            set
            { }
        }
        /// <summary>
        /// Always false, so cached instances do not share database logon details.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            { }
        }
        /// <summary>
        /// Returns the library's default constant; assignments are ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            { }
        }

        /// <summary>
        /// Each call builds a new report and copies this component's Site onto it, so the report
        /// sits in the same container as the factory.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            ReportCarParkTimeUse rpt = new ReportCarParkTimeUse();
            rpt.Site = this.Site;
            return rpt;
        }

        /// <summary>
        /// Returns null, so no custom key is supplied to the cache.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            String key = null;
            return key;
        }
        #endregion
    }
}
