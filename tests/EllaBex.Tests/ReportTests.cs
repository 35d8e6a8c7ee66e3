/*
 * Checks the report pages against a fixed set of sites, cars and visits. ReportData inserts these
 * rows once for the class. Run signs in as admin, fills a page's filter and posts Create Report,
 * and each test reads the resulting table through ReportColumn or ReportRows. Only R1 and R2 are
 * mapped to admin, so R3 visits must never show, and the default range of 10–12 March drops the 14
 * March visit.
 */
using System.Linq;
using Xunit;

namespace EllaBex.Tests
{
    /// <summary>Report rows made once: sites R1 and R2 are mapped to admin, R3 is not; visits on 10–14 March 2022.</summary>
    public class ReportData
    {
        public ReportData()
        {
            // INSERT IGNORE skips rows whose keys already exist, so the fixture can run again on a
            // database that kept an earlier run's rows.
            Db.Execute("INSERT IGNORE INTO Site (Code, Name) VALUES ('R1', 'Report Site 1'), ('R2', 'Report Site 2'), ('R3', 'Report Site 3')");
            Db.Execute("INSERT IGNORE INTO Station (Code, Site_Code, Name) VALUES ('R1A', 'R1', 'Gate 1A'), ('R1B', 'R1', 'Gate 1B'), ('R2A', 'R2', 'Gate 2A'), ('R3A', 'R3', 'Gate 3A')");
            Db.Execute("INSERT IGNORE INTO CarTyp (Id, Name) VALUES (901, 'Truck 6W'), (902, 'Truck 10W')");
            Db.Execute("INSERT IGNORE INTO Agent (Code, Name) VALUES ('AG1', 'Fast Transport'), ('AG2', 'Slow Transport')");
            Db.Execute("INSERT IGNORE INTO PartyTyp (Code, Name) VALUES ('PT1', 'Supplier'), ('PT2', 'Customer')");
            Db.Execute("INSERT IGNORE INTO Party (Id, Name, Party_Type) VALUES (901, 'Party A', 'PT1'), (902, 'Party B', 'PT2')");
            Db.Execute(@"INSERT IGNORE INTO CarDetail (Id, LicenseNumber, Province, CarTyp_Id, Agent_Code, Site_Code, RegisterDate) VALUES
                (901, 'RPT-001', 'Bangkok', 901, 'AG1', 'R1', '2022-03-01'), (902, 'RPT-002', 'Chonburi', 902, 'AG2', 'R2', '2022-03-02'),
                (903, 'RPT-003', 'Bangkok', 901, 'AG2', 'R3', '2022-03-03')");
            // Visit 9004 crosses midnight (80 minutes, 4800 s) and 9007 has no exit time; the
            // time-usage tests depend on both.
            Db.Execute(@"INSERT IGNORE INTO TransactionRaw (Id, LicenseNumber, Province, CarTyp_Id, Agent_Code, Party_Id, Site_Code, Station_Code, EntryDate, ExitDate) VALUES
                (9001, 'RPT-001', 'Bangkok', 901, 'AG1', 901, 'R1', 'R1A', '2022-03-10 08:00', '2022-03-10 08:10'),
                (9002, 'RPT-002', 'Chonburi', 902, 'AG2', 902, 'R1', 'R1B', '2022-03-10 09:00', '2022-03-10 09:30'),
                (9003, 'RPT-001', 'Bangkok', 901, 'AG1', 902, 'R2', 'R2A', '2022-03-11 10:00', '2022-03-11 10:05'),
                (9004, 'RPT-002', 'Chonburi', 902, 'AG2', 901, 'R2', 'R2A', '2022-03-12 23:00', '2022-03-13 00:20'),
                (9005, 'RPT-003', 'Bangkok', 901, 'AG2', 901, 'R3', 'R3A', '2022-03-11 08:00', '2022-03-11 08:01'),
                (9006, 'RPT-001', 'Bangkok', 901, 'AG1', 901, 'R1', 'R1A', '2022-03-14 08:00', '2022-03-14 08:05'),
                (9007, 'RPT-002', 'Chonburi', 902, 'AG2', 902, 'R2', 'R2A', '2022-03-11 12:00', NULL)");
            // The UNION yields two rows for admin's Id, one per site. R3 stays unmapped to check
            // that reports keep to the user's sites.
            Db.Execute("INSERT IGNORE INTO UserSiteMap (User_Id, Site_Code) SELECT Id, 'R1' FROM MUser WHERE UserName = 'admin' UNION SELECT Id, 'R2' FROM MUser WHERE UserName = 'admin'");
        }
    }

    public class ReportTests : IClassFixture<ReportData>
    {
        const string Filter = Browser.Content + "ReportFilter1$";
        const string NoData = "ไม่พบข้อมูลสำหรับออกรายงาน";

        /// <summary>Opens a report page as admin, sets its filter for 10–12 March 2022 and creates the report.</summary>
        static Browser Run(string page, params (string Name, string Value)[] filter)
        {
            var browser = new Browser().SignIn("admin", "admin").Get(page);
            // The create button is always sent, so each call yields a built report rather than
            // just the filled-in page.
            var values = filter.Concat(new[] { (Browser.Content + "btn_CreateReport", "Create Report") });
            // The default day-first dates are added only when no field ending in Date is given, so
            // a test passing its own dates gets no second pair.
            if (!filter.Any(f => f.Name.EndsWith("Date")))
                values = values.Concat(new[] { (Filter + "txtStartDate", "10/03/2022"), (Filter + "txtEndDate", "12/03/2022") });
            return browser.Post(values.ToArray());
        }

        /// <summary>
        /// Sorting makes the comparison independent of the row order the report uses.
        /// </summary>
        static string[] Sorted(Browser report, string column) => report.ReportColumn(column).OrderBy(v => v).ToArray();

        [Fact]
        public void CarRegisterListsRegisteredCarsOfTheUsersSites()
        {
            // RPT-003 is asked for but is registered at R3, so only the cars of admin's two sites
            // are listed and counted.
            var report = Run("CarRegister.aspx?Mode=1", (Filter + "txtLicense", "RPT-001,RPT-002,RPT-003"));
            Assert.Equal(new[] { "RPT-001 Bangkok", "RPT-002 Chonburi" }, Sorted(report, "FullLicense"));
            Assert.Contains("จำนวนข้อมูล : 2", report.Text);

            // Of the two licences, only RPT-002 is registered in Chonburi with agent AG2.
            report = Run("CarRegister.aspx?Mode=2", (Filter + "txtLicense", "RPT-001,RPT-002"), (Filter + "txtState", "Chonburi"), (Filter + "lstAgent", "AG2"));
            Assert.Equal(new[] { "RPT-002" }, Sorted(report, "LicenseNumber"));
        }

        [Fact]
        public void CarInOutListsVisitsInTheDateRangeOfTheUsersSites()
        {
            var report = Run("ReportCarInOut.aspx");
            // Visits 9001 and 9002 at R1, and 9003, 9004 and 9007 at R2, fall in 10–12 March. 9005
            // is at R3 and 9006 is on 14 March.
            Assert.Equal(new[] { "R1", "R1", "R2", "R2", "R2" }, Sorted(report, "Site_Code"));
            // Entry dates are shown month first, so "03/1" matches all five visits, dated the 10th
            // to the 12th.
            Assert.Equal(5, report.ReportColumn("EntryDate").Count(d => d.StartsWith("03/1")));
        }

        [Fact]
        public void CarInOutFiltersByTransportCompanyLicenseAndCarType()
        {
            // AG1's visits in range are 9001 at R1A and 9003 at R2A.
            Assert.Equal(new[] { "R1A", "R2A" }, Sorted(Run("ReportCarInOut.aspx", (Filter + "lstAgent", "AG1")), "Station_Code"));
            // The licence box sits outside the filter control, hence the bare content prefix.
            // RPT-002 matches 9002, 9004 and 9007.
            var byLicense = Run("ReportCarInOut.aspx", (Browser.Content + "txtCarLicens", "RPT-002"));
            Assert.Equal(new[] { "RPT-002", "RPT-002", "RPT-002" }, Sorted(byLicense, "LicenseNumber"));
            // At R1, only 9002 uses car type 902.
            var bySiteAndType = Run("ReportCarInOut.aspx", (Filter + "lstSites", "R1"), (Filter + "lstCarTyp", "902"));
            Assert.Equal(new[] { "R1B" }, Sorted(bySiteAndType, "Station_Code"));
        }

        [Fact]
        public void CarInOutByPartyTypeFiltersByCustomerType()
        {
            // On this page the party type is chosen through lstAgent. PT2 is Party B, whose visits
            // in range are 9002 at R1B and 9003 and 9007 at R2A.
            var report = Run("ReportCarInOutByPartyTyp.aspx", (Filter + "lstAgent", "PT2"));
            Assert.Equal(new[] { "Party B", "Party B", "Party B" }, Sorted(report, "Party_Name"));
            Assert.Equal(new[] { "R1B", "R2A", "R2A" }, Sorted(report, "Station_Code"));
        }

        [Fact]
        public void CarTypeParkingCountNeedsASiteAndFiltersBySiteAndCarType()
        {
            // With no site chosen, the page shows its refusal message and builds no table.
            var refused = Run("ReportCarTypParkingCount.aspx");
            Assert.Contains("กรุณาระบุบริษัท/คลังสินค้า", refused.Text);
            Assert.Empty(refused.ReportRows());

            // The R2 visits by car type 902 are 9004 and 9007, giving two rows.
            var report = Run("ReportCarTypParkingCount.aspx", (Filter + "lstSites", "R2"), (Filter + "lstCarTyp", "902"));
            Assert.Equal(new[] { "Truck 10W", "Truck 10W" }, Sorted(report, "Cartyp_Name"));
        }

        [Fact]
        public void ParkingByStationCountsEntriesPerStation()
        {
            var report = Run("ReportParkingByStation.aspx");
            // Skip(1) drops the header, and cells 2 and 4 pair a station with its count. For
            // example, R2A=3 comes from 9003, 9004 and 9007.
            var rows = report.ReportRows().Skip(1).Select(r => r[2] + "=" + r[4]).ToArray();
            Assert.Equal(new[] { "R1A=1", "R1B=1", "R2A=3" }, rows);
            // Asking for R2 and R3 together still leaves out R3A, because R3 is not mapped to
            // admin.
            Assert.Equal(new[] { "R2A=3" }, Run("ReportParkingByStation.aspx", (Filter + "lstSites", "R2"), (Filter + "lstSites", "R3")).ReportRows().Skip(1).Select(r => r[2] + "=" + r[4]));
        }

        [Fact]
        public void PartyTypeTimeUsageAveragesCompletedVisits()
        {
            // Only visits with an exit time count. PT1 (Party A) has 9001 at 600 s and 9004 at
            // 4800 s, averaging 2700. PT2 has 9002 at 1800 s and 9003 at 300 s, averaging 1050;
            // the open visit 9007 is left out.
            var report = Run("ReportPartyTypTimeUsage.aspx");
            Assert.Equal(new[] { "PT1", "PT2" }, report.ReportColumn("Party_Type"));
            Assert.Equal(new[] { "2700.00", "1050.00" }, report.ReportColumn("TimeUsageSec"));
            Assert.Equal(new[] { "1050.00" }, Run("ReportPartyTypTimeUsage.aspx", (Filter + "lstAgent", "PT2")).ReportColumn("TimeUsageSec"));
        }

        [Fact]
        public void SiteTimeUsageRanksTopNShortestOrLongest()
        {
            // The completed visits take 300, 600, 1800 and 4800 s. Mode=1 lists the two shortest
            // ascending and Mode=2 the two longest descending.
            var shortest = Run("ReportSiteTimeUsage.aspx?Mode=1", (Browser.Content + "txtTakTop", "2"));
            Assert.Equal(new[] { "300.00", "600.00" }, shortest.ReportColumn("TimeUsageSec"));
            var longest = Run("ReportSiteTimeUsage.aspx?Mode=2", (Browser.Content + "txtTakTop", "2"));
            Assert.Equal(new[] { "4800.00", "1800.00" }, longest.ReportColumn("TimeUsageSec"));
            // A top count of 0 returns all four completed visits.
            var all = Run("ReportSiteTimeUsage.aspx?Mode=1", (Browser.Content + "txtTakTop", "0"));
            Assert.Equal(4, all.ReportColumn("TimeUsageSec").Count);
        }

        [Fact]
        public void SiteTimeUsagePieAveragesPerSite()
        {
            var report = Run("ReportSiteTimeUsagePie.aspx?Mode=1");
            var rows = report.ReportRows();
            // Columns are looked up by header name rather than by position.
            int site = System.Array.IndexOf(rows[0], "Site_Code"), time = System.Array.IndexOf(rows[0], "TimeUsageSec");
            // R1 averages (600 + 1800) / 2 = 1200 and R2 averages (300 + 4800) / 2 = 2550. Split
            // drops the decimal part and OrderBy fixes the order of the pairs.
            Assert.Equal(new[] { "R1=1200", "R2=2550" }, rows.Skip(1).Select(r => r[site] + "=" + r[time].Split('.')[0]).OrderBy(v => v));
            Assert.Equal(new[] { "R2" }, Run("ReportSiteTimeUsagePie.aspx?Mode=1", (Filter + "lstSites", "R2")).ReportColumn("Site_Code"));
        }

        [Fact]
        public void ReportWithoutRowsShowsTheNoDataMessage()
        {
            // No visit falls in early January 2001, so the page shows the NoData message and no
            // table.
            var report = Run("ReportCarInOut.aspx", (Filter + "txtStartDate", "01/01/2001"), (Filter + "txtEndDate", "02/01/2001"));
            Assert.Contains(NoData, report.Text);
            Assert.Empty(report.ReportRows());
        }
    }
}
