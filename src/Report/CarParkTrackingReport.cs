/*
 * Wraps one embedded Crystal Reports layout as a typed ReportClass, so callers get its sections
 * and its filter parameter as named properties. The resource names tell the engine which layout to
 * load. Each section or parameter property reads a fixed position from the loaded definition.
 */
namespace EllaBex.Report
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    /// <summary>
    /// ToolboxItem(false) keeps this class off the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class CarParkTrackingReport : ReportClass
    {
        public CarParkTrackingReport()
        {
        }

        /// <summary>
        /// The setters on the three resource properties discard the assigned value, so the layout
        /// name cannot be changed from outside.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "CarParkTrackingReport.rpt";
            }
            set
            {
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
            }
        }

        /// <summary>
        /// The engine finds the embedded .rpt by this namespace-qualified name, so it must match
        /// the resource's real name.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "EllaBex.Report.CarParkTrackingReport.rpt";
            }
            set
            {
            }
        }

        /// <summary>
        /// Section indexes follow the layout's order: report header 0, page header 1, group 1
        /// header 2, group 2 header 3, detail 4, group 2 footer 5, group 1 footer 6, report footer
        /// 7, page footer 8. Adding or moving a section in the .rpt shifts them. The two attributes
        /// keep these properties out of the property grid and out of designer-written code.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection1
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection1
        {
            get
            {
                return this.ReportDefinition.Sections[6];
            }
        }

        /// <summary>
        /// This returns 5, not 6, because group 2 sits inside group 1, so its footer closes first.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupFooterSection2
        {
            get
            {
                return this.ReportDefinition.Sections[5];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section GroupHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section GroupHeaderSection2
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section PageFooterSection1
        {
            get
            {
                return this.ReportDefinition.Sections[8];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section PageHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }

        /// <summary>
        /// The parameter is read by position, not by name, so reordering the layout's parameters
        /// changes which field this returns.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParameterField Parameter_ReportFilter
        {
            get
            {
                return this.DataDefinition.ParameterFields[0];
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Section ReportFooterSection1
        {
            get
            {
                return this.ReportDefinition.Sections[7];
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section ReportHeaderSection1
        {
            get
            {
                return this.ReportDefinition.Sections[0];
            }
        }
    }
}
