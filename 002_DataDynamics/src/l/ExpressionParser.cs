/*
 * Parses a formula by recursive descent into a tree of ParseNode objects. ParseFormulaExpression
 * resets the shared cursor, and only then may the other readers run. ParseList splits the text on
 * commas, ParseExpression joins terms with operators, ParseTerm reads one operand, and
 * ParseModifier reads what follows a name. Each reader moves m_pos forward over the one text, so
 * each call starts where the last one stopped. Operators are kept in reading order with no
 * precedence. Failures are ArgumentExceptions that give a one-based position.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace l
{
	/// <summary>
	/// Node of a parsed formula. Leaves carry their text; ToString gives the formula back,
	/// with edited nodes (tag and text changed, children cleared) written as their new text.
	/// </summary>
	internal class ParseNode
	{
		public string tag;
		public string text;
		/// <summary>
		/// Always holds ParseNode items. Because ToString rebuilds the text only from leaves, the
		/// tree keeps punctuation as leaves too.
		/// </summary>
		public IList children = new ArrayList();

		public ParseNode(string tag, string text)
		{
			this.tag = tag;
			this.text = text;
		}

		/// <summary>
		/// Returns the parent so that calls can be chained, as ParseModifier does when it wraps its
		/// result.
		/// </summary>
		public ParseNode Add(ParseNode child)
		{
			children.Add(child);
			return this;
		}

		public override string ToString()
		{
			// Leaves hold no whitespace, so the rebuilt text has no spaces outside strings: "X +
			// 1" gives "X+1".
			if (children.Count == 0)
			{
				// Quotes are doubled again, undoing ReadString: a leaf holding a"b is written as
				// "a""b".
				if (tag == "str_const")
					return "\"" + text.Replace("\"", "\"\"") + "\"";
				return text;
			}
			StringBuilder result = new StringBuilder();
			foreach (ParseNode child in children)
				result.Append(child.ToString());
			return result.ToString();
		}
	}

	/// <summary>
	/// Parses the value members of a series: a comma separated list of formulas made of
	/// numbers, "strings", names (data columns, X, Y[n], sequence(from, to, step), function
	/// calls, Series.X, Series.Y[n]), parentheses and the operators + - * / ^ &amp;.
	/// </summary>
	internal class ExpressionParser
	{
		private string m_text;
		/// <summary>
		/// The read position in m_text, shared and advanced by every reader below.
		/// </summary>
		private int m_pos;

		/// <summary>
		/// The list node: an expression, then a node holding ",", the next expression and so on.
		/// </summary>
		public ParseNode ParseFormulaExpression(string formula)
		{
			// A null formula is read as empty text, which then fails in ParseTerm with "the
			// formula ends too early".
			m_text = formula == null ? string.Empty : formula;
			m_pos = 0;
			ParseNode root = ParseList("formula");
			SkipSpaces();
			// Text left after the list is an error, for example the ")" in "X )".
			if (m_pos < m_text.Length)
				throw Error("unexpected '" + m_text[m_pos] + "'");
			return root;
		}

		/// <summary>
		/// Right-recursive: "a, b, c" gives list[a, list[",", b, list[",", c]]]. The comma node is
		/// inserted first in the nested list, so ToString writes it back between the items.
		/// </summary>
		private ParseNode ParseList(string tag)
		{
			ParseNode list = new ParseNode(tag, string.Empty);
			list.Add(ParseExpression());
			SkipSpaces();
			if (Peek() == ',')
			{
				m_pos++;
				ParseNode rest = ParseList(tag);
				rest.children.Insert(0, new ParseNode(",", ","));
				list.Add(rest);
			}
			return list;
		}

		private ParseNode ParseExpression()
		{
			ParseNode expression = new ParseNode("expression", string.Empty);
			SkipSpaces();
			// A leading sign in front of a number is folded into the numeral: "-2*X" gives the
			// numerical node "-2", and "+2" keeps just "2". In front of anything else, the sign
			// becomes an op node: "-X" gives op "-" followed by term X.
			if (Peek() == '-' || Peek() == '+')
			{
				char sign = m_text[m_pos++];
				SkipSpaces();
				if (Peek() >= '0' && Peek() <= '9' || Peek() == '.')
				{
					ParseNode term = ParseTerm();
					// The first child is the numerical node, because ParseTerm adds it first when
					// it starts on a digit or '.'.
					ParseNode number = (ParseNode)term.children[0];
					if (sign == '-')
						number.text = "-" + number.text;
					expression.Add(term);
				}
				else
				{
					expression.Add(new ParseNode("op", sign.ToString()));
					expression.Add(ParseTerm());
				}
			}
			else
			{
				expression.Add(ParseTerm());
			}
			while (true)
			{
				SkipSpaces();
				char c = Peek();
				// The loop stops at the first character that is not an operator, and also at the
				// end of the text, where Peek returns '\0'.
				if ("+-*/^&".IndexOf(c) < 0 || c == '\0')
					break;
				m_pos++;
				expression.Add(new ParseNode("op", c.ToString()));
				expression.Add(ParseTerm());
			}
			return expression;
		}

		private ParseNode ParseTerm()
		{
			SkipSpaces();
			ParseNode term = new ParseNode("term", string.Empty);
			char c = Peek();
			if (c == '(')
			{
				m_pos++;
				term.Add(new ParseNode("(", "("));
				term.Add(ParseExpression());
				Expect(')');
				term.Add(new ParseNode(")", ")"));
			}
			else if (c == '"')
			{
				term.Add(new ParseNode("str_const", ReadString()));
			}
			else if (c >= '0' && c <= '9' || c == '.')
			{
				term.Add(new ParseNode("numerical", ReadNumber()));
			}
			else if (IsIdStart(c))
			{
				term.Add(new ParseNode("id", ReadId()));
				// A name may be followed by one modifier. The '.' branch of ParseModifier
				// recurses, so chains such as "Series.Y[2]" nest one modifier inside another.
				ParseNode modifier = ParseModifier();
				if (modifier != null)
					term.Add(modifier);
			}
			else
			{
				throw Error(c == '\0' ? "the formula ends too early" : "unexpected '" + c + "'");
			}
			return term;
		}

		/// <summary>
		/// What follows a name: a call, an index or a member.
		/// </summary>
		private ParseNode ParseModifier()
		{
			SkipSpaces();
			ParseNode inner;
			char c = Peek();
			if (c == '(')
			{
				m_pos++;
				inner = new ParseNode("func_call_mod", string.Empty);
				inner.Add(new ParseNode("(", "("));
				SkipSpaces();
				if (Peek() != ')')
					inner.Add(ParseList("params_list"));
				Expect(')');
				inner.Add(new ParseNode(")", ")"));
			}
			else if (c == '[')
			{
				m_pos++;
				inner = new ParseNode("indexed_id_mod", string.Empty);
				// The index is written back with parentheses: X[1] becomes X(1) in ToString.
				inner.Add(new ParseNode("[", "("));
				SkipSpaces();
				// Only an unsigned number is accepted as an index. Any other index fails in
				// ReadNumber.
				inner.Add(new ParseNode("numerical", ReadNumber()));
				Expect(']');
				inner.Add(new ParseNode("]", ")"));
			}
			else if (c == '.')
			{
				m_pos++;
				inner = new ParseNode("double_id_mod", string.Empty);
				inner.Add(new ParseNode(".", "."));
				SkipSpaces();
				if (!IsIdStart(Peek()))
					throw Error("a name must follow '.'");
				inner.Add(new ParseNode("id", ReadId()));
				ParseNode modifier = ParseModifier();
				if (modifier != null)
					inner.Add(modifier);
			}
			else
			{
				return null;
			}
			// Every kind of modifier is wrapped in one "addition_id_mod" node.
			return new ParseNode("addition_id_mod", string.Empty).Add(inner);
		}

		private string ReadString()
		{
			StringBuilder result = new StringBuilder();
			// Skips the opening quote. A doubled quote inside the string stands for one quote:
			// "a""b" reads as a"b.
			m_pos++;
			while (true)
			{
				if (m_pos >= m_text.Length)
					throw Error("a string is not closed");
				char c = m_text[m_pos++];
				if (c == '"')
				{
					if (Peek() != '"')
						return result.ToString();
					m_pos++;
				}
				result.Append(c);
			}
		}

		private string ReadNumber()
		{
			int start = m_pos;
			// Digits and dots are read greedily, so "1.2.3" is read whole and then rejected by
			// TryParse. An exponent such as "1e-3" is allowed.
			while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.'))
				m_pos++;
			if (m_pos < m_text.Length && (m_text[m_pos] == 'e' || m_text[m_pos] == 'E'))
			{
				m_pos++;
				if (Peek() == '-' || Peek() == '+')
					m_pos++;
				while (m_pos < m_text.Length && char.IsDigit(m_text[m_pos]))
					m_pos++;
			}
			string number = m_text.Substring(start, m_pos - start);
			double value;
			// Parsing uses the invariant culture, so '.' is always the decimal point. The text is
			// returned as typed, not as the parsed value.
			if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				throw Error("'" + number + "' is not a number");
			return number;
		}

		private string ReadId()
		{
			int start = m_pos;
			// The caller has already checked the first character with IsIdStart. Later characters
			// may also be digits.
			while (m_pos < m_text.Length && (IsIdStart(m_text[m_pos]) || char.IsDigit(m_text[m_pos])))
				m_pos++;
			return m_text.Substring(start, m_pos - start);
		}

		private static bool IsIdStart(char c)
		{
			return char.IsLetter(c) || c == '_';
		}

		private void Expect(char c)
		{
			// Whitespace before the expected character is allowed.
			SkipSpaces();
			if (Peek() != c)
				throw Error("'" + c + "' expected");
			m_pos++;
		}

		private char Peek()
		{
			return m_pos < m_text.Length ? m_text[m_pos] : '\0';
		}

		private void SkipSpaces()
		{
			while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos]))
				m_pos++;
		}

		private ArgumentException Error(string message)
		{
			// The position is shown one-based, so a fault at the first character is reported "at
			// 1".
			return new ArgumentException("Can't parse the formula '" + m_text + "' at " + (m_pos + 1) + ": " + message + ".");
		}
	}
}
