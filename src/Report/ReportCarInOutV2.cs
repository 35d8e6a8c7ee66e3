/*
 * Wraps an embedded Crystal report as a typed class. The fixed resource names tell the engine
 * which .rpt in the assembly to load. Sections and parameter fields are reached by fixed index:
 * eight sections at positions 0 to 7, and three parameters, which are the begin date, the end date
 * and ReportFilter.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.ComponentModel;

namespace EllaBex.Report
{
    /// <summary>
    /// Summary description for ReportCarInOutV2.
    /// </summary>
    public class ReportCarInOutV2 : ReportClass
    {
        public ReportCarInOutV2()
        {
        }
        /// <summary>
        /// The setter ignores assignments, so this class always names the same resource.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "ReportCarInOutV2.rpt";
            }
            set
            {
                // do nothing
            }
        }
        /// <summary>
        /// Always reports true; assignments are ignored.
        /// </summary>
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
        /// Namespace plus file name; this must match the embedded resource's manifest name, so
        /// renaming either breaks loading.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "EllaBex.Report.ReportCarInOutV2.rpt";
            }
            set
            {
                // do nothing
            }
        }

        #region Report Sections
        /// <summary>
        /// Every section accessor depends on the order in the .rpt: Section3 is index 4 because two
        /// group headers precede it, and adding or moving a section shifts every later accessor.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                return ReportDefinition.Sections[0];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get
            {
                return ReportDefinition.Sections[1];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection1
        {
            get
            {
                return ReportDefinition.Sections[2];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection3
        {
            get
            {
                return ReportDefinition.Sections[3];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section3
        {
            get
            {
                return ReportDefinition.Sections[4];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get
            {
                return ReportDefinition.Sections[5];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                return ReportDefinition.Sections[6];
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get
            {
                return ReportDefinition.Sections[7];
            }
        }


        #endregion

        #region Report Parameters
        /// <summary>
        /// Parameters are also fetched by position; reordering them in the .rpt makes these
        /// accessors return the wrong field.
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
        /// <summary>
        /// ReportFilter comes third, after the begin and end dates.
        /// </summary>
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
}
