// Stand-in for NAnt's property dictionary (NAnt.Core): build properties and the expansion of
// ${...} expressions: property names, 'string' literals, '+' to join, and prefix::function(...)
// calls resolved through the [FunctionSet] classes. Written from the project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using NAnt.Core.Attributes;

namespace NAnt.Core
{
	public class PropertyDictionary
	{
		private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
		private readonly Project _project;

		public PropertyDictionary(Project project)
		{
			_project = project;
		}

		/// <summary>
		/// The property's value; null where it is not set.
		/// </summary>
		public string this[string name]
		{
			get
			{
				string value;
				return _values.TryGetValue(name, out value) ? value : null;
			}
			set { _values[name] = value; }
		}

		public bool Contains(string name)
		{
			return _values.ContainsKey(name);
		}

		public ICollection<string> Names
		{
			get { return _values.Keys; }
		}

		/// <summary>
		/// Replaces each ${expression} in the text by its value.
		/// </summary>
		public string ExpandProperties(string input, Location location)
		{
			if (input == null)
				return null;

			StringBuilder result = new StringBuilder();
			int position = 0;
			while (true)
			{
				int start = input.IndexOf("${", position, StringComparison.Ordinal);
				if (start < 0)
					break;
				int end = FindExpressionEnd(input, start + 2);
				if (end < 0)
					throw new BuildException(String.Format("Unterminated expression in '{0}'.", input), location);

				result.Append(input, position, start - position);
				result.Append(new ExpressionParser(this, input.Substring(start + 2, end - start - 2), location).Evaluate());
				position = end + 1;
			}
			result.Append(input, position, input.Length - position);
			return result.ToString();
		}

		private static int FindExpressionEnd(string input, int from)
		{
			bool inLiteral = false;
			for (int i = from; i < input.Length; i++)
			{
				if (input[i] == '\'')
					inLiteral = !inLiteral;
				else if (input[i] == '}' && !inLiteral)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Evaluates one expression.
		/// </summary>
		private sealed class ExpressionParser
		{
			private readonly PropertyDictionary _properties;
			private readonly string _text;
			private readonly Location _location;
			private int _position;

			public ExpressionParser(PropertyDictionary properties, string text, Location location)
			{
				_properties = properties;
				_text = text;
				_location = location;
			}

			public string Evaluate()
			{
				string value = ParseSum();
				SkipSpaces();
				if (_position < _text.Length)
					throw Error("Unexpected '" + _text.Substring(_position) + "'");
				return value;
			}

			/// <summary>
			/// Here '+' only joins strings, and every term is a string; NAnt's own expression
			/// evaluator also has numeric arithmetic, boolean and comparison operators, so build
			/// files using those fail or give other text under this stub.
			/// </summary>
			private string ParseSum()
			{
				string value = ParseTerm();
				while (TryTake('+'))
					value += ParseTerm();
				return value;
			}

			private string ParseTerm()
			{
				SkipSpaces();
				if (TryTake('\''))
					return ParseLiteral();

				string name = ParseName();
				if (_position + 1 < _text.Length && _text[_position] == ':' && _text[_position + 1] == ':')
				{
					_position += 2;
					string function = ParseName();
					if (!TryTake('('))
						throw Error("'(' expected after " + name + "::" + function);
					List<string> arguments = new List<string>();
					if (!TryTake(')'))
					{
						do
							arguments.Add(ParseSum());
						while (TryTake(','));
						if (!TryTake(')'))
							throw Error("')' expected");
					}
					return Call(name, function, arguments);
				}

				// Any term that is not a quoted literal or a function call is taken as a property
				// name, so the 1 in ${1 + 2} is looked up as a property and throws; NAnt reads it
				// as an integer literal and gives 3.
				string value = _properties[name];
				if (value == null)
					throw Error("Property '" + name + "' has not been set");
				return value;
			}

			private string ParseLiteral()
			{
				StringBuilder value = new StringBuilder();
				while (_position < _text.Length)
				{
					char c = _text[_position++];
					if (c != '\'')
						value.Append(c);
					else if (_position < _text.Length && _text[_position] == '\'')
					{
						value.Append('\'');
						_position++;
					}
					else
						return value.ToString();
				}
				throw Error("Unterminated string literal");
			}

			private string ParseName()
			{
				SkipSpaces();
				int start = _position;
				while (_position < _text.Length && (Char.IsLetterOrDigit(_text[_position]) || "._-".IndexOf(_text[_position]) >= 0))
					_position++;
				if (start == _position)
					throw Error("Name expected");
				return _text.Substring(start, _position - start);
			}

			private string Call(string prefix, string functionName, List<string> arguments)
			{
				Type functionSet = TypeRegistry.GetFunctionSetType(prefix);
				if (functionSet == null)
					throw Error("Unknown function set '" + prefix + "'");

				foreach (MethodInfo method in functionSet.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance))
				{
					FunctionAttribute function = (FunctionAttribute)Attribute.GetCustomAttribute(method, typeof(FunctionAttribute));
					ParameterInfo[] parameters = method.GetParameters();
					if (function == null || function.Name != functionName || parameters.Length != arguments.Count)
						continue;

					object[] values = new object[parameters.Length];
					for (int i = 0; i < parameters.Length; i++)
						values[i] = Convert.ChangeType(arguments[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);

					object target = method.IsStatic ? null : Activator.CreateInstance(functionSet, _properties._project, _properties);
					try
					{
						return Convert.ToString(method.Invoke(target, values), CultureInfo.InvariantCulture);
					}
					catch (TargetInvocationException e)
					{
						if (e.InnerException is BuildException)
							throw e.InnerException;
						throw new BuildException(String.Format("Function '{0}::{1}' failed: {2}", prefix, functionName, e.InnerException.Message), _location, e.InnerException);
					}
				}
				throw Error("Unknown function '" + prefix + "::" + functionName + "' with " + arguments.Count + " argument(s)");
			}

			private bool TryTake(char c)
			{
				SkipSpaces();
				if (_position < _text.Length && _text[_position] == c)
				{
					_position++;
					return true;
				}
				return false;
			}

			private void SkipSpaces()
			{
				while (_position < _text.Length && Char.IsWhiteSpace(_text[_position]))
					_position++;
			}

			private BuildException Error(string message)
			{
				return new BuildException(String.Format("{0} in expression '${{{1}}}'.", message, _text), _location);
			}
		}
	}
}
