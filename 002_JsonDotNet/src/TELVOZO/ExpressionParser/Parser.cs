/*
 * Parses arithmetic text into a tree of IValue nodes by recursive descent, with one method per
 * precedence level: sums, products, unary minus, powers, then numbers and parentheses. m_Text and
 * m_Pos form a shared cursor that each EvaluateExpression call resets. Peek skips whitespace and
 * returns '\0' at the end of the text, which EvaluateExpression uses to reject trailing input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TELVOZO.ExpressionParser
{
	public class Expression : IValue
	{
		private IValue m_Root;
		public Expression(IValue aRoot) { m_Root = aRoot; }
		public double Value { get { return m_Root.Value; } }
		public override string ToString() { return m_Root.ToString(); }
	}

	public class ExpressionParser
	{
		private string m_Text;
		private int m_Pos;

		public Expression EvaluateExpression(string aExpression)
		{
			m_Text = aExpression ?? string.Empty;
			m_Pos = 0;
			IValue root = ParseSum();
			// Input such as "1 2" stops after the 1 and throws "unexpected '2'" here.
			if (Peek() != '\0')
				throw Error("unexpected '" + Peek() + "'");
			return new Expression(root);
		}

		private char Peek()
		{
			while (m_Pos < m_Text.Length && char.IsWhiteSpace(m_Text[m_Pos]))
				m_Pos++;
			return m_Pos < m_Text.Length ? m_Text[m_Pos] : '\0';
		}

		private IValue ParseSum()
		{
			List<IValue> terms = new List<IValue>();
			terms.Add(ParseProduct());
			while (Peek() == '+' || Peek() == '-')
			{
				// Subtraction becomes a negated term in one flat sum: "5-3-1" gives
				// OperationSum(5, Negate(3), Negate(1)).
				bool subtract = m_Text[m_Pos++] == '-';
				IValue term = ParseProduct();
				terms.Add(subtract ? new OperationNegate(term) : term);
			}
			return terms.Count == 1 ? terms[0] : new OperationSum(terms.ToArray());
		}

		private IValue ParseProduct()
		{
			List<IValue> factors = new List<IValue>();
			factors.Add(ParseUnary());
			while (Peek() == '*' || Peek() == '/')
			{
				bool divide = m_Text[m_Pos++] == '/';
				IValue factor = ParseUnary();
				factors.Add(divide ? new OperationReciprocal(factor) : factor);
			}
			return factors.Count == 1 ? factors[0] : new OperationProduct(factors.ToArray());
		}

		private IValue ParseUnary()
		{
			if (Peek() == '-')
			{
				m_Pos++;
				// Unary minus binds looser than ^, so "-2^2" becomes Negate(Power(2, 2)).
				return new OperationNegate(ParseUnary());
			}
			return ParsePower();
		}

		private IValue ParsePower()
		{
			IValue baseValue = ParseAtom();
			if (Peek() == '^')
			{
				m_Pos++;
				// The exponent is parsed through ParseUnary, so "2^-1" is accepted and "2^3^2"
				// nests to the right.
				return new OperationPower(baseValue, ParseUnary());
			}
			return baseValue;
		}

		private IValue ParseAtom()
		{
			if (Peek() == '(')
			{
				m_Pos++;
				IValue inner = ParseSum();
				if (Peek() != ')')
					throw Error("missing ')'");
				m_Pos++;
				return inner;
			}
			int start = m_Pos;
			while (m_Pos < m_Text.Length && ((m_Text[m_Pos] >= '0' && m_Text[m_Pos] <= '9') || m_Text[m_Pos] == '.'))
				m_Pos++;
			double number;
			if (!double.TryParse(m_Text.Substring(start, m_Pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
			{
				// Rewinding makes the message point at where the number should start; a null or
				// empty input fails here at position 0.
				m_Pos = start;
				throw Error("expected a number");
			}
			return new Number(number);
		}

		private FormatException Error(string aMessage)
		{
			return new FormatException(aMessage + " at position " + m_Pos + " in \"" + m_Text + "\"");
		}
	}
}
