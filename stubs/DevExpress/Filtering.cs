// Stand-in for the DevExpress criteria language (DevExpress.Data.Filtering): the operator classes
// the project builds in code, a parser for the criteria strings it and its users write, and an
// evaluator that applies a criteria to a persistent object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DevExpress.Xpo;

namespace DevExpress.Data.Filtering
{
    /// <summary>
    /// Each enum holds only a few members of its DevExpress namesake, which also has arithmetic and
    /// bitwise operators and many more function types.
    /// </summary>
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like }
    public enum GroupOperatorType { And, Or }
    public enum UnaryOperatorType { Not, IsNull, Minus }
    public enum FunctionOperatorType { IsNull, Contains, StartsWith, EndsWith }

    public abstract class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters) =>
            string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseAll();

        /// <summary>Value of this operand for one object; aggregates take the whole set.</summary>
        public abstract object Evaluate(object obj);

        public virtual object EvaluateAggregate(IEnumerable<object> objects) => throw new NotSupportedException(ToString());

        public bool Fit(object obj) => Evaluate(obj) is bool b && b;

        static CriteriaOperator Operand(object value) => value as CriteriaOperator ?? new OperandValue(value);
        public static BinaryOperator operator ==(CriteriaOperator left, object right) => new BinaryOperator(left, Operand(right), BinaryOperatorType.Equal);
        public static BinaryOperator operator !=(CriteriaOperator left, object right) => new BinaryOperator(left, Operand(right), BinaryOperatorType.NotEqual);
        public static BinaryOperator operator >(CriteriaOperator left, object right) => new BinaryOperator(left, Operand(right), BinaryOperatorType.Greater);
        public static BinaryOperator operator <(CriteriaOperator left, object right) => new BinaryOperator(left, Operand(right), BinaryOperatorType.Less);
        public static BinaryOperator operator >=(CriteriaOperator left, object right) => new BinaryOperator(left, Operand(right), BinaryOperatorType.GreaterOrEqual);
        public static BinaryOperator operator <=(CriteriaOperator left, object right) => new BinaryOperator(left, Operand(right), BinaryOperatorType.LessOrEqual);
        public static GroupOperator operator &(CriteriaOperator left, CriteriaOperator right) => new GroupOperator(GroupOperatorType.And, left, right);
        public static GroupOperator operator |(CriteriaOperator left, CriteriaOperator right) => new GroupOperator(GroupOperatorType.Or, left, right);
        public static UnaryOperator operator !(CriteriaOperator operand) => new UnaryOperator(UnaryOperatorType.Not, operand);
        /// <summary>
        /// Equality is by reference here, so two separately built criteria that read the same are
        /// unequal, whereas DevExpress compares criteria by their structure.
        /// </summary>
        public override bool Equals(object obj) => ReferenceEquals(this, obj);
        public override int GetHashCode() => base.GetHashCode();

        internal static object Normalize(object value) => value switch
        {
            XPBaseObject o => o.ClassInfo.GetId(o),
            Enum e => Convert.ToInt64(e),
            _ => value
        };

        internal static bool IsNumeric(object v) => v is byte || v is short || v is int || v is long || v is decimal || v is double || v is float;

        internal static int? Compare(object left, object right)
        {
            left = Normalize(left);
            right = Normalize(right);
            if (left == null || right == null) return left == null && right == null ? 0 : (int?)null;
            if (IsNumeric(left) || IsNumeric(right))
            {
                try { return Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture)); }
                catch (FormatException) { return null; }
            }
            if (left is string || right is string) return string.CompareOrdinal(left.ToString(), right.ToString());
            if (left.GetType() != right.GetType()) right = Convert.ChangeType(right, left.GetType(), CultureInfo.InvariantCulture);
            return ((IComparable)left).CompareTo(right);
        }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
        public override object Evaluate(object obj) => Value;
        public override string ToString() => Value is string s ? "'" + s.Replace("'", "''") + "'" : Convert.ToString(Value, CultureInfo.InvariantCulture) ?? "null";
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; }

        public override object Evaluate(object obj) =>
            PropertyName.Split('.').Aggregate(obj, (o, name) =>
                o == null ? null : (o.GetType().GetProperty(name) ?? throw new ArgumentException($"No property {name} on {o.GetType().Name}")).GetValue(o));

        public override string ToString() => "[" + PropertyName + "]";
    }

    public class AggregateOperand : CriteriaOperator
    {
        public override object Evaluate(object obj) => throw new NotSupportedException("Count() needs a set of objects");
        public override object EvaluateAggregate(IEnumerable<object> objects) => objects.Count();
        public override string ToString() => "Count()";
    }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type)
        {
            LeftOperand = left; RightOperand = right; OperatorType = type;
        }
        public CriteriaOperator LeftOperand { get; }
        public CriteriaOperator RightOperand { get; }
        public BinaryOperatorType OperatorType { get; }

        public override object Evaluate(object obj)
        {
            var left = LeftOperand.Evaluate(obj);
            var right = RightOperand.Evaluate(obj);
            if (OperatorType == BinaryOperatorType.Like)
            {
                if (left == null || right == null) return false;
                var pattern = "^" + Regex.Escape(right.ToString()).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(left.ToString(), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            var c = Compare(left, right);
            return OperatorType switch
            {
                BinaryOperatorType.Equal => c == 0,
                BinaryOperatorType.NotEqual => c != 0,
                BinaryOperatorType.Greater => c > 0,
                BinaryOperatorType.Less => c < 0,
                BinaryOperatorType.GreaterOrEqual => c >= 0,
                _ => c <= 0
            };
        }

        /// <summary>
        /// Prints the enum name, as in [Age] Greater 5, where DevExpress prints criteria text such
        /// as [Age] &gt; 5.
        /// </summary>
        public override string ToString() => $"{LeftOperand} {OperatorType} {RightOperand}";
    }

    /// <summary>
    /// GroupOperator, UnaryOperator, InOperator, BetweenOperator and FunctionOperator keep the
    /// default ToString, which gives the type name rather than criteria text as in DevExpress; the
    /// NotSupportedException message of EvaluateAggregate shows that name too.
    /// </summary>
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands = operands.Where(o => !(o is null)).ToList();
        }
        public GroupOperatorType OperatorType { get; }
        public List<CriteriaOperator> Operands { get; }

        public override object Evaluate(object obj) => OperatorType == GroupOperatorType.And
            ? Operands.All(o => o.Fit(obj))
            : Operands.Any(o => o.Fit(obj));
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand) { OperatorType = type; Operand = operand; }
        public UnaryOperatorType OperatorType { get; }
        public CriteriaOperator Operand { get; }

        public override object Evaluate(object obj)
        {
            var value = Operand.Evaluate(obj);
            return OperatorType switch
            {
                UnaryOperatorType.Not => !(value is bool b && b),
                UnaryOperatorType.IsNull => value == null,
                _ => value == null ? null : (object)(-Convert.ToDecimal(value, CultureInfo.InvariantCulture))
            };
        }
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator(CriteriaOperator left, IEnumerable<CriteriaOperator> operands) { LeftOperand = left; Operands = operands.ToList(); }
        public CriteriaOperator LeftOperand { get; }
        public List<CriteriaOperator> Operands { get; }
        public override object Evaluate(object obj)
        {
            var left = LeftOperand.Evaluate(obj);
            return Operands.Any(o => Compare(left, o.Evaluate(obj)) == 0);
        }
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(CriteriaOperator test, CriteriaOperator begin, CriteriaOperator end) { Test = test; Begin = begin; End = end; }
        public CriteriaOperator Test { get; }
        public CriteriaOperator Begin { get; }
        public CriteriaOperator End { get; }
        public override object Evaluate(object obj)
        {
            var value = Test.Evaluate(obj);
            return Compare(value, Begin.Evaluate(obj)) >= 0 && Compare(value, End.Evaluate(obj)) <= 0;
        }
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) { OperatorType = type; Operands = operands; }
        public FunctionOperatorType OperatorType { get; }
        public CriteriaOperator[] Operands { get; }

        public override object Evaluate(object obj)
        {
            var values = Operands.Select(o => o.Evaluate(obj)).ToArray();
            if (OperatorType == FunctionOperatorType.IsNull)
                return values.Length == 1 ? values[0] == null : values[0] ?? values[1];
            if (values[0] == null || values[1] == null) return false;
            string text = values[0].ToString(), part = values[1].ToString();
            return OperatorType switch
            {
                FunctionOperatorType.Contains => text.Contains(part),
                FunctionOperatorType.StartsWith => text.StartsWith(part, StringComparison.Ordinal),
                _ => text.EndsWith(part, StringComparison.Ordinal)
            };
        }
    }

    /// <summary>Recursive-descent parser of the criteria language.</summary>
    class CriteriaParser
    {
        static readonly Regex TokenPattern = new Regex(
            @"\s*(?:(?<num>\d+(?:\.\d+)?[mMdDfF]?)|(?<str>'(?:[^']|'')*')|(?<date>#[^#]*#)|(?<id>\[[^\]]+\]|[A-Za-z_][A-Za-z0-9_\.]*)|(?<op><>|<=|>=|==|!=|&&|\|\||[=<>!(),?+\-]))",
            RegexOptions.Compiled);

        readonly List<(string kind, string text)> tokens = new List<(string, string)>();
        readonly object[] parameters;
        int position, parameterIndex;

        public CriteriaParser(string text, object[] parameters)
        {
            this.parameters = parameters ?? new object[0];
            int index = 0;
            while (index < text.Length)
            {
                if (char.IsWhiteSpace(text[index])) { index++; continue; }
                var m = TokenPattern.Match(text, index);
                if (!m.Success || m.Index != index) throw new FormatException($"Unexpected '{text.Substring(index)}' in criteria: {text}");
                var kind = new[] { "num", "str", "date", "id", "op" }.First(k => m.Groups[k].Success);
                tokens.Add((kind, m.Groups[kind].Value));
                index = m.Index + m.Length;
            }
        }

        public CriteriaOperator ParseAll()
        {
            var result = ParseOr();
            if (position < tokens.Count) throw new FormatException($"Unexpected '{tokens[position].text}' in criteria");
            return result;
        }

        (string kind, string text) Peek => position < tokens.Count ? tokens[position] : (null, null);
        bool IsWord(string word) => Peek.kind == "id" && string.Equals(Peek.text, word, StringComparison.OrdinalIgnoreCase);
        bool IsOp(params string[] ops) => Peek.kind == "op" && ops.Contains(Peek.text);
        void Expect(string op)
        {
            if (!IsOp(op)) throw new FormatException($"'{op}' expected in criteria");
            position++;
        }

        CriteriaOperator ParseOr()
        {
            var left = ParseAnd();
            while (IsWord("or") || IsOp("||")) { position++; left = new GroupOperator(GroupOperatorType.Or, left, ParseAnd()); }
            return left;
        }

        CriteriaOperator ParseAnd()
        {
            var left = ParseNot();
            while (IsWord("and") || IsOp("&&")) { position++; left = new GroupOperator(GroupOperatorType.And, left, ParseNot()); }
            return left;
        }

        CriteriaOperator ParseNot()
        {
            if (IsWord("not") || IsOp("!")) { position++; return new UnaryOperator(UnaryOperatorType.Not, ParseNot()); }
            return ParseComparison();
        }

        CriteriaOperator ParseComparison()
        {
            var left = ParseOperand();
            if (IsOp("=", "==", "<>", "!=", "<", ">", "<=", ">="))
            {
                var op = tokens[position++].text;
                var type = op switch
                {
                    "=" or "==" => BinaryOperatorType.Equal,
                    "<>" or "!=" => BinaryOperatorType.NotEqual,
                    "<" => BinaryOperatorType.Less,
                    ">" => BinaryOperatorType.Greater,
                    "<=" => BinaryOperatorType.LessOrEqual,
                    _ => BinaryOperatorType.GreaterOrEqual
                };
                return new BinaryOperator(left, ParseOperand(), type);
            }
            if (IsWord("like")) { position++; return new BinaryOperator(left, ParseOperand(), BinaryOperatorType.Like); }
            if (IsWord("in")) { position++; return new InOperator(left, ParseList()); }
            if (IsWord("between"))
            {
                position++;
                var bounds = ParseList();
                return new BetweenOperator(left, bounds[0], bounds[1]);
            }
            if (IsWord("is"))
            {
                position++;
                bool negate = IsWord("not");
                if (negate) position++;
                if (!IsWord("null")) throw new FormatException("'Null' expected after 'Is'");
                position++;
                var isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return negate ? new UnaryOperator(UnaryOperatorType.Not, isNull) : (CriteriaOperator)isNull;
            }
            return left;
        }

        List<CriteriaOperator> ParseList()
        {
            Expect("(");
            var list = new List<CriteriaOperator>();
            if (!IsOp(")"))
            {
                list.Add(ParseOr());
                while (IsOp(",")) { position++; list.Add(ParseOr()); }
            }
            Expect(")");
            return list;
        }

        CriteriaOperator ParseOperand()
        {
            var (kind, text) = Peek;
            if (kind == null) throw new FormatException("Unexpected end of criteria");
            position++;
            switch (kind)
            {
                case "num":
                    // The suffix is dropped, and every literal with a point becomes decimal, so
                    // 1.5, 1.5d and 1.5f all give 1.5m, while 5m gives the int 5; DevExpress reads
                    // 1.5 as double, 1.5m as decimal and 1.5f as float.
                    var digits = text.TrimEnd('m', 'M', 'd', 'D', 'f', 'F');
                    return new OperandValue(digits.Contains('.')
                        ? decimal.Parse(digits, CultureInfo.InvariantCulture)
                        : (object)(long.TryParse(digits, out var l) && l <= int.MaxValue ? (int)l : long.Parse(digits)));
                case "str":
                    return new OperandValue(text.Substring(1, text.Length - 2).Replace("''", "'"));
                case "date":
                    return new OperandValue(DateTime.Parse(text.Trim('#'), CultureInfo.InvariantCulture));
                case "op":
                    if (text == "?") return new OperandValue(parameters[parameterIndex++]);
                    if (text == "(") { var inner = ParseOr(); Expect(")"); return inner; }
                    if (text == "-") return new UnaryOperator(UnaryOperatorType.Minus, ParseOperand());
                    throw new FormatException($"Unexpected '{text}' in criteria");
            }
            if (text.StartsWith("[")) return new OperandProperty(text.Trim('[', ']'));
            switch (text.ToLowerInvariant())
            {
                case "true": return new OperandValue(true);
                case "false": return new OperandValue(false);
                case "null": return new OperandValue(null);
            }
            if (!IsOp("(")) return new OperandProperty(text);
            var args = ParseList();
            switch (text.ToLowerInvariant())
            {
                case "count": return new AggregateOperand();
                case "isnull": return args.Count == 1 ? new UnaryOperator(UnaryOperatorType.IsNull, args[0]) : (CriteriaOperator)new FunctionOperator(FunctionOperatorType.IsNull, args.ToArray());
                case "contains": return new FunctionOperator(FunctionOperatorType.Contains, args.ToArray());
                case "startswith": return new FunctionOperator(FunctionOperatorType.StartsWith, args.ToArray());
                case "endswith": return new FunctionOperator(FunctionOperatorType.EndsWith, args.ToArray());
            }
            // Only Count, IsNull, Contains, StartsWith and EndsWith are known here; DevExpress
            // also parses functions such as Iif, Len, Upper and Substring, which throw
            // FormatException in this stub.
            throw new FormatException($"Unknown function {text}");
        }
    }
}
