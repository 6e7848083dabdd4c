using System;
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
			Assert.Equal(-4.0, Eval("-2^2"));
			Assert.Equal(512.0, Eval("2^3^2"));
			Assert.Equal(0.25, Eval("2^-2"));
			Assert.Equal(-1.5, Eval("3 * -(1.5 - 1) "));
			Assert.Throws<FormatException>(() => Eval("2 * (3 + "));
		}
	}
}
