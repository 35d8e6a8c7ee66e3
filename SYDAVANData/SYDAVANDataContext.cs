/*
 * Adds account, site-mapping and report helpers to the LINQ to SQL context. User and lookup data
 * go through the mapped tables, while site lists and user-site mappings use SQL text whose {0},
 * {1} placeholders ExecuteQuery and ExecuteCommand send as parameters. Methods that change tracked
 * entities call SubmitChanges themselves, so each call is written at once; the raw commands run
 * straight away without it. The two remark methods turn transaction rows into a two-column
 * DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace SYDAVANData
{
    /// <summary>A site (car park or warehouse) as listed for a user; Selected marks it as mapped.</summary>
    public class SiteEx
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
    }

    public partial class SYDAVANDataContext
    {
        /// <summary>Stores a sign-in key for the directory service and returns it.</summary>
        public string GetToken(string sessionId, string userName, string systemId)
        {
            // The key is a GUID in "N" format, 32 hex digits without hyphens, and expires five
            // minutes after the server's local time of the call.
            var authen = new UserAuthen { AuthenKey = Guid.NewGuid().ToString("N"), ExpireDate = DateTime.Now.AddMinutes(5), User_Name = userName };
            UserAuthens.InsertOnSubmit(authen);
            SubmitChanges();
            return authen.AuthenKey;
        }

        /// <summary>Returns the user whose name and password match, recording the sign-in; else null.</summary>
        public MUser Authenticate(string userName, string password, string sessionId, string ipAddress)
        {
            // FirstOrDefault gives null when no row matches both values, so a wrong name or
            // password returns null without writing a session row.
            var user = MUsers.Where(u => u.UserName == userName && u.Password == password).FirstOrDefault();
            if (user == null) return null;
            UserLogInSessions.InsertOnSubmit(new UserLogInSession { LogDateTime = DateTime.Now, LogIPAddress = ipAddress, Session_ID = sessionId, User_ID = user.Id });
            SubmitChanges();
            return user;
        }

        public bool CreateUser(MUser user)
        {
            try
            {
                // C_Date is stamped here, so any value the caller set is replaced.
                user.C_Date = DateTime.Now;
                MUsers.InsertOnSubmit(user);
                SubmitChanges();
                return true;
            }
            catch
            {
                // Any exception from SubmitChanges becomes false; DeleteOnSubmit is called so the
                // user that failed is not left queued for this context's next SubmitChanges.
                MUsers.DeleteOnSubmit(user);
                return false;
            }
        }

        public bool IsUserNameDupicate(string userName)
        {
            // The equality runs in the database, so whether case counts depends on the column's
            // collation.
            return MUsers.Any(u => u.UserName == userName);
        }

        public bool IsValidEmailAddress(string email)
        {
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        public MUser FindUserById(int id)
        {
            return MUsers.Where(u => u.Id == id).FirstOrDefault();
        }

        public List<MUser> GetUsers()
        {
            return MUsers.OrderBy(u => u.Id).ToList();
        }

        public List<MUserType> GetUserTypes()
        {
            return MUserTypes.OrderBy(t => t.Id).ToList();
        }

        public List<SiteEx> GetSites()
        {
            // Columns map to SiteEx by name; Selected is not selected, so it stays false.
            return ExecuteQuery<SiteEx>("SELECT Code, Name FROM Site ORDER BY Code").ToList();
        }

        public List<SiteEx> GetUserSiteMaps(int userId)
        {
            // Only mapped sites come back from the join, which is why every one is then marked
            // Selected.
            var sites = ExecuteQuery<SiteEx>("SELECT s.Code, s.Name FROM Site s JOIN UserSiteMap m ON m.Site_Code = s.Code WHERE m.User_Id = {0} ORDER BY s.Code", userId).ToList();
            sites.ForEach(s => s.Selected = true);
            return sites;
        }

        public SiteEx FindSiteById(string code)
        {
            // Returns null when no site has that code.
            return ExecuteQuery<SiteEx>("SELECT Code, Name FROM Site WHERE Code = {0}", code).FirstOrDefault();
        }

        public void AddUserSitMap(int userId, SiteEx site)
        {
            // Nothing here checks for an existing mapping; adding one twice is left to the table's
            // constraints.
            ExecuteCommand("INSERT INTO UserSiteMap (User_Id, Site_Code) VALUES ({0}, {1})", userId, site.Code);
        }

        public void RemoveUserSitMap(int userId, SiteEx site)
        {
            ExecuteCommand("DELETE FROM UserSiteMap WHERE User_Id = {0} AND Site_Code = {1}", userId, site.Code);
        }

        public void ChangeUserLevel(int userId, int level)
        {
            // An unknown id makes FindUserById return null, so this line throws before anything is
            // submitted.
            FindUserById(userId).UserType = level;
            SubmitChanges();
        }

        public List<CarTyp> GetCarTyps()
        {
            return CarTyps.OrderBy(t => t.Id).ToList();
        }

        /// <summary>Vehicles that entered and have not left yet.</summary>
        public DataTable GetReportRemarkINBOUND()
        {
            return ToRemarkTable(TransactionRaws.Where(t => t.ExitDate == null));
        }

        /// <summary>Vehicles that left today.</summary>
        public DataTable GetReportRemarkOUTBOUND()
        {
            // DateTime.Today is local midnight, so at 15:00 this takes exits from 00:00 onward;
            // rows with a null ExitDate fail the comparison and are left out.
            return ToRemarkTable(TransactionRaws.Where(t => t.ExitDate >= DateTime.Today));
        }

        static DataTable ToRemarkTable(IQueryable<TransactionRaw> rows)
        {
            var table = new DataTable("Remark");
            table.Columns.Add("LicenseNumber", typeof(string));
            table.Columns.Add("EntryDate", typeof(DateTime));
            // The query runs here, as the loop enumerates it; values go in column order, license
            // first, then entry time.
            foreach (var row in rows) table.Rows.Add(row.LicenseNumber, row.EntryDate);
            return table;
        }
    }
}
