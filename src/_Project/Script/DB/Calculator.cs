/*
 * Recursive-descent evaluator. Each Compute call makes a private instance holding the text and a
 * cursor, pos, that every parse method advances. Precedence comes from the call nesting:
 * ParseExpression calls ParseTerm, which calls ParseFactor, which calls ParseNumber. Arithmetic is
 * done in decimal and the result is formatted as text at the end.
 */
using System;
using System.Globalization;

/// <summary>
/// 四则运算计算器：计算 DB.CalculatLimit 替换完变量后的公式，
/// 例如 "123456/100"、"(5000+0-200)*3"。
/// 支持：数字（可带小数、科学计数法）、+ - * /、括号、正负号。
/// 返回值是数字文本：整数不带小数点（int.Parse 可直接解析），其余是不带多余 0 的小数。
/// 公式有错或除数为 0 时抛出异常，由 CalculatLimit 捕获后按 "0" 处理。
/// </summary>
public class Calculator
{
    private readonly string expr;
    private int pos;

    private Calculator(string expression)
    {
        expr = expression;
        pos = 0;
    }

    public static object Compute(string expression)
    {
        if (expression == null)
        {
            throw new FormatException("公式为空");
        }
        Calculator c = new Calculator(expression);
        decimal result = c.ParseExpression();
        c.SkipSpace();
        // Whatever parsing leaves unread is an error. For example, "2)" stops at ")" and throws
        // here instead of returning 2.
        if (c.pos < c.expr.Length)
        {
            throw new FormatException("公式无法识别的字符：" + c.expr.Substring(c.pos) + "（" + expression + "）");
        }
        return Format(result);
    }

    //整数返回不带小数点的文本，小数去掉末尾的0
    private static string Format(decimal v)
    {
        // A zero of any scale, such as 0.00 from "1.50-1.50", returns plain "0".
        if (v == 0m)
        {
            return "0";
        }
        // The 28 optional digits match decimal's largest scale, so no digits are cut. 2.50 gives
        // "2.5" and 100.0 gives "100".
        return v.ToString("0.############################", CultureInfo.InvariantCulture);
    }

    // 表达式 = 项 { (+|-) 项 }
    private decimal ParseExpression()
    {
        // The loop makes + and - left-associative: "10-2-3" becomes (10-2)-3 = 5.
        decimal v = ParseTerm();
        while (true)
        {
            SkipSpace();
            if (pos >= expr.Length) break;
            char op = expr[pos];
            if (op == '+')
            {
                pos++;
                v = v + ParseTerm();
            }
            else if (op == '-')
            {
                pos++;
                v = v - ParseTerm();
            }
            else break;
        }
        return v;
    }

    // 项 = 因子 { (*|/) 因子 }
    private decimal ParseTerm()
    {
        decimal v = ParseFactor();
        while (true)
        {
            SkipSpace();
            if (pos >= expr.Length) break;
            char op = expr[pos];
            if (op == '*')
            {
                pos++;
                v = v * ParseFactor();
            }
            else if (op == '/')
            {
                pos++;
                decimal d = ParseFactor();
                // The divisor is checked first so the exception carries the formula text. For
                // example, "5/(2-2)" throws with the formula included.
                if (d == 0m)
                {
                    throw new DivideByZeroException("公式除数为0（" + expr + "）");
                }
                v = v / d;
            }
            else break;
        }
        return v;
    }

    // 因子 = (+|-) 因子 | 数字 | ( 表达式 )
    private decimal ParseFactor()
    {
        SkipSpace();
        if (pos >= expr.Length)
        {
            throw new FormatException("公式不完整（" + expr + "）");
        }
        char c = expr[pos];
        // A sign is handled at factor level, so it binds tighter than * or /. "-2*3" is (-2)*3,
        // and "--5" is 5.
        if (c == '-')
        {
            pos++;
            return -ParseFactor();
        }
        if (c == '+')
        {
            pos++;
            return ParseFactor();
        }
        if (c == '(')
        {
            pos++;
            decimal v = ParseExpression();
            SkipSpace();
            // "(1+2" reaches the end of the text here and throws for the missing ')'.
            if (pos >= expr.Length || expr[pos] != ')')
            {
                throw new FormatException("公式缺少右括号（" + expr + "）");
            }
            pos++;
            return v;
        }
        return ParseNumber();
    }

    private decimal ParseNumber()
    {
        int start = pos;
        // Digits and dots are taken greedily. "1.2.3" is consumed whole, then fails TryParse
        // below.
        while (pos < expr.Length && (char.IsDigit(expr[pos]) || expr[pos] == '.'))
        {
            pos++;
        }
        //科学计数法，如 1E+15
        if (pos > start && pos < expr.Length && (expr[pos] == 'e' || expr[pos] == 'E'))
        {
            int p = pos + 1;
            if (p < expr.Length && (expr[p] == '+' || expr[p] == '-')) p++;
            // The exponent is taken only when a digit follows. In "2e" the 'e' is left unread and
            // Compute's trailing check throws.
            if (p < expr.Length && char.IsDigit(expr[p]))
            {
                while (p < expr.Length && char.IsDigit(expr[p])) p++;
                pos = p;
            }
        }
        if (pos == start)
        {
            throw new FormatException("公式在位置" + start + "处不是数字（" + expr + "）");
        }
        string s = expr.Substring(start, pos - start);
        decimal v;
        // Values outside decimal's range, such as "1E+30", fail TryParse and throw here.
        if (!decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
        {
            throw new FormatException("公式中的数字无法识别：" + s + "（" + expr + "）");
        }
        return v;
    }

    private void SkipSpace()
    {
        while (pos < expr.Length && char.IsWhiteSpace(expr[pos]))
        {
            pos++;
        }
    }
}
