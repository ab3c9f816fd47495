using System;
using System.Collections;
using System.Globalization;

namespace DataDynamics.SharpGraph.Windows
{
	/// <summary>
	/// Values computed by a formula over other data providers: the i-th value is the formula
	/// evaluated with internalProviders(k)(i) taken from each internal provider.
	/// </summary>
	public sealed class FormulaDataProvider : DataProvider
	{
		private ArrayList m_internalProviders = new ArrayList();
		private string m_expression = string.Empty;
		private FormulaEngine m_engine;
		private int m_formulaId;

		internal void SetFormulaCalculator(FormulaEngine engine)
		{
			m_engine = engine;
			m_formulaId = engine.AddFormula();
			engine.SetFormulaExpression(m_formulaId, m_expression);
		}

		public string Expression
		{
			get { return m_expression; }
			set
			{
				m_expression = value;
				if (m_engine != null)
					m_engine.SetFormulaExpression(m_formulaId, value);
			}
		}

		/// <summary>
		/// Adds a provider the formula reads; returns its number in the formula.
		/// </summary>
		public int AddInternalDataProvider(DataProvider provider)
		{
			return m_internalProviders.Add(provider);
		}

		public ICollection InternalDataProviders
		{
			get { return m_internalProviders; }
		}

		/// <summary>
		/// As many values as the longest internal provider has (one for a formula of constants).
		/// </summary>
		public int Count
		{
			get
			{
				int count = m_internalProviders.Count == 0 ? 1 : 0;
				foreach (DataProvider provider in m_internalProviders)
					count = Math.Max(count, provider.Count);
				return count;
			}
		}

		public object this[int index]
		{
			get
			{
				if (m_engine == null)
					throw new InvalidOperationException("The formula '" + m_expression + "' has no calculator.");
				object result;
				m_engine.Evaluate(m_formulaId, new object[] {m_internalProviders, index}, out result);
				return result;
			}
		}
	}
}
