using TORRELIO.Space.Base.Logs;
using System.Dynamic;

namespace TORRELIO.Certificado.Infra.Data.Dapper.Expressions;

/// <summary>
/// Constrói cláusulas SQL parametrizadas a partir de resultado de PredicateExtractor.
/// </summary>
public class SqlQueryBuilder
{
    /// <summary>
    /// Constrói SQL com WHERE clause a partir de um PredicateResult.
    /// </summary>
    public static SqlQueryResult BuildWhereClause(
        string baseSql,
        PredicateExtractor.PredicateResult predicateResult,
        ISpaceLog? logger = null)
    {
        // With no conditions the base SQL is returned unchanged, so no WHERE is appended.
        if (predicateResult == null || predicateResult.Conditions.Count == 0)
        {
            return new SqlQueryResult
            {
                Sql = baseSql,
                Parameters = null
            };
        }

        var whereClauses = new List<string>();
        var parameterValues = new List<object?>();

        // Constrói as condições WHERE
        for (int i = 0; i < predicateResult.Conditions.Count; i++)
        {
            var condition = predicateResult.Conditions[i];
            
            // Converte bool para 1/0 (Informix usa SMALLINT para bool)
            var paramValue = ConvertToInformixCompatibleValue(condition.Value);

            // Column names are inserted as text; only values go through "?" placeholders, which
            // are bound by position in list order.
            whereClauses.Add($"{condition.ColumnName} {condition.Operator} ?");
            parameterValues.Add(paramValue);
        }

        // Falls back to AND when only a single comparison was extracted and no logical node set
        // the operator.
        var logicalOp = predicateResult.LogicalOperator ?? "AND";
        var whereClause = string.Join($" {logicalOp} ", whereClauses);
        var fullSql = $"{baseSql} WHERE {whereClause}";

        // Cria objeto com os valores dos parâmetros POSICIONAIS
        // Dapper com Informix usa posicionamento sequencial
        var paramsObj = CreateParametersObject(parameterValues);

        return new SqlQueryResult
        {
            Sql = fullSql,
            Parameters = paramsObj
        };
    }

    /// <summary>
    /// Converte valores para formato compatível com Informix.
    /// bool -> SMALLINT (1/0), Guid -> string, etc.
    /// </summary>
    private static object? ConvertToInformixCompatibleValue(object? value)
    {
        if (value == null)
            return null;

        // bool -> SMALLINT (1 ou 0)
        if (value is bool bVal)
            return bVal ? 1 : 0;

        // Guid -> string
        if (value is Guid guidVal)
            return guidVal.ToString();

        return value;
    }

    /// <summary>
    /// Cria um objeto com parâmetros nomeados de forma sequencial (Value0, Value1, Value2...)
    /// compatível com a expectativa do Informix .NET.
    /// </summary>
    private static object? CreateParametersObject(List<object?> values)
    {
        if (values.Count == 0)
            return null;

        // A single value is wrapped as an object with one Value property; more values go into an
        // ExpandoObject keyed Value0, Value1, and so on, which must keep insertion order for
        // positional binding.
        if (values.Count == 1)
        {
            // Para apenas um parâmetro, retorna objeto anônimo com Value
            return new { Value = values[0] };
        }

        // Para múltiplos, cria um dicionário com nomes: Value0, Value1, etc
        IDictionary<string, object?> paramsDict = new ExpandoObject();
        for (int i = 0; i < values.Count; i++)
        {
            paramsDict[$"Value{i}"] = values[i];
        }
        return paramsDict;
    }

    /// <summary>
    /// Resultado da construção de query SQL.
    /// </summary>
    public class SqlQueryResult
    {
        public string Sql { get; set; }
        public object? Parameters { get; set; }
    }
}
