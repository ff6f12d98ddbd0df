// Stand-in for the FastReport report engine (not served here): the report's data dictionary.
using System.Collections.Generic;
using System.Data;

namespace FastReport.Data
{
    /// <summary>
    /// A registered table. Data bands print its rows only while it is Enabled.
    /// </summary>
    public class DataSourceBase
    {
        public string Name { get; set; } = "";

        public string Alias { get; set; } = "";

        public bool Enabled { get; set; }

        internal DataTable Table { get; set; }
    }

    public class Parameter
    {
        public Parameter()
        {
        }

        public Parameter(string name)
        {
            Name = name;
        }

        public string Name { get; set; } = "";

        public object Value { get; set; }
    }

    public class SystemVariable : Parameter
    {
    }

    public enum TotalType
    {
        Sum,
        Min,
        Max,
        Avg,
        Count
    }

    /// <summary>
    /// An aggregate of Expression over the rows of the group whose footer is PrintOn, or over all
    /// rows of the report.
    /// </summary>
    public class Total
    {
        public string Name { get; set; } = "";

        public string Expression { get; set; } = "";

        public BandBase PrintOn { get; set; }

        /// <summary>
        /// The data band whose rows the total adds up; with none, nothing is added.
        /// </summary>
        public DataBand Evaluator { get; set; }

        public TotalType TotalType { get; set; } = TotalType.Sum;
    }

    /// <summary>
    /// Parameters and totals are part of the template; system variables and registered data are
    /// added at run time and are not saved.
    /// </summary>
    public class Dictionary
    {
        public List<Parameter> SystemVariables { get; } = new List<Parameter>();

        public List<Parameter> Parameters { get; } = new List<Parameter>();

        public List<Total> Totals { get; } = new List<Total>();

        internal List<DataSourceBase> DataSources { get; } = new List<DataSourceBase>();

        /// <summary>
        /// Relations between registered tables are not used by the reports here, so there is
        /// nothing to update.
        /// </summary>
        public void UpdateRelations()
        {
        }
    }
}
