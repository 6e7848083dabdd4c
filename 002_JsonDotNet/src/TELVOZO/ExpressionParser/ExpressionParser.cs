/*
 * Value types for an arithmetic expression tree. Each node works out its numeric Value on demand
 * from its children and prints itself fully bracketed. There are no subtraction or division nodes;
 * OperationNegate and OperationReciprocal supply the inverses inside a sum or product. Parameter
 * is a named Number whose value can change after the tree is built, so the same tree can be
 * evaluated again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELVOZO.ExpressionParser
{
	#region -> IValue Implementations
	public class Number : IValue
	{
		private double m_Value;
		public Number(double aValue) { m_Value = aValue; }
		public double Value { get { return m_Value; } set { m_Value = value; } }
		/// <summary>
		/// The empty strings force string concatenation, so 2.5 prints as "2.5".
		/// </summary>
		public override string ToString() { return string.Empty + m_Value + string.Empty; }
	}

	public class OperationSum : IValue
	{
		private IValue[] m_Values;
		public OperationSum(params IValue[] aValues)
		{
			List<IValue> values = new List<IValue>(aValues.Length);
			// Nested sums are flattened into one list, so Sum(a, Sum(b, c)) holds a, b and c and
			// prints "( a + b + c )".
			foreach (IValue v in aValues) 
			{
				OperationSum sum = v as OperationSum;
				if(sum == null) { values.Add(v); } 
				else { values.AddRange(sum.m_Values); }
			}
			m_Values = values.ToArray();
		}
		public double Value { get { return m_Values.Select(v => v.Value).Sum(); } }
		public override string ToString() { return "( " + string.Join(" + ", m_Values.Select(v => v.ToString()).ToArray()) + " )"; }
	}

	public class OperationProduct : IValue
	{
		private IValue[] m_Values;
		public OperationProduct(params IValue[] aValues) { m_Values = aValues;
		}
		/// <summary>
		/// Multiplies the factors in order; unlike sums, products are not flattened, so nested
		/// products stay nested in ToString.
		/// </summary>
		public double Value { get { return m_Values.Select(v => v.Value ).Aggregate((v1, v2) => v1 * v2); } }
		public override string ToString() { return "( " + string.Join(" * ", m_Values.Select(v => v.ToString()).ToArray()) + " )"; }
	}

	public class OperationPower : IValue
	{
		private IValue m_Value;
		private IValue m_Power;
		public OperationPower(IValue aValue, IValue aPower) { m_Value = aValue; m_Power = aPower; }
		public double Value { get { return System.Math.Pow(m_Value.Value, m_Power.Value); } }
		public override string ToString() { return "( " + m_Value + "^" + m_Power + " )"; }
	}

	public class OperationNegate : IValue
	{
		private IValue m_Value;
		public OperationNegate(IValue aValue) { m_Value = aValue; }
		public double Value { get { return -m_Value.Value; } }
		public override string ToString() { return "( -" + m_Value + " )"; }
	}

	public class OperationReciprocal : IValue
	{
		private IValue m_Value;
		public OperationReciprocal(IValue aValue) { m_Value = aValue; }
		/// <summary>
		/// Division by zero follows double rules and gives infinity rather than an exception.
		/// </summary>
		public double Value { get { return 1.0/m_Value.Value; } }
		public override string ToString() { return "( 1/" + m_Value + " )"; }
	}

	public class MultiParameterList : IValue
	{
		private IValue[] m_Values;
		public MultiParameterList(params IValue[] aValues) { m_Values = aValues; }
		public IValue[] Parameters { get { return m_Values; } }
		/// <summary>
		/// As a value, a parameter list stands for its first entry, or 0 when it is empty.
		/// </summary>
		public double Value { get { return m_Values.Select(v => v.Value).FirstOrDefault(); } }
		public override string ToString() { return string.Join(", ", m_Values.Select(v => v.ToString()).ToArray()); }
	}

	public class CustomFunction : IValue
	{
		private IValue[] m_Params;
		private Func<double[],double> m_Delegate;
		private string m_Name;
		public CustomFunction(string aName, Func<double[], double> aDelegate, params IValue[] aValues) { m_Delegate = aDelegate; m_Params = aValues; m_Name = aName; }
		/// <summary>
		/// With null parameters the delegate receives null and ToString prints the bare name;
		/// otherwise each parameter is evaluated first.
		/// </summary>
		public double Value { get { return m_Params == null ? m_Delegate(null) : m_Delegate(m_Params.Select(p => p.Value).ToArray()); } }
		public override string ToString() { return (m_Params == null) ? m_Name : (m_Name + "( " + string.Join(", ", m_Params.Select(v => v.ToString()).ToArray()) + " )"); }
	}

	public class Parameter : Number
	{
		public string Name { get; private set; }
		/// <summary>
		/// Starts at 0 and prints as name[value], so "x[0]" until Value is set.
		/// </summary>
		public Parameter(string aName) : base(0) { Name = aName; }
		public override string ToString() { return Name + "[" + base.ToString() + "]"; }
	}
	#endregion
}
