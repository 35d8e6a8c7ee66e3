// LINQ to SQL mapping of the CarServer database (tables, the user view and the report procedures).
namespace SYDAVANData
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Reflection;

    [Database(Name = "CarServer")]
    public partial class SYDAVANDataContext : System.Data.Linq.DataContext
    {
        private static MappingSource mappingSource = new AttributeMappingSource();

        public SYDAVANDataContext(string connection) :
                base(new SqlServerDialect.SqlServerConnection(connection), mappingSource)
        {
        }

        public Table<MUser> MUsers { get { return this.GetTable<MUser>(); } }

        public Table<MUserType> MUserTypes { get { return this.GetTable<MUserType>(); } }

        public Table<UserLogInSession> UserLogInSessions { get { return this.GetTable<UserLogInSession>(); } }

        public Table<UserAuthen> UserAuthens { get { return this.GetTable<UserAuthen>(); } }

        public Table<CarDetail> CarDetails { get { return this.GetTable<CarDetail>(); } }

        public Table<TransactionRaw> TransactionRaws { get { return this.GetTable<TransactionRaw>(); } }

        public Table<View_UserInfo> View_UserInfos { get { return this.GetTable<View_UserInfo>(); } }

        public Table<CarTyp> CarTyps { get { return this.GetTable<CarTyp>(); } }

        [Function(Name = "dbo.SP_GetCarRegisLog")]
        public ISingleResult<SP_GetCarRegisLogResult> SP_GetCarRegisLog([Parameter(Name = "Start_Date", DbType = "DateTime")] Nullable<DateTime> start_Date, [Parameter(Name = "End_Date", DbType = "DateTime")] Nullable<DateTime> end_Date, [Parameter(Name = "LicenseNumber", DbType = "NVarChar(MAX)")] string licenseNumber, [Parameter(Name = "AgentCodes", DbType = "NVarChar(MAX)")] string agentCodes, [Parameter(Name = "States", DbType = "NVarChar(MAX)")] string states, [Parameter(Name = "CarTyps", DbType = "NVarChar(MAX)")] string carTyps, [Parameter(Name = "User_Id", DbType = "Int")] Nullable<int> user_Id)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), start_Date, end_Date, licenseNumber, agentCodes, states, carTyps, user_Id);
            return ((ISingleResult<SP_GetCarRegisLogResult>)(result.ReturnValue));
        }

        [Function(Name = "dbo.SP_GetParkingLog")]
        public ISingleResult<SP_GetParkingLogResult> SP_GetParkingLog([Parameter(Name = "Start_Date", DbType = "DateTime")] Nullable<DateTime> start_Date, [Parameter(Name = "End_Date", DbType = "DateTime")] Nullable<DateTime> end_Date, [Parameter(Name = "LicenseNumber", DbType = "NVarChar(MAX)")] string licenseNumber, [Parameter(Name = "AgentCodes", DbType = "NVarChar(MAX)")] string agentCodes, [Parameter(Name = "BrachCodes", DbType = "NVarChar(MAX)")] string brachCodes, [Parameter(Name = "CarTyps", DbType = "NVarChar(MAX)")] string carTyps, [Parameter(Name = "part_typs", DbType = "NVarChar(MAX)")] string part_typs, [Parameter(Name = "User_Id", DbType = "Int")] Nullable<int> user_Id, [Parameter(Name = "StationCodes", DbType = "NVarChar(MAX)")] string stationCodes)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), start_Date, end_Date, licenseNumber, agentCodes, brachCodes, carTyps, part_typs, user_Id, stationCodes);
            return ((ISingleResult<SP_GetParkingLogResult>)(result.ReturnValue));
        }

        [Function(Name = "dbo.SP_GetParkingByStation")]
        public ISingleResult<SP_GetParkingByStationResult> SP_GetParkingByStation([Parameter(Name = "Start_Date", DbType = "DateTime")] Nullable<DateTime> start_Date, [Parameter(Name = "End_Date", DbType = "DateTime")] Nullable<DateTime> end_Date, [Parameter(Name = "LicenseNumber", DbType = "NVarChar(MAX)")] string licenseNumber, [Parameter(Name = "AgentCodes", DbType = "NVarChar(MAX)")] string agentCodes, [Parameter(Name = "BrachCodes", DbType = "NVarChar(MAX)")] string brachCodes, [Parameter(Name = "CarTyps", DbType = "NVarChar(MAX)")] string carTyps, [Parameter(Name = "part_typs", DbType = "NVarChar(MAX)")] string part_typs, [Parameter(Name = "User_Id", DbType = "Int")] Nullable<int> user_Id)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), start_Date, end_Date, licenseNumber, agentCodes, brachCodes, carTyps, part_typs, user_Id);
            return ((ISingleResult<SP_GetParkingByStationResult>)(result.ReturnValue));
        }

        [Function(Name = "dbo.SP_GetPartyTypTimeUsage")]
        public ISingleResult<SP_GetPartyTypTimeUsageResult> SP_GetPartyTypTimeUsage([Parameter(Name = "Start_Date", DbType = "DateTime")] Nullable<DateTime> start_Date, [Parameter(Name = "End_Date", DbType = "DateTime")] Nullable<DateTime> end_Date, [Parameter(Name = "part_typs", DbType = "NVarChar(MAX)")] string part_typs, [Parameter(Name = "BrachCodes", DbType = "NVarChar(MAX)")] string brachCodes, [Parameter(Name = "User_Id", DbType = "Int")] Nullable<int> user_Id)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), start_Date, end_Date, part_typs, brachCodes, user_Id);
            return ((ISingleResult<SP_GetPartyTypTimeUsageResult>)(result.ReturnValue));
        }

        [Function(Name = "dbo.SP_GetSiteTimeUsage")]
        public ISingleResult<SP_GetSiteTimeUsageResult> SP_GetSiteTimeUsage([Parameter(Name = "Start_Date", DbType = "DateTime")] Nullable<DateTime> start_Date, [Parameter(Name = "End_Date", DbType = "DateTime")] Nullable<DateTime> end_Date, [Parameter(Name = "LicenseNumber", DbType = "NVarChar(MAX)")] string licenseNumber, [Parameter(Name = "AgentCodes", DbType = "NVarChar(MAX)")] string agentCodes, [Parameter(Name = "BrachCodes", DbType = "NVarChar(MAX)")] string brachCodes, [Parameter(Name = "CarTyps", DbType = "NVarChar(MAX)")] string carTyps, [Parameter(Name = "part_typs", DbType = "NVarChar(MAX)")] string part_typs, [Parameter(Name = "ASC_Flag", DbType = "Char(1)")] Nullable<char> aSC_Flag, [Parameter(Name = "Lenght", DbType = "Int")] Nullable<int> lenght, [Parameter(Name = "User_Id", DbType = "Int")] Nullable<int> user_Id)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), start_Date, end_Date, licenseNumber, agentCodes, brachCodes, carTyps, part_typs, aSC_Flag, lenght, user_Id);
            return ((ISingleResult<SP_GetSiteTimeUsageResult>)(result.ReturnValue));
        }

        [Function(Name = "dbo.Sp_GetUserLogin")]
        public ISingleResult<Sp_GetUserLoginResult> Sp_GetUserLogin([Parameter(Name = "Start_Date", DbType = "DateTime")] Nullable<DateTime> start_Date, [Parameter(Name = "End_Date", DbType = "DateTime")] Nullable<DateTime> end_Date)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), start_Date, end_Date);
            return ((ISingleResult<Sp_GetUserLoginResult>)(result.ReturnValue));
        }
    }

    [Table(Name = "dbo.MUser")]
    public partial class MUser
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)] public int Id { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Password { get; set; }
        [Column] public string Name { get; set; }
        [Column] public string LastName { get; set; }
        [Column] public string Display { get; set; }
        [Column] public int UserType { get; set; }
        [Column(UpdateCheck = UpdateCheck.Never)] public DateTime C_Date { get; set; }
    }

    [Table(Name = "dbo.MUserType")]
    public partial class MUserType
    {
        [Column(IsPrimaryKey = true)] public int Id { get; set; }
        [Column] public string Name { get; set; }
    }

    [Table(Name = "dbo.UserLogInSession")]
    public partial class UserLogInSession
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)] public int Id { get; set; }
        [Column] public DateTime LogDateTime { get; set; }
        [Column] public string LogIPAddress { get; set; }
        [Column] public string Session_ID { get; set; }
        [Column] public int User_ID { get; set; }
    }

    [Table(Name = "dbo.UserAuthen")]
    public partial class UserAuthen
    {
        [Column(IsPrimaryKey = true)] public string AuthenKey { get; set; }
        [Column] public DateTime ExpireDate { get; set; }
        [Column] public string User_Name { get; set; }
    }

    [Table(Name = "dbo.CarDetail")]
    public partial class CarDetail
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string LicenseNumber { get; set; }
        [Column] public DateTime RegisterDate { get; set; }
    }

    [Table(Name = "dbo.TransactionRaw")]
    public partial class TransactionRaw
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int Id { get; set; }
        [Column] public string LicenseNumber { get; set; }
        [Column] public DateTime EntryDate { get; set; }
        [Column] public Nullable<DateTime> ExitDate { get; set; }
    }

    [Table(Name = "dbo.View_UserInfo")]
    public partial class View_UserInfo
    {
        [Column] public int Id { get; set; }
        [Column] public string UserName { get; set; }
        [Column] public string Display { get; set; }
        [Column] public string UserType_Name { get; set; }
        [Column] public DateTime C_Date { get; set; }
        [Column] public string Sites { get; set; }
    }

    [Table(Name = "dbo.CarTyp")]
    public partial class CarTyp
    {
        [Column(IsPrimaryKey = true)] public int Id { get; set; }
        [Column] public string Name { get; set; }
    }

    public partial class SP_GetCarRegisLogResult
    {
        [Column] public string LicenseNumber { get; set; }
        [Column] public string Province { get; set; }
        [Column] public string FullLicense { get; set; }
        [Column] public Nullable<int> CarType { get; set; }
        [Column] public string Cartyp_Name { get; set; }
        [Column] public string Agent_Code { get; set; }
        [Column] public string Agent_Name { get; set; }
        [Column] public string Site_Code { get; set; }
        [Column] public string Site_Name { get; set; }
        [Column] public Nullable<DateTime> RegisterDate { get; set; }
    }

    public partial class SP_GetParkingLogResult
    {
        [Column] public string LicenseNumber { get; set; }
        [Column] public string FullLicense { get; set; }
        [Column] public Nullable<int> CarType { get; set; }
        [Column] public string Cartyp_Name { get; set; }
        [Column] public string Agent_Code { get; set; }
        [Column] public string Agent_Name { get; set; }
        [Column] public Nullable<int> Party_Id { get; set; }
        [Column] public string Party_Name { get; set; }
        [Column] public string Party_Type { get; set; }
        [Column] public string Party_Type_Name { get; set; }
        [Column] public string Site_Code { get; set; }
        [Column] public string Site_Name { get; set; }
        [Column] public string Station_Code { get; set; }
        [Column] public string Station_Name { get; set; }
        [Column] public Nullable<DateTime> EntryDate { get; set; }
        [Column] public Nullable<DateTime> ExitDate { get; set; }
        [Column] public Nullable<decimal> TimeUsageSec { get; set; }
    }

    public partial class SP_GetParkingByStationResult
    {
        [Column] public string Site_Code { get; set; }
        [Column] public string Site_Name { get; set; }
        [Column] public string Station_Code { get; set; }
        [Column] public string Station_Name { get; set; }
        [Column] public Nullable<int> EntryCount { get; set; }
    }

    public partial class SP_GetPartyTypTimeUsageResult
    {
        [Column] public string Party_Type { get; set; }
        [Column] public string Party_Type_Name { get; set; }
        [Column] public Nullable<int> EntryCount { get; set; }
        [Column] public Nullable<decimal> TotalTimeUsageSec { get; set; }
        [Column] public Nullable<decimal> TimeUsageSec { get; set; }
    }

    public partial class SP_GetSiteTimeUsageResult
    {
        [Column] public string Site_Code { get; set; }
        [Column] public string Site_Name { get; set; }
        [Column] public string LicenseNumber { get; set; }
        [Column] public string FullLicense { get; set; }
        [Column] public Nullable<int> CarType { get; set; }
        [Column] public string Cartyp_Name { get; set; }
        [Column] public Nullable<int> Party_Id { get; set; }
        [Column] public string Party_Name { get; set; }
        [Column] public string Party_Type { get; set; }
        [Column] public string Party_Type_Name { get; set; }
        [Column] public Nullable<DateTime> EntryDate { get; set; }
        [Column] public Nullable<decimal> TimeUsageSec { get; set; }
    }

    public partial class Sp_GetUserLoginResult
    {
        [Column] public string UserName { get; set; }
        [Column] public string Display { get; set; }
        [Column] public Nullable<DateTime> LogDateTime { get; set; }
        [Column] public string LogIPAddress { get; set; }
        [Column] public string Session_ID { get; set; }
    }
}
