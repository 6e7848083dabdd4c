/*
 * Checks two expression evaluators: TELVOZO's ExpressionParser, with usual precedence and a power
 * that groups right to left, and the script Math and ParseMath helpers, which must give the same
 * left-to-right results.
 */
using System;
using System.Collections.Generic;
using TELVOZO.ExpressionParser;
using Xunit;

namespace Tests
{
	public class ExpressionParserTests
	{
		static double Eval(string aText)
		{
			return new ExpressionParser().EvaluateExpression(aText).Value;
		}

		[Fact]
		public void ParsesArithmeticWithPrecedence()
		{
			Assert.Equal(14.0, Eval("2 + 3 * 4"));
			Assert.Equal(20.0, Eval("(2 + 3) * 4"));
			Assert.Equal(2.0, Eval("10 - 4 - 4"));
			Assert.Equal(2.5, Eval("10 / 2 / 2"));
			// The power binds before the leading minus: -(2^2) = -4; and 2^3^2 = 2^9 = 512.
			Assert.Equal(-4.0, Eval("-2^2"));
			Assert.Equal(512.0, Eval("2^3^2"));
			Assert.Equal(0.25, Eval("2^-2"));
			Assert.Equal(-1.5, Eval("3 * -(1.5 - 1) "));
			Assert.Throws<FormatException>(() => Eval("2 * (3 + "));
		}

		[Fact]
		public void ScriptMathRunsLeftToRight()
		{
			Dictionary<string, string> none = new Dictionary<string, string>();
			// 8-2+1 is (8-2)+1 = 7, not 8-(2+1) = 5.
			Assert.Equal(7f, global::Math.parseEquationString("8-2+1", none));
			Assert.Equal(7f, global::Math.parseEquationString("5-(1-3)", none));
			Assert.Equal(-4f, global::Math.parseEquationString("2*(1-3)", none));
			Assert.Equal(8f, global::Math.parseEquationString("8/2*2", none));
			// The longer name Custom:ab is matched, not Custom:a followed by "b": 5+1 = 6.
			Assert.Equal(6f, global::Math.parseEquationString("Custom:ab+1", new Dictionary<string, string> { { "Custom:a", "1" }, { "Custom:ab", "5" } }));
			// names that refer to each other stop evaluating without failing the next evaluation
			Assert.Equal(0f, global::Math.parseEquationString("Custom:a", new Dictionary<string, string> { { "Custom:a", "Custom:b" }, { "Custom:b", "Custom:a" } }));
			Assert.Equal(5f, global::Math.parseEquationString("2+3", none));
			Assert.Equal(2f, ParseMath.ResolveMath("10-4-4"));
			Assert.Equal(2f, ParseMath.ResolveMath("8/2/2"));
			Assert.Equal(8f, ParseMath.ResolveMath("8/2*2"));
		}
	}
}
