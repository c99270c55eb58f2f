/*
 * Evaluates and translates simple arithmetic lambdas such as p=>p.A*p.B, built from properties,
 * numeric constants and the +, -, * and / operators. SumExpression walks the same tree in three
 * ways: ToSumResult computes a decimal for one object through reflection, ToSql renders a SUM(...)
 * SQL fragment that uses member names as columns, and MemberFiled lists the member names used and
 * caches them after the first parse. SumExpressionCollect keys several expressions by alias and
 * applies each of these operations to every entry, for example producing "SUM(A*B) AS Total" for
 * each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Web;

namespace JalviNo.CalteNo.Common.ReportTool
{
    /// <summary>
    /// 求和表达式
    /// </summary>
    public class SumExpression
    {
        /// <summary>
        /// Root expression, usually a LambdaExpression; ToSumResult and ToSql fall back to it when
        /// they are called without an argument.
        /// </summary>
        private Expression _exp;

        /// <summary>
        /// Cache for MemberFiled; it starts empty rather than null, so the getter's emptiness check
        /// triggers the first parse.
        /// </summary>
        private List<string> _memberKeys;

        /// <summary>
        /// 求和表达式
        /// </summary>
        /// <param name="exp">表达式格式:p=>p.A*p.B</param>
        public SumExpression(Expression exp)
        {
            _exp = exp;
            _memberKeys = new List<string>();
        }

        public List<string> MemberFiled
        {
            get
            {
                // An empty list counts as not yet parsed, so an expression that names no members,
                // such as p=>2, is parsed again on every read.
                if (_memberKeys != null && _memberKeys.Count > 0)
                {
                    return _memberKeys;
                }
                _memberKeys = ParseMember(_exp);
                return _memberKeys;
            }
        }
        

        /// <summary>
        /// 输出求和结果
        /// </summary>
        /// <typeparam name="T">对象类型</typeparam>
        public decimal ToSumResult<T>(T t, Expression exp = null)
        {
            if (exp == null)
            {
                exp = _exp;
            }
            decimal result = 0;
            // A bare binary node, or a lambda whose body is neither a member access nor a constant,
            // is treated as binary; its Left and Right are passed back in bare, so nested operands
            // are evaluated as raw members, constants or binary nodes, not lambdas.
            if (exp is BinaryExpression || (exp.NodeType == ExpressionType.Lambda && ((LambdaExpression)exp).Body.NodeType != ExpressionType.MemberAccess && ((LambdaExpression)exp).Body.NodeType != ExpressionType.Constant))
            {
                decimal left = 0, right = 0;
                BinaryExpression body = (exp as BinaryExpression) ?? (((LambdaExpression)exp).Body as BinaryExpression);
                // Example: p=>p.A*p.B with A=3 and B=4 evaluates Left to 3 and Right to 4, and the
                // Multiply case then gives 12.
                left = ToSumResult(t, body.Left);
                right = ToSumResult(t, body.Right);
                // Operators outside these cases, such as Modulo, leave result at 0.
                switch (body.NodeType)
                {
                    case ExpressionType.Add:
                        result = left + right;
                        break;
                    case ExpressionType.Multiply:
                        result = left * right;
                        break;
                    case ExpressionType.Subtract:
                        result = left - right;
                        break;
                    case ExpressionType.DivideAssign:
                    case ExpressionType.Divide:
                        // Division by zero yields the left operand, so A=10 and B=0 give 10
                        // instead of throwing.
                        result = right == 0 ? left : left / right;
                        break;

                }
            }
            else if (exp.NodeType == ExpressionType.MemberAccess)
            {
                // Only the member name is kept, and the value is read from t by that name rather
                // than by evaluating the member's own target.
                result = ParseValue(t, ((MemberExpression)exp).Member.Name);
            }
            else if (exp.NodeType == ExpressionType.Lambda && ((LambdaExpression)exp).Body.NodeType == ExpressionType.MemberAccess)
            {
                result = ParseValue(t, (((LambdaExpression)exp as LambdaExpression).Body as MemberExpression).Member.Name);
            }
            else if (exp.NodeType == ExpressionType.Constant)
            {
                // Constants are read directly from the constant node.
                result = SIConverter.TryDec(((ConstantExpression)exp).Value);
            }
            return result;
        }
        /// <summary>
        /// 输出Sql
        /// </summary>
        public string ToSql(Expression exp = null)
        {
            if (exp == null)
            {
                exp = _exp;
            }
            if (_exp == null)
            {
                return null;
            }
            // For p=>p.A*p.B this returns "SUM(A*B)".
            return string.Format("SUM({0})", ToRowSql(exp));
        }
        /// <summary>
        /// 解析查询字段
        /// </summary>
        /// <param name="exp"></param>
        private List<string> ParseMember(Expression exp)
        {
            List<string> returns = new List<string>();
            // Uses the same dispatch as ToSumResult, so the listed names are the members that
            // method reads.
            if (exp is BinaryExpression || (exp.NodeType == ExpressionType.Lambda && ((LambdaExpression)exp).Body.NodeType != ExpressionType.MemberAccess && ((LambdaExpression)exp).Body.NodeType != ExpressionType.Constant))
            {
                BinaryExpression body = (exp as BinaryExpression) ?? (((LambdaExpression)exp).Body as BinaryExpression);
                List<string> lstr;
                if (body.Left != null)
                {
                    lstr = ParseMember(body.Left);
                    if (lstr.Count > 0)
                    {
                        returns.AddRange(lstr);
                    }
                }
                if (body.Right != null)
                {
                    lstr = ParseMember(body.Right);
                    if (lstr.Count > 0)
                    {
                        returns.AddRange(lstr);
                    }
                }
            }
            else if (exp.NodeType == ExpressionType.MemberAccess)
            {
                // Names are added from left to right and duplicates are kept, so p=>p.A*p.A yields
                // A twice, while constants add nothing.
                returns.Add(((MemberExpression)exp).Member.Name);
            }
            else if (exp.NodeType == ExpressionType.Lambda && ((LambdaExpression)exp).Body.NodeType == ExpressionType.MemberAccess)
            {
                returns.Add((((LambdaExpression)exp as LambdaExpression).Body as MemberExpression).Member.Name);
            }
            return returns;
        }
        /// <summary>
        /// 解析值
        /// </summary>
        private decimal ParseValue<T>(T t, string filed)
        {
            // Properties come from the static type T, so when T is object or a base type,
            // properties declared only on the runtime type are not found.
            List<PropertyInfo> lstProperty = new List<PropertyInfo>(typeof(T).GetProperties());
            // Both names are lower-cased, so the lookup ignores case, and a name with no matching
            // property yields 0.
            PropertyInfo pro = lstProperty.Find(p => p.Name.ToLower() == filed.ToLower());
            if (pro == null)
            {
                return 0;
            }
            return SIConverter.TryDec(pro.GetValue(t));
        }
        /// <summary>
        /// 创建SQL行级表达式
        /// </summary>
        private string ToRowSql(Expression exp)
        {
            StringBuilder result = new StringBuilder();
            // Unlike ToSumResult, any lambda enters this branch; when its body is not binary, the
            // body is rendered on its own, which covers p=>p.A.
            if (exp is BinaryExpression || exp.NodeType == ExpressionType.Lambda)
            {
                BinaryExpression body = (exp as BinaryExpression) ?? (((LambdaExpression)exp).Body as BinaryExpression);
                if (body == null)
                {
                    return ToRowSql(((LambdaExpression)exp).Body);
                }
                string left = string.Empty;
                string right = string.Empty;
                left = ToRowSql(body.Left);
                right = ToRowSql(body.Right);
                // Operands are joined with no parentheses or spaces added, and member names are
                // written directly as column names.
                switch (body.NodeType)
                {
                    case ExpressionType.Add:
                        result.Append(string.Format("{0}+{1}", left, right));
                        break;
                    case ExpressionType.Multiply:
                        result.Append(string.Format("{0}*{1}", left, right));
                        break;
                    case ExpressionType.Subtract:
                        result.Append(string.Format("{0}-{1}", left, right));
                        break;
                    case ExpressionType.DivideAssign:
                    case ExpressionType.Divide:
                        result.Append(string.Format("{0}/{1}", left, right));
                        break;

                }
            }
            else if (exp.NodeType == ExpressionType.MemberAccess)
            {
                result.Append(((MemberExpression)exp).Member.Name);
            }
            else if (exp.NodeType == ExpressionType.Constant)
            {
                // Constants pass through SIConverter.TryDec before they are written into the SQL
                // text.
                result.Append(SIConverter.TryDec(((ConstantExpression)exp).Value));
            }
            return result.ToString();
        }
    }

    /// <summary>
    /// 求和表达式的集合
    /// </summary>
    public class SumExpressionCollect : Dictionary<string, SumExpression>
    {
        /// <summary>
        /// Entries are copied one by one, and a null or empty source gives an empty collection.
        /// </summary>
        public SumExpressionCollect(Dictionary<string, SumExpression> key)
        {
            if (key != null && key.Count > 0)
            {
                foreach (var f in key)
                {
                    this.Add(f.Key, f.Value);
                }
            }
        }
        /// <summary>
        /// 视图求和结果
        /// </summary>
        /// <returns>Dictionary，key:SumExpression的key，value:多SunExpression.ToSumResult的结果</returns>
        public Dictionary<string, decimal> ToSumResult<T>(T t)
        {
            Dictionary<string, decimal> result = new Dictionary<string, decimal>();
            foreach (var pair in this)
            {
                // Each key maps to that expression's result for the same object, for example
                // {Total: 12} for p=>p.A*p.B with A=3 and B=4.
                result.Add(pair.Key, pair.Value.ToSumResult(t));
            }
            return result;
        }

        public List<string> MemberFiled
        {
            get
            {
                List<string> result = new List<string>();
                foreach (var pair in this)
                {
                    // Names from all expressions are concatenated in dictionary enumeration order,
                    // and duplicates across expressions are not removed.
                    var lstr = pair.Value.MemberFiled;
                    if (lstr != null && lstr.Count > 0)
                    {
                        result.AddRange(pair.Value.MemberFiled);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// 转换成Sql
        /// </summary>
        public string ToSql()
        {
            List<string> result = new List<string>();
            foreach (var pair in this)
            {
                // The key is written verbatim as the column alias, and entries are comma-joined,
                // for example "SUM(A*B) AS Total,SUM(C) AS Cnt".
                result.Add(string.Format("{0} AS {1}", pair.Value.ToSql(), pair.Key));
            }
            return string.Join(",", result);
        }
    }
}
