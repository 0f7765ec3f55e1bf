using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate.Proxy;
using NHibernate.SqlCommand;
using NHibernate;
using NHibernate.Linq;

namespace JalvaTec.eForms.New.Core.Util
{
	public static class Extension
	{
		public static DateTime ToSafeDateTime(this object date)
		{
			if (date is DateTime)
				return Convert.ToDateTime(date);

			var newDate = DateTime.MinValue;
			var stringDate = Convert.ToString(date);
			if (!DateTime.TryParse(stringDate, out newDate)) newDate = DateTime.MinValue;
			return newDate;
		}

		public static bool IsIn<T>(this T source, params T[] list)
		{
			return list.Contains(source);
		}

		public static void With<T>(this T obj, Action<T> action) where T : class
		{
			action.Invoke(obj);
		}

		/// <summary>
		/// The selector must be a new-object expression (usually an anonymous type); any other body
		/// makes anonymousNewExpression null and the loop below throws.
		/// </summary>
		public static DataTable ToDataTable<T>(this IEnumerable<T> collection, Expression<Func<T, object>> selector) where T : class
		{
			// Columns come from the properties of the selector's result type, not from T.
			var selection = collection.Select(selector.Compile());
			var type = typeof(T);
			var selectorType = selector.Body.Type;

			var columns = selectorType.GetProperties(BindingFlags.Public | BindingFlags.Instance);

			var table = new DataTable(type.Name);
			var staticColumns = new Dictionary<string, PropertyInfo>();
			var noncomplexColumns = new Dictionary<string, object>();
			var complexColumns = new Dictionary<string, object>();
			var methodCallColumns = new Dictionary<string, MethodCallExpression>();
			var binaryExpressionColumns = new Dictionary<string, BinaryExpression>();

			var anonymousNewExpression = selector.Body as NewExpression;

			foreach (var property in columns)
			{
				var propertyType = property.PropertyType;
				// DataColumn cannot take Nullable<T>, so a nullable property becomes a column of
				// its underlying type.
				if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
					propertyType = new System.ComponentModel.NullableConverter(propertyType).UnderlyingType;

				var p = new DataColumn(property.Name, propertyType);
				table.Columns.Add(p);

				// Finds the constructor argument that feeds this property, so each column knows
				// which expression supplies its value.
				var index = anonymousNewExpression.Members.IndexOf(anonymousNewExpression.Members.First(m => m.Name == property.Name));
				var expression = anonymousNewExpression.Arguments[index];

				if (expression is ConstantExpression)
				{
					if (!noncomplexColumns.ContainsKey(property.Name))
						noncomplexColumns.Add(property.Name, (expression as ConstantExpression).Value);

					continue;
				}
				else if (expression is MemberExpression)
				{
					var ex = expression as MemberExpression;

					// A member not read straight from the parameter is taken as a nested path such
					// as x.A.B; the leading parameter name is dropped and the path is resolved from
					// T's first property.
					if (!(ex.Expression is ParameterExpression))
					{
						var exSplit = ex.ToString().Split('.').Skip(1).ToArray();

						if (!complexColumns.ContainsKey(property.Name))
							complexColumns.Add(property.Name, new Tuple<string, PropertyInfo>(String.Join(".", exSplit), type.GetProperty(exSplit.First())));

						continue;
					}
					else
					{
						if (!staticColumns.ContainsKey(property.Name))
							staticColumns.Add(property.Name, type.GetProperty(ex.Member.Name));

						continue;
					}
				}
				else if (expression is MethodCallExpression)
				{
					if (!methodCallColumns.ContainsKey(property.Name))
						methodCallColumns.Add(property.Name, (MethodCallExpression)expression);

					continue;
				}
				else if (expression is BinaryExpression)
				{
					if (!binaryExpressionColumns.ContainsKey(property.Name))
						binaryExpressionColumns.Add(property.Name, (BinaryExpression)expression);

					continue;
				}
			}

			// The table is filled in a second pass, so the expressions are examined once and then
			// reused for every row.
			foreach (var instance in collection)
			{
				var row = table.NewRow();

				foreach (var column in noncomplexColumns.Keys)
				{
					row[column] = noncomplexColumns[column];
				}

				foreach (var column in staticColumns.Keys)
				{
					row[column] = staticColumns[column].GetValue(instance, null) ?? DBNull.Value;
				}

				foreach (var column in complexColumns.Keys)
				{
					dynamic tuple = complexColumns[column];
					string path = tuple.Item1;
					PropertyInfo validProperty = tuple.Item2;

					row[column] = validProperty.GetComplexPropertyValue(path, instance) ?? DBNull.Value;
				}

				foreach (var column in methodCallColumns.Keys)
				{
					var methodExpression = methodCallColumns[column];

					row[column] = ParseExpression(methodExpression, instance);
				}

				foreach (var column in binaryExpressionColumns.Keys)
				{
					var binaryExpression = binaryExpressionColumns[column];
					var left = binaryExpression.Left;
					var right = binaryExpression.Right;

					// Member and method-call operands are swapped for their values on this row,
					// then the rebuilt binary expression is compiled and run; this compiles once
					// per row.
					if (left is MemberExpression)
					{
						left = Expression.Constant(
							ParseExpression(left as MemberExpression, instance));
					}
					else if (left is MethodCallExpression)
					{
						left = Expression.Constant(
							ParseExpression(left as MethodCallExpression, instance));
					}

					if (right is MemberExpression)
					{
						right = Expression.Constant(
							ParseExpression(right as MemberExpression, instance));
					}
					else if (right is MethodCallExpression)
					{
						right = Expression.Constant(
							ParseExpression(right as MethodCallExpression, instance));
					}

					binaryExpression = binaryExpression.Update(left, binaryExpression.Conversion, right);
					var lambdaExpression = Expression.Lambda(binaryExpression);
					var execution = lambdaExpression.Compile().DynamicInvoke();

					row[column] = execution;
				}

				table.Rows.Add(row);
			}

			return table;
		}

		public static bool IsAnyOfType(this object source, params Type[] list)
		{
			return list.Any(t => source.GetType() == t);
		}

		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var element in source) action(element);
		}

		public static bool IsEqualsAny<T>(this T element, params T[] values)
		{
			foreach (T value in values)
				if (element.Equals(value))
					return true;

			return false;
		}

		public static PropertyInfo GetPropertyInfo<T>(this object source, Expression<Func<T>> propertyExpression)
		{
			return ((propertyExpression.Body as MemberExpression).Member as PropertyInfo);
		}

		public static FieldInfo GetFieldInfo<T>(this object source, Expression<Func<T>> fieldExpression)
		{
			return ((fieldExpression.Body as MemberExpression).Member as FieldInfo);
		}

		public static bool Between(this int number, int lower, int upper, bool inclusive = false)
		{
			return inclusive
				? lower <= number && number <= upper
				: lower < number && number < upper;
		}

		/// <summary>
		/// Case-insensitive; true when any of the values is found, false when none are given.
		/// </summary>
		public static bool Contains(this string source, params string[] values)
		{
			foreach (var value in values)
			{
				if (source.ToLower().Contains(value.ToLower()))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Joins every run of digits, e.g. "12.345-6" gives "123456".
		/// </summary>
		public static string OnlyNumerics(this string source)
		{
			StringBuilder sb = new StringBuilder();
			foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(source, @"\d+"))
			{
				sb.Append(match);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Encontra uma substring, porém de forma insensitiva a caixa (maiúsculo, minúsculo)
		/// </summary>
		/// <param name="source"> A string em que a busca será realizada </param>
		/// <param name="searchString"> A sub-string a ser procurada</param>
		/// <returns>True caso encontre a sub-string, caso contrário False</returns>
		public static bool InvariantContains(this string source, string searchString)
		{
			return source.IndexOf(searchString, StringComparison.InvariantCultureIgnoreCase) > -1;
		}

		/// <summary>
		/// Extrai o valor de uma expressão regex de uma string source
		/// </summary>
		/// <param name="source"> A string em que a buscada será realizada </param>
		/// <param name="pattern"> A expressão Regex a ser procurada </param>
		/// <returns>O valor encontrado a partir da expressão regex</returns>
		public static string MatchRegex(this string source, string pattern)
		{
			try
			{
				var regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline);
				var match = regex.Match(source);
				var value = string.Empty;

				// A pattern with capture groups must name one "match" to pick its value; without
				// groups the whole match is returned. Invalid patterns or input give an empty
				// string.
				if (match.Groups.Count > 1)
					value = match.Groups["match"].Value;
				else
					value = match.Value;

				return value;
			}
			catch
			{
				return String.Empty;
			}
		}

		/// <summary>
		/// Retira os prefixos das chaves "NFe" ,"ID" ,"MDFe" ,"CTe" da chave.
		/// Secretária da sefaz retorna a chave dos XMLs com prefix atrelado como ID ou NFe.
		/// </summary>
		public static string RemoveDocumentKeyPrefix(this string key)
		{
			if (!String.IsNullOrEmpty(key))
			{
				// Order matters: prefixes are tested in this order and only the first one found is
				// removed, case-insensitively, e.g. "NFe3519" gives "3519".
				var prefixs = new string[] { "ID", "NFe", "CTe", "MDFe" };

				foreach (var prefix in prefixs)
				{
					if (key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
					{
						return key.Substring(prefix.Length);
					}
				}
			}

			return key;
		}

		public static string ToDelimitedString<T>(this IEnumerable<T> collection, Func<T, string> selector,
			string delimiter) where T : class
		{
			return String.Join(delimiter, collection.Select(selector).ToArray());
		}

		public static bool IsEmpty<T>(this IEnumerable<T> collection)
		{
			return !collection.Any();
		}

		public static bool Contains<T>(this IEnumerable<T> collection, params T[] list)
		{
			foreach (T item in list)
				if (collection.Any(x => x.Equals(item)))
					return true;

			return false;
		}

		public static bool IsEqualsAny(this Enum element, params Enum[] values)
		{
			foreach (var v in values)
				if (element.Equals(v))
					return true;

			return false;
		}

		/// <summary>
		/// The member's Description text (its name when it has none), as 038's uUtil reads it.
		/// </summary>
		public static string GetEnumDescription(this Enum value)
		{
			return JalvaTec.Util.uUtil.GetEnumDescription(value);
		}

		/// <summary>
		/// Converte o elemento XML em string.
		/// </summary>
		public static string ToStringOrEmpty(this System.Xml.Linq.XElement element)
		{
			return element == null ? String.Empty : element.ToString();
		}

		/// <summary>
		/// Pesquisa elemento XML a partir do objeto XML informado com continuidade.
		/// </summary>
		public static IEnumerable<System.Xml.Linq.XElement> FindElements(this System.Xml.Linq.XDocument document, string elementName)
		{
			// Names are resolved in the root element's namespace, so elements in any other
			// namespace are not found.
			return document.Descendants(document.Root.Name.Namespace + elementName);
		}

		/// <summary>
		/// Pesquisa elemento XML a partir do objeto XML informado com continuidade.
		/// </summary>
		public static System.Xml.Linq.XElement FindElement(this System.Xml.Linq.XDocument document, string elementName)
		{
			return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
		}

		/// <summary>
		/// Procura um elemento retornando o primeiro item.
		/// </summary>
		/// <param name="document">Objeto XML que foi carregado.</param>
		/// <param name="elementName">Nome do Elemento que deseja carregar.</param>
		/// <param name="ignoreNamespace">Indica se o namspace deve ser considerado na grafia do elemento.</param>
		/// <param name="firstLevelOnly">Indica se deve buscar em todos os níveis do XML ou não.</param>
		public static System.Xml.Linq.XElement FindElement(this System.Xml.Linq.XDocument document, string elementName, bool ignoreNamespace, bool firstLevelOnly)
		{
			if (firstLevelOnly)
			{
				// Looks only at the direct children of the root element.
				if (ignoreNamespace)
					return document.Elements().First().Elements().Where(x => x.Name.LocalName == elementName).FirstOrDefault();
				else
					return document.Elements().First().Element(document.Root.Name.Namespace + elementName);
			}
			else
			{
				if (ignoreNamespace)
					return document.Descendants().Where(x => x.Name.LocalName == elementName).FirstOrDefault();
				else
					return document.Descendants(document.Root.Name.Namespace + elementName).FirstOrDefault();
			}
		}

		/// <summary>
		/// Pesquisa e retorna o valor de um elemento do xml ou uma string vazia.
		/// </summary>
		public static string ValueOrDefault(this System.Xml.Linq.XElement element)
		{
			if (element == null || element.Value == null)
				return String.Empty;

			return element.Value;
		}

		/// <summary>
		/// Pesquisa e retorna o valor de um atributo do xml ou uma string vazia.
		/// </summary>
		public static string ValueOrDefault(this System.Xml.Linq.XAttribute element)
		{
			if (element == null || element.Value == null)
				return String.Empty;

			return element.Value;
		}

		/// <summary>
		/// Pesquisa elemento XML a partir do elemento informado.
		/// </summary>
		public static IEnumerable<System.Xml.Linq.XElement> FindChildren(this System.Xml.Linq.XElement element, string elementName)
		{
			return element.Descendants(element.Document.Root.Name.Namespace + elementName);
		}

		/// <summary>
		/// Pesquisa primeiro elemento XML a partir do elemento informado.
		/// </summary>
		public static System.Xml.Linq.XElement FindChild(this System.Xml.Linq.XElement element, string elementName)
		{
			try
			{
				return element.Descendants(element.Document.Root.Name.Namespace + elementName).FirstOrDefault();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Pesquisa atributo XML a partir do elemento informado.
		/// </summary>
		public static System.Xml.Linq.XAttribute FindAttribute(this System.Xml.Linq.XElement element, string attributeName)
		{
			System.Xml.Linq.XAttribute retorno = null;

			try
			{
				// Attributes are tried in the root namespace first, then without one; a detached
				// element throws here and falls through to the plain name.
				retorno = element.Attribute(element.Document.Root.Name.Namespace + attributeName);
			}
			catch (Exception) { }

			if (retorno == null)
				retorno = element.Attribute(attributeName);

			return retorno;
		}

		public static bool IsIn(this System.Xml.Linq.XName source, params string[] list)
		{
			return source.IsIn(list.Select(item => source.Namespace + item).ToArray());
		}

		/// <summary>
		/// Adiciona um namespace no elemento informado e seus filhos.
		/// </summary>
		public static void SetDefaultXmlNamespace(this System.Xml.Linq.XElement element, System.Xml.Linq.XNamespace xmlns)
		{
			// Only elements without a namespace are renamed; elements that already have one keep
			// it.
			if (element.Name.NamespaceName == string.Empty)
				element.Name = xmlns + element.Name.LocalName;

			foreach (var child in element.Elements())
				child.SetDefaultXmlNamespace(xmlns);
		}

		/// <summary>
		/// Lê o elemento XML como uma string.
		/// </summary>
		public static string GetInnerXml(this System.Xml.Linq.XElement element)
		{
			if (element == null)
				return String.Empty;

			var reader = element.CreateReader();
			reader.MoveToContent();
			return reader.ReadInnerXml();
		}

		/// <summary>
		/// Remove todos os namespaces do elemento XML informado.
		/// </summary>
		public static System.Xml.Linq.XElement RemoveAllNamespaces(this System.Xml.Linq.XElement xmlDocument)
		{
			// Leaf elements keep their value and attributes; elements with children are rebuilt
			// from their children and their attributes other than namespace declarations, so
			// only their text is dropped.
			if (!xmlDocument.HasElements)
			{
				var xElement = new System.Xml.Linq.XElement(xmlDocument.Name.LocalName);
				xElement.Value = xmlDocument.Value;

				foreach (var attribute in xmlDocument.Attributes())
					xElement.Add(attribute);

				return xElement;
			}

			return new System.Xml.Linq.XElement(xmlDocument.Name.LocalName, xmlDocument.Attributes().Where(a => !a.IsNamespaceDeclaration), xmlDocument.Elements().Select(RemoveAllNamespaces));
		}

		/// <summary>
		/// Verifica a existência de um elemento no XML a partir do elemento informado.
		/// </summary>
		public static bool ElementExists(this System.Xml.Linq.XDocument document, string elementName)
		{
			return FindElement(document, elementName) != null;
		}

		/// <summary>
		/// Transforma uma data no fim do dia, mínimo ás 23h59m59s.
		/// </summary>
		public static DateTime ToEndOfDay(this DateTime date)
		{
			// The result has seconds precision, so times after 23:59:59 in the last second still
			// fall past it.
			return new DateTime(date.Year, date.Month, date.Day, 23, 59, 59);
		}

		/// <summary>
		/// Transforma uma data em string vazia se ela for a menor data possível que corresponderia a uma data nula.
		/// </summary>
		public static string ToEmptyIfMinDate(this DateTime date, string format)
		{
			string retorno = string.Empty;

			if (date != DateTime.MinValue)
				retorno = date.ToString(format);

			return retorno;
		}

		/// <summary>
		/// Verifica se uma data está entre duas como período de exclusão.
		/// </summary>
		public static bool Between(this DateTime date, DateTime startDate, DateTime endDate)
		{
			// Both ends are exclusive: a date equal to startDate or endDate returns false.
			return date > startDate && date < endDate;
		}

		public static object GetComplexPropertyValue(this PropertyInfo property, string path, object instance)
		{
			// The path starts with the name of the property itself, e.g. "Cliente.Endereco.Cidade"
			// on the Cliente property; each step drops one segment, and a null value or an unknown
			// name yields null.
			var exSplit = path.Split(new[] { '.'}, StringSplitOptions.RemoveEmptyEntries);
			var valueOf = property.GetValue(instance, null);

			if (valueOf == null)
				return null;

			var type = valueOf.GetType();
			var propertyInfo = type.GetProperty(exSplit[1]);

			if (propertyInfo == null)
				return null;
			
			if (exSplit.Length == 2)
			{
				return propertyInfo.GetValue(valueOf, null);
			}
			else
			{
				return GetComplexPropertyValue(propertyInfo, String.Join(".", exSplit.Skip(1)), valueOf);
			}
		}

		public static object ParseExpression(this MemberExpression expression, object instance)
		{
			object result = null;
			var type = instance.GetType();

			if (!IsRootedInParameter(expression))
			{
				result = Expression.Lambda(expression).Compile().DynamicInvoke();
			}
			else if (!(expression.Expression is ParameterExpression))
			{
				// Text such as "x.A.B" becomes "A.B"; A is read from the instance and the rest is
				// followed from there.
				var exSplit = expression.ToString().Split('.').Skip(1).ToArray();

				result = type.GetProperty(exSplit.First())
							 .GetComplexPropertyValue(
							 String.Join(".", exSplit),
							 instance);
			}
			else
			{
				result = type.GetProperty(expression.Member.Name).GetValue(instance, null);
			}

			return result;
		}

		private static bool IsRootedInParameter(Expression expression)
		{
			while (expression is MemberExpression)
				expression = ((MemberExpression)expression).Expression;

			return expression is ParameterExpression;
		}

		public static object ParseExpression(this MethodCallExpression expression, object instance)
		{
			object result = null;
			var arguments = new List<Expression>();

			for (int i = 0; i < expression.Arguments.Count; i++)
			{
				var argument = expression.Arguments[i];

				if (argument is MemberExpression)
				{
					arguments.Add(Expression.Constant(
						ParseExpression(argument as MemberExpression, instance)));
				}
				else if (argument is MethodCallExpression)
				{
					arguments.Add(Expression.Constant(
						ParseExpression(argument as MethodCallExpression, instance)));
				}
				else if (argument is ParameterExpression)
				{
					arguments.Add(Expression.Constant(instance, argument.Type));
				}
				else if (argument is UnaryExpression && ((UnaryExpression)argument).Operand is MemberExpression)
				{
					var unary = (UnaryExpression)argument;
					arguments.Add(unary.Update(Expression.Constant(
						ParseExpression(unary.Operand as MemberExpression, instance), unary.Operand.Type)));
				}
				else
				{
					arguments.Add(argument);
				}
			}

			// Only a member-expression target is replaced by its value; a static call has no
			// target and is left as is.
			var obj = expression.Object;

			if (obj is MemberExpression)
			{
				obj = Expression.Constant(
					ParseExpression(obj as MemberExpression, instance));
			}

			expression = expression.Update(obj, arguments);
			var lambdaExpression = Expression.Lambda(expression);
			var execution = lambdaExpression.Compile().DynamicInvoke();

			result = execution;

			return result;
		}

		public static bool IsTypeOf(this object entity, object other)
		{
			// A proxy's runtime type is a generated subclass, so for NHibernate proxies the
			// persistent class is used instead of the proxy's own type.
			if (entity is INHibernateProxy)
			{
				var lazyInitializer = (entity as INHibernateProxy).HibernateLazyInitializer;
				var proxyType = lazyInitializer.PersistentClass;

				if (proxyType.IsAbstract
					|| proxyType.GetNestedTypes().Length > 0)
				{
					// These compare the persistent class with other's runtime type.
					return (NHibernateUtil.GetClass(entity) == other.GetType());
				}
				else
				{
					return (lazyInitializer.PersistentClass == other.GetType());
				}
			}
			else
			{
				return (entity.GetType() == other.GetType());
			}
		}

		public static bool IsTypeOfAny(this object entity, object[] others)
		{
			if (entity is INHibernateProxy)
			{
				foreach (var other in others)
				{
					var lazyInitializer = (entity as INHibernateProxy).HibernateLazyInitializer;
					var proxyType = lazyInitializer.PersistentClass;

					if (proxyType.IsAbstract
						|| proxyType.GetNestedTypes().Length > 0)
					{
						if (NHibernateUtil.GetClass(entity) == other.GetType())
							return true;
					}
					else
					{
						if (lazyInitializer.PersistentClass == other.GetType())
							return true;
					}
				}
			}
			else
			{
				return others.Any(other => entity.GetType() == other.GetType());
			}

			return false;
		}

		public static IEnumerable<T> DequeueChunk<T>(this Queue<T> queue, int chunkSize)
		{
			var list = new List<T>();

			for (int i = 0; i < chunkSize && queue.Count > 0; i++)
			{
				T element = queue.Dequeue();
				list.Add(element);
			}

			return list;
		}

		public static void EnqueueOnTop<T>(this Queue<T> queue, T element)
		{
			// Queue has no push-to-front, so its contents are copied out, the new item is enqueued
			// first and the old items follow in their original order; this costs O(n).
			T[] items = queue.ToArray();
			queue.Clear();
			queue.Enqueue(element);
			items.ForEach(item => queue.Enqueue(item));
		}

		public static void EnqueueOnTop<T>(this Queue<T> queue, IEnumerable<T> elements)
		{
			T[] items = queue.ToArray();
			queue.Clear();
			// The given elements keep their own order ahead of all items that were already queued.
			elements.ForEach(x => queue.Enqueue(x));
			items.ForEach(item => queue.Enqueue(item));
		}
	}
}
