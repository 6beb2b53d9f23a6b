/*
 * Turns a formula into postfix order with a shunting-yard pass, then calculates it on a stack of
 * doubles. ParseIt walks the text once: numbers, names and whole function calls go straight to the
 * output queue, while operators and '(' wait on a stack until precedence or a ')' releases them. A
 * function call keeps the raw text of each argument. CalcIt pushes each operand and pops one or
 * two values per operator; for a function, it parses and calculates every argument again, then
 * calls the matching FunctionsLib method by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Fenvevel.Evaluator
{
    /// <summary>
    /// The kinds of item in a parsed formula.
    /// </summary>
    public enum ItemType
    {
        /// <summary>A number, kept as its text.</summary>
        Number,
        /// <summary>A name whose value comes from Evaluator.Variables, or that the caller replaces.</summary>
        Variable,
        /// <summary>A function of FunctionsLib; its arguments are expressions in ItemParams.</summary>
        Function,
        /// <summary>An operator: + - * / ! &gt; &lt; &gt;= &lt;= == != and the unary minus "~".</summary>
        Operator,

        // The other names the parts use for the same kinds.
        IT_NUM = Number, Numeric = Number, Value = Number,
        /// <summary>
        /// The alias names share the main names' values, so a switch case on ItemType.Variable also
        /// catches IT_ID, UDF and Operand.
        /// </summary>
        IT_ID = Variable, Identifier = Variable, UDF = Variable, Operand = Variable,
        IT_FUNCTION = Function, Functions = Function, SubExpression = Function
    }

    /// <summary>
    /// One item of a parsed formula: its kind, its text (the number, name, function name or
    /// operator) and, for a function, the text of each argument.
    /// </summary>
    public class ExecutionItem
    {
        private ItemType _itemType;
        private string _itemString;
        /// <summary>
        /// ParseIt fills this only for functions, with one trimmed text per argument.
        /// </summary>
        private StringCollection _itemParams = new StringCollection();

        public ExecutionItem(ItemType itemType, string itemString)
        {
            _itemType = itemType;
            _itemString = itemString;
        }

        public ItemType ItemType
        {
            get { return _itemType; }
        }

        public string ItemString
        {
            get { return _itemString; }
        }

        public StringCollection ItemParams
        {
            get { return _itemParams; }
            set { _itemParams = value; }
        }
    }

    /// <summary>
    /// A parsed formula in postfix order: operands come before the operator that uses them.
    /// </summary>
    public class ExecutionQueue : Queue<ExecutionItem>
    {
    }

    /// <summary>
    /// The result of a calculation.
    /// </summary>
    public class Variant
    {
        public object oValue;

        public Variant(object value)
        {
            oValue = value;
        }
    }

    /// <summary>
    /// Parses formulas such as "(A + B) / 2" or "MAX(A, B * 2) &gt;= 10" into an ExecutionQueue
    /// and calculates them. Names are looked up in Variables; functions are the public static
    /// functions of FunctionsLibrary.FunctionsLib. Comparisons and ! give 1 for true, 0 for false.
    /// A formula that does not parse or calculate throws.
    /// </summary>
    public class Evaluator
    {
        /// <summary>
        /// Static, so every formula in the process reads the same table. Values may be numbers or
        /// text, since ToNumber converts both.
        /// </summary>
        private static Hashtable _variables = new Hashtable();

        /// <summary>
        /// Values of the names used in the formulas, by name.
        /// </summary>
        public static Hashtable Variables
        {
            get { return _variables; }
            // Setting null puts an empty table in place, so CalcIt never meets a null table.
            set { _variables = value == null ? new Hashtable() : value; }
        }

        /// <summary>
        /// Unary minus gets its own symbol so that CalcIt can tell it apart from subtraction, which
        /// takes two operands.
        /// </summary>
        private const string UnaryMinus = "~";

        /// <summary>
        /// Higher binds tighter: '!' and unary minus are 5, * and / are 4, + and - are 3, the
        /// ordering comparisons are 2, and == and != fall to the default of 1. '(' never reaches
        /// here, because ParseIt stops at it before comparing.
        /// </summary>
        private static int Precedence(string op)
        {
            switch (op)
            {
                case "!":
                case UnaryMinus: return 5;
                case "*":
                case "/": return 4;
                case "+":
                case "-": return 3;
                case "<":
                case ">":
                case "<=":
                case ">=": return 2;
                default: return 1; // == !=
            }
        }

        private static bool IsUnary(string op)
        {
            return op == "!" || op == UnaryMinus;
        }

        /// <summary>
        /// Example: '(A + B) / 2' gives the queue A B + 2 /, and with A = 4 and B = 6, CalcIt
        /// returns 5. Throws FormatException on null, blank or malformed text, and also when a name
        /// before '(' is not a function of FunctionsLib.
        /// </summary>
        public static ExecutionQueue ParseIt(string expression)
        {
            if (expression == null || expression.Trim().Length == 0)
                throw new FormatException("The formula is empty.");

            ExecutionQueue output = new ExecutionQueue();
            Stack<string> operators = new Stack<string>();
            // True where an operand may start: at the beginning, after an operator or "(".
            bool expectOperand = true;
            int i = 0;
            string s = expression;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    if (!expectOperand)
                        throw new FormatException("An operator is missing before position " + i + ".");
                    int start = i;
                    // Digits and dots are taken greedily, so '1.2.3' is cut out whole and then
                    // fails TryParse below.
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
                        i++;
                    // An exponent is taken only when digits follow 'e' and an optional sign, as in
                    // '1.5e-3'. In '2e' the 'e' is left over and is then read as a name directly
                    // after an operand, which throws.
                    if (i < s.Length && (s[i] == 'e' || s[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < s.Length && (s[j] == '+' || s[j] == '-'))
                            j++;
                        if (j < s.Length && char.IsDigit(s[j]))
                        {
                            i = j;
                            while (i < s.Length && char.IsDigit(s[i]))
                                i++;
                        }
                    }
                    string number = s.Substring(start, i - start);
                    double check;
                    // The check uses the invariant culture, so ',' is never a decimal separator
                    // here. The number is kept as text and converted again by CalcIt.
                    if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out check))
                        throw new FormatException("'" + number + "' is not a number.");
                    output.Enqueue(new ExecutionItem(ItemType.Number, number));
                    expectOperand = false;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    if (!expectOperand)
                        throw new FormatException("An operator is missing before position " + i + ".");
                    int start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
                        i++;
                    string name = s.Substring(start, i - start);
                    int j = i;
                    // Spaces between a name and '(' are allowed, so 'MAX (A, B)' is still a
                    // function call.
                    while (j < s.Length && char.IsWhiteSpace(s[j]))
                        j++;
                    // Function names are found case-insensitively. The whole call, up to its
                    // matching ')', becomes one queue item, so no operator inside it ever touches
                    // the operator stack.
                    if (j < s.Length && s[j] == '(')
                    {
                        if (FindFunctions(name).Count == 0)
                            throw new FormatException("'" + name + "' is not a function.");
                        ExecutionItem function = new ExecutionItem(ItemType.Function, name);
                        i = ReadArguments(s, j, function.ItemParams);
                        output.Enqueue(function);
                    }
                    else
                    {
                        // A name not followed by '(' is a variable; whether it has a value is only
                        // checked by CalcIt.
                        output.Enqueue(new ExecutionItem(ItemType.Variable, name));
                    }
                    expectOperand = false;
                }
                else if (c == '(')
                {
                    if (!expectOperand)
                        throw new FormatException("An operator is missing before position " + i + ".");
                    operators.Push("(");
                    i++;
                }
                else if (c == ')')
                {
                    // An operand must come just before ')', so '()' and '(1 +)' are rejected here.
                    if (expectOperand)
                        throw new FormatException("An operand is missing before position " + i + ".");
                    while (operators.Count > 0 && operators.Peek() != "(")
                        output.Enqueue(new ExecutionItem(ItemType.Operator, operators.Pop()));
                    if (operators.Count == 0)
                        throw new FormatException("A ')' at position " + i + " has no '('.");
                    operators.Pop();
                    i++;
                }
                else
                {
                    string op = ReadOperator(s, i);
                    i += op.Length;
                    // At an operand position, '-' becomes unary minus, '+' is skipped altogether
                    // (leaving expectOperand true), and '!' is the only other sign allowed. After
                    // an operand, '!' is rejected because it is prefix-only.
                    if (expectOperand)
                    {
                        if (op == "-")
                            op = UnaryMinus;
                        else if (op == "+")
                            continue;
                        else if (op != "!")
                            throw new FormatException("An operand is missing before '" + op + "'.");
                    }
                    else if (op == "!")
                        throw new FormatException("An operator is missing before '!'.");
                    // Operators of the same or higher precedence are popped first, which makes
                    // binary operators left-associative: '8 - 3 - 2' gives 8 3 - 2 - = 3. A unary
                    // operator pops nothing, so '2 * -3' gives 2 3 ~ * = -6, while '-2 * 3' pops
                    // the '~' before '*' and gives 2 ~ 3 * = -6.
                    while (operators.Count > 0 && operators.Peek() != "(" && !IsUnary(op)
                           && Precedence(operators.Peek()) >= Precedence(op))
                        output.Enqueue(new ExecutionItem(ItemType.Operator, operators.Pop()));
                    operators.Push(op);
                    expectOperand = true;
                }
            }
            // A formula ending in an operator, such as '1 +', is rejected here.
            if (expectOperand)
                throw new FormatException("The formula ends without an operand.");
            while (operators.Count > 0)
            {
                string op = operators.Pop();
                if (op == "(")
                    throw new FormatException("A '(' is not closed.");
                output.Enqueue(new ExecutionItem(ItemType.Operator, op));
            }
            return output;
        }

        private static string ReadOperator(string s, int i)
        {
            // Two-character operators are tried first so that '>=' is not read as '>' followed by
            // '='. A lone '=' or any other sign throws.
            if (i + 1 < s.Length)
            {
                string two = s.Substring(i, 2);
                if (two == ">=" || two == "<=" || two == "==" || two == "!=")
                    return two;
            }
            string one = s.Substring(i, 1);
            if ("+-*/!<>".IndexOf(one, StringComparison.Ordinal) >= 0)
                return one;
            throw new FormatException("'" + one + "' at position " + i + " is not allowed in a formula.");
        }

        /// <summary>
        /// Reads the arguments of a function from its "(" to the matching ")", splitting at the
        /// commas outside inner brackets; returns the position after the ")".
        /// </summary>
        private static int ReadArguments(string s, int open, StringCollection arguments)
        {
            // depth counts inner brackets, so in 'MAX(A, MIN(B, C))' the ',' at depth 1 stays
            // inside the second argument.
            int depth = 0;
            StringBuilder current = new StringBuilder();
            for (int i = open + 1; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '(')
                    depth++;
                else if (c == ')')
                {
                    if (depth == 0)
                    {
                        // 'F()' adds no argument. An empty last argument after a comma, as in
                        // 'F(1,)', is still added and then fails in CheckedArgument as an empty
                        // formula.
                        if (current.ToString().Trim().Length > 0 || arguments.Count > 0)
                            arguments.Add(CheckedArgument(current.ToString()));
                        return i + 1;
                    }
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    arguments.Add(CheckedArgument(current.ToString()));
                    current.Length = 0;
                    continue;
                }
                current.Append(c);
            }
            throw new FormatException("A '(' is not closed.");
        }

        private static string CheckedArgument(string argument)
        {
            // Parsing the argument reports its errors with the rest of the formula.
            ParseIt(argument);
            // Only the trimmed text is kept; CalcIt parses it again each time the function is
            // calculated.
            return argument.Trim();
        }

        /// <summary>
        /// Walks the queue once; each operator takes its operands from the top of the stack, right
        /// operand first. Exactly one value must remain, so an empty queue or two leftover operands
        /// throws.
        /// </summary>
        public static Variant CalcIt(ExecutionQueue queue)
        {
            Stack<double> values = new Stack<double>();
            foreach (ExecutionItem item in queue)
            {
                switch (item.ItemType)
                {
                    case ItemType.Number:
                        values.Push(ToNumber(item.ItemString));
                        break;
                    case ItemType.Variable:
                        // A name missing from Variables throws ArgumentException, unlike the
                        // FormatException used for malformed formulas.
                        if (!_variables.ContainsKey(item.ItemString))
                            throw new ArgumentException("'" + item.ItemString + "' has no value.");
                        values.Push(ToNumber(_variables[item.ItemString]));
                        break;
                    case ItemType.Function:
                        double[] arguments = new double[item.ItemParams.Count];
                        for (int k = 0; k < arguments.Length; k++)
                            arguments[k] = ToNumber(CalcIt(ParseIt(item.ItemParams[k])).oValue);
                        values.Push(CallFunction(item.ItemString, arguments));
                        break;
                    default:
                        if (IsUnary(item.ItemString))
                        {
                            if (values.Count < 1)
                                throw new FormatException("'" + item.ItemString + "' has no operand.");
                            double operand = values.Pop();
                            // '!' turns 0 into 1 and any other value into 0.
                            values.Push(item.ItemString == UnaryMinus ? -operand : (operand == 0 ? 1 : 0));
                        }
                        else
                        {
                            if (values.Count < 2)
                                throw new FormatException("'" + item.ItemString + "' needs two operands.");
                            double right = values.Pop();
                            double left = values.Pop();
                            values.Push(Apply(item.ItemString, left, right));
                        }
                        break;
                }
            }
            if (values.Count != 1)
                throw new FormatException("The formula does not give one value.");
            return new Variant(values.Pop());
        }

        private static double Apply(string op, double left, double right)
        {
            switch (op)
            {
                case "+": return left + right;
                case "-": return left - right;
                case "*": return left * right;
                // Division follows double arithmetic and does not throw: 1 / 0 is positive
                // infinity and 0 / 0 is NaN.
                case "/": return left / right;
                case "<": return left < right ? 1 : 0;
                case ">": return left > right ? 1 : 0;
                case "<=": return left <= right ? 1 : 0;
                case ">=": return left >= right ? 1 : 0;
                // == and != compare exact double values, so '0.1 + 0.2 == 0.3' gives 0.
                case "==": return left == right ? 1 : 0;
                case "!=": return left != right ? 1 : 0;
            }
            throw new FormatException("'" + op + "' is not an operator.");
        }

        private static double ToNumber(object value)
        {
            if (value is string)
            {
                double d;
                string text = (string)value;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                    return d;
                throw new FormatException("'" + text + "' is not a number.");
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only public static methods returning double count, matched on name ignoring case, so
        /// 'max' and 'MAX' find the same methods.
        /// </summary>
        private static List<MethodInfo> FindFunctions(string name)
        {
            List<MethodInfo> found = new List<MethodInfo>();
            foreach (MethodInfo method in typeof(FunctionsLibrary.FunctionsLib).GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (method.ReturnType == typeof(double) && string.Equals(method.Name, name, StringComparison.OrdinalIgnoreCase))
                    found.Add(method);
            }
            return found;
        }

        /// <summary>
        /// Calls the function with the arguments: the form that takes a list of numbers, or else
        /// the one with as many parameters as there are arguments.
        /// </summary>
        private static double CallFunction(string name, double[] arguments)
        {
            foreach (MethodInfo method in FindFunctions(name))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // A double[] form wins whatever the argument count, so it also receives an empty
                // array for 'F()'.
                if (parameters.Length == 1 && parameters[0].ParameterType == typeof(double[]))
                    return (double)method.Invoke(null, new object[] { arguments });
            }
            foreach (MethodInfo method in FindFunctions(name))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length != arguments.Length)
                    continue;
                object[] values = new object[arguments.Length];
                for (int k = 0; k < values.Length; k++)
                    values[k] = Convert.ChangeType(arguments[k], parameters[k].ParameterType, CultureInfo.InvariantCulture);
                return (double)method.Invoke(null, values);
            }
            throw new ArgumentException("'" + name + "' does not take " + arguments.Length + " arguments.");
        }
    }
}
