// Stand-in for the FastReport report engine (not served here): the formats a text applies to its values.
using System;
using System.Globalization;

namespace FastReport.Format
{
    public abstract class FormatBase
    {
        /// <summary>
        /// "Custom", "Number", "Currency" or "General", as the template converters read it.
        /// </summary>
        public abstract string Name { get; }

        internal abstract string FormatValue(object value);

        internal static bool IsNumber(object value)
        {
            return value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool) && !(value is char);
        }
    }

    public class GeneralFormat : FormatBase
    {
        public override string Name
        {
            get { return "General"; }
        }

        internal override string FormatValue(object value)
        {
            return value == null ? "" : value.ToString();
        }
    }

    /// <summary>
    /// A .NET format string such as "dd/MM/yyyy" or "n2".
    /// </summary>
    public class CustomFormat : FormatBase
    {
        public string Format { get; set; } = "";

        public override string Name
        {
            get { return "Custom"; }
        }

        internal override string FormatValue(object value)
        {
            if (value is IFormattable && !(value is string)) return (value as IFormattable).ToString(Format, CultureInfo.CurrentCulture);
            return value == null ? "" : value.ToString();
        }
    }

    public class NumberFormat : FormatBase
    {
        public int DecimalDigits { get; set; } = 2;

        public override string Name
        {
            get { return "Number"; }
        }

        internal override string FormatValue(object value)
        {
            if (IsNumber(value)) return Convert.ToDecimal(value).ToString("N" + DecimalDigits.ToString(), CultureInfo.CurrentCulture);
            return value == null ? "" : value.ToString();
        }
    }

    public class CurrencyFormat : FormatBase
    {
        public int DecimalDigits { get; set; } = 2;

        public string CurrencySymbol { get; set; } = "$";

        public override string Name
        {
            get { return "Currency"; }
        }

        internal override string FormatValue(object value)
        {
            if (IsNumber(value))
            {
                NumberFormatInfo info = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
                info.CurrencySymbol = CurrencySymbol;
                return Convert.ToDecimal(value).ToString("C" + DecimalDigits.ToString(), info);
            }
            return value == null ? "" : value.ToString();
        }
    }
}
