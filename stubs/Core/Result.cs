// Stand-in for the platform core: the result of an operation, its severity and the value helpers.
using System;
using System.Globalization;

namespace Welririx.Core
{
    public enum ResultSeverity { Information = 0, Error = 2 }

    /// <summary>
    /// Outcome of an operation. Adding two results keeps the worse one; a success that found no
    /// data is still a success.
    /// </summary>
    public class Result
    {
        public const long NoDataCode = 100;
        public long Code { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Message { get; private set; }

        public Result(long code, ResultSeverity severity, string message)
        {
            Code = code;
            Severity = severity;
            Message = message ?? "";
        }

        public static Result Success { get { return new Result(0, ResultSeverity.Information, ""); } }
        public static Result NoDataFound { get { return new Result(NoDataCode, ResultSeverity.Information, "No data found"); } }
        public static Result Error(string message) { return new Result(1, ResultSeverity.Error, message); }

        public bool IsSuccess { get { return Severity != ResultSeverity.Error; } }
        public bool IsNoDataFound { get { return Code == NoDataCode; } }

        public static Result operator +(Result a, Result b)
        {
            if (a == null) return b;
            if (b == null) return a;
            if (b.Severity > a.Severity) return b;
            if (a.Severity > b.Severity) return a;
            return a.Code != 0 ? a : b;
        }

        /// <summary>Throws when the result is an error.</summary>
        public void Assert(string message)
        {
            if (!IsSuccess)
                throw new InvalidOperationException(message + ": " + Message);
        }

        public override string ToString() { return Severity + " " + Code + " " + Message; }
    }

    /// <summary>Loose conversions: text that is not a number casts to 0.</summary>
    public static class Converter
    {
        public static int CastToInt(object o)
        {
            if (o == null || o is DBNull) return 0;
            if (o is int) return (int)o;
            if (o is long) return (int)(long)o;
            if (o is double) return (int)(double)o;
            int i;
            if (int.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            double d;
            if (double.TryParse(Convert.ToString(o, CultureInfo.InvariantCulture).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (int)d;
            return 0;
        }

        public static string CastToString(object o)
        {
            if (o == null || o is DBNull) return "";
            return Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        public static T ConvertToType<T>(object o)
        {
            return (T)ConvertTo(o, typeof(T));
        }

        /// <summary>Converts a stored or posted value to the given type; empty or bad text gives the type's empty value.</summary>
        public static object ConvertTo(object o, Type t)
        {
            if (t == typeof(string)) return CastToString(o);
            if (o == null || o is DBNull || (o is string && ((string)o).Trim().Length == 0))
                return t == typeof(DateTime) ? Business.NullDefault.DateTimeDefault : (t.IsValueType ? Activator.CreateInstance(t) : null);
            if (t.IsInstanceOfType(o)) return o;
            string s = Convert.ToString(o, CultureInfo.InvariantCulture).Trim();
            if (t == typeof(int)) return CastToInt(o);
            if (t == typeof(double))
            {
                double d;
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
            }
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t == typeof(DateTime))
            {
                DateTime dt;
                return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? dt : Business.NullDefault.DateTimeDefault;
            }
            return Convert.ChangeType(o, t, CultureInfo.InvariantCulture);
        }
    }
}

namespace Welririx.Core.Business
{
    using System;

    /// <summary>The empty values of the platform: the empty text and the year-1 date.</summary>
    public static class NullDefault
    {
        public static readonly string StringDefault = "";
        public static readonly DateTime DateTimeDefault = new DateTime(1, 1, 1);
    }
}
