using System.Collections.Generic;
using System.Data;

namespace Bralerio.Shared.Report
{
    /// <summary>
    /// How a report shows the data of a data member.
    /// </summary>
    public enum ReportObjectType
    {
        ReportStation,
        Process,
        CommonReport,
        Table
    }

    /// <summary>
    /// The report names a data member is bound to.
    /// </summary>
    public enum DataMemberClass
    {
        MainReport
    }

    /// <summary>
    /// The data of one report and how it is shown.
    /// </summary>
    public class DataMember
    {
        public DataSet DataSource { get; set; }

        public string ReportName { get; set; }

        public ReportObjectType ReportObjectType { get; set; }
    }

    /// <summary>
    /// The data members a report process returns.
    /// </summary>
    public class DataMembers : List<DataMember>
    {
    }

    /// <summary>
    /// A report's data access: runs the report's query for the parameters given.
    /// </summary>
    public interface IProcessReportData
    {
        DataSet ProcessReportData(ProcessParameters parameters);
    }
}
