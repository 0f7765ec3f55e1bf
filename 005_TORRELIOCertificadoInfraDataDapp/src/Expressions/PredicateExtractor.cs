using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel.DataAnnotations.Schema;
using TORRELIO.Space.Base.Logs;

namespace TORRELIO.Certificado.Infra.Data.Dapper.Expressions;

/// <summary>
/// Extrai informações de predicados (Where clauses) de expressões Lambda
/// de forma isolada e testável.
/// </summary>
public class PredicateExtractor
{
    /// <summary>
    /// Tenta extrair um predicado simples de uma expressão lambda.
    /// </summary>
    public PredicateResult TentarExtrairPredicado<TVo, TDataModel>(
        Expression<Func<TVo, bool>> predicate,
        ISpaceLog? logger = null)
    {
        // Any exception while walking the tree is logged (when a logger is given) and turns into a
        // null result, so callers must treat null as "no usable predicate", not as "match all".
        try
        {
            // Unwrap CONVERT
            var body = predicate.Body;
            // Boxed or nullable comparisons wrap the body in Convert nodes; peeling them lets the
            // top node be matched as AndAlso/OrElse or a comparison.
            while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
            {
                body = ((UnaryExpression)body).Operand;
            }

            var result = new PredicateResult();
            
            // Extrai condições recursivamente (suporta AND/OR)
            ExtrairCondicoesRecursivamente(body, result, typeof(TVo), typeof(TDataModel));

            // A tree that yielded no supported condition returns null rather than an empty result,
            // despite the non-nullable return type.
            return result.Conditions.Count > 0 ? result : null;
        }
        catch (Exception ex)
        {
            if (logger != null)
            {
                logger.Erro($"Falha ao extrair predicado: {ex.Message}");
            }
            return null;
        }
    }

    /// <summary>
    /// Extrai condições recursivamente da árvore de expressão.
    /// </summary>
    private void ExtrairCondicoesRecursivamente(
        Expression expression,
        PredicateResult result,
        Type voType,
        Type dataModelType)
    {
        // Caso base: AND e OR
        if (expression is BinaryExpression binaryExpr)
        {
            if (binaryExpr.NodeType == ExpressionType.AndAlso || binaryExpr.NodeType == ExpressionType.OrElse)
            {
                // Only one operator is kept for the whole result, so a tree that mixes AND and OR,
                // such as a && (b || c), is not extracted and the caller filters in memory.
                var logicalOperator = binaryExpr.NodeType == ExpressionType.AndAlso ? "AND" : "OR";
                if (result.LogicalOperator != null && result.LogicalOperator != logicalOperator)
                    throw new NotSupportedException("Predicado mistura AND e OR.");
                result.LogicalOperator = logicalOperator;
                ExtrairCondicoesRecursivamente(binaryExpr.Left, result, voType, dataModelType);
                ExtrairCondicoesRecursivamente(binaryExpr.Right, result, voType, dataModelType);
                return;
            }

            // Caso base: Comparações simples (==, >, <, etc)
            if (IsOperadorComparacaoSuportado(binaryExpr.NodeType))
            {
                // Comparisons whose sides cannot be resolved to a member and a value are dropped
                // silently, which widens the resulting filter.
                var condicao = ExtrairCondicaoSimples(binaryExpr, voType, dataModelType);
                if (condicao != null)
                {
                    result.Conditions.Add(condicao);
                }
                return;
            }
        }

        // Caso: Property como predicado (ex.: x => x.IsDeleted)
        if (expression is MemberExpression propertyExpr && propertyExpr.Type == typeof(bool))
        {
            var memberExpr = ObterMemberExpressionRaiz(propertyExpr, voType);
            if (memberExpr != null)
            {
                // The column comes from the data model property with the same name as the
                // view-object member; without a Column attribute the member name itself is used.
                var propertyInfo = dataModelType.GetProperty(memberExpr.Member.Name);
                var columnName = (propertyInfo?.GetCustomAttributes(typeof(ColumnAttribute), false)
                    .FirstOrDefault() as ColumnAttribute)?.Name ?? memberExpr.Member.Name;

                var condicao = new PredicateInfo
                {
                    ColumnName = columnName,
                    Value = true,
                    Operator = "="
                };

                result.Conditions.Add(condicao);
            }
            return;
        }

        // Caso: Unary NOT (ex.: x => !x.IsActive)
        if (expression is UnaryExpression unaryExpr && unaryExpr.NodeType == ExpressionType.Not)
        {
            // Only a negated bool member is handled; any other operand of Not yields no condition.
            if (unaryExpr.Operand is MemberExpression notMember && notMember.Type == typeof(bool))
            {
                var memberExpr = ObterMemberExpressionRaiz(notMember, voType);
                if (memberExpr != null)
                {
                    var propertyInfo = dataModelType.GetProperty(memberExpr.Member.Name);
                    var columnName = (propertyInfo?.GetCustomAttributes(typeof(ColumnAttribute), false)
                        .FirstOrDefault() as ColumnAttribute)?.Name ?? memberExpr.Member.Name;

                    var condicao = new PredicateInfo
                    {
                        ColumnName = columnName,
                        Value = false,
                        Operator = "="
                    };

                    result.Conditions.Add(condicao);
                }
            }
            return;
        }
    }

    /// <summary>
    /// Extrai uma condição simples de um BinaryExpression (==, >, <, etc).
    /// </summary>
    private PredicateInfo? ExtrairCondicaoSimples(
        BinaryExpression binary,
        Type voType,
        Type dataModelType)
    {
        MemberExpression? propertyExpr = null;
        ConstantExpression? constantExpr = null;

        // Tenta identificar qual lado é a propriedade e qual é a constante
        if (binary.Left is MemberExpression leftMember)
        {
            propertyExpr = leftMember;
            // The member is looked for on the left first, so x.A == y.B takes x.A as the column
            // and evaluates y.B as the value, even if y.B is the parameter's member.
            constantExpr = ExtrairValorConstante(binary.Right);
        }
        else if (binary.Right is MemberExpression rightMember)
        {
            propertyExpr = rightMember;
            constantExpr = ExtrairValorConstante(binary.Left);
        }

        if (propertyExpr != null && constantExpr != null)
        {
            // Encontra o nome da coluna na DataModel
            var memberExpr = ObterMemberExpressionRaiz(propertyExpr, voType);
            if (memberExpr != null)
            {
                var propertyInfo = dataModelType.GetProperty(memberExpr.Member.Name);
                var columnName = (propertyInfo?.GetCustomAttributes(typeof(ColumnAttribute), false)
                    .FirstOrDefault() as ColumnAttribute)?.Name ?? memberExpr.Member.Name;

                return new PredicateInfo
                {
                    ColumnName = columnName,
                    Value = constantExpr.Value,
                    Operator = ObterOperadorSql(binary.NodeType)
                };
            }
        }

        return null;
    }

    /// <summary>
    /// Obtém o MemberExpression raiz (mais próximo do parâmetro).
    /// Trata casos como: x => x.CnpjEmpresa.CnpjEmpresaBase
    /// </summary>
    private MemberExpression? ObterMemberExpressionRaiz(MemberExpression memberExpr, Type voType)
    {
        var current = memberExpr;
        MemberExpression? parent = null;

        while (current != null)
        {
            if (current.Expression is ParameterExpression param && param.Type == voType)
            {
                return current;
            }

            // Walks from the outermost member towards the lambda parameter. For
            // x.CnpjEmpresa.CnpjEmpresaBase this returns CnpjEmpresa, the member applied directly
            // to x.
            if (!(current.Expression is MemberExpression nextMember))
            {
                break;
            }
            parent = current;
            current = nextMember;
        }

        // When the chain does not end at a parameter of the view-object type (a captured variable,
        // a static member), this returns the member one step below the root, or null for a
        // single-level access.
        return parent;
    }

    /// <summary>
    /// Verifica se o operador é simples (==, !=, <, >, <=, >=).
    /// </summary>
    private bool IsOperadorComparacaoSuportado(ExpressionType nodeType)
    {
        return nodeType == ExpressionType.Equal ||
               nodeType == ExpressionType.NotEqual ||
               nodeType == ExpressionType.LessThan ||
               nodeType == ExpressionType.LessThanOrEqual ||
               nodeType == ExpressionType.GreaterThan ||
               nodeType == ExpressionType.GreaterThanOrEqual;
    }

    /// <summary>
    /// Mapeia ExpressionType para operador SQL.
    /// </summary>
    private string ObterOperadorSql(ExpressionType nodeType)
    {
        return nodeType switch
        {
            ExpressionType.Equal => "=",
            ExpressionType.NotEqual => "!=",
            ExpressionType.LessThan => "<",
            ExpressionType.LessThanOrEqual => "<=",
            ExpressionType.GreaterThan => ">",
            ExpressionType.GreaterThanOrEqual => ">=",
            _ => "="
        };
    }

    /// <summary>
    /// Extrai o valor constante de uma expressão (ConstantExpression, MemberExpression, etc).
    /// </summary>
    public ConstantExpression? ExtrairValorConstante(Expression expression)
    {
        try
        {
            // Unwrap CONVERT
            while (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked)
            {
                expression = ((UnaryExpression)expression).Operand;
            }

            if (expression is ConstantExpression constant)
            {
                return constant;
            }

            if (expression is MemberExpression memberExpr)
            {
                // Variável local ou propriedade
                return Expression.Constant(ExtrairValorDeMembro(memberExpr));
            }

            // Fallback: compila e executa
            return Expression.Constant(
                Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()());
        }
        catch
        {
            // Failure to evaluate (for example a member that throws) is swallowed and the
            // comparison is skipped.
            return null;
        }
    }

    /// <summary>
    /// Extrai valor de um MemberExpression.
    /// </summary>
    public object? ExtrairValorDeMembro(MemberExpression memberExpression)
    {
        return Expression.Lambda<Func<object>>(Expression.Convert(memberExpression, typeof(object))).Compile()();
    }

    /// <summary>
    /// Resultado da extração de predicado.
    /// </summary>
    public class PredicateResult
    {
        public List<PredicateInfo> Conditions { get; set; } = new();
        public string? LogicalOperator { get; set; } // "AND" ou "OR"
    }

    /// <summary>
    /// Informações de uma condição extraída.
    /// </summary>
    public class PredicateInfo
    {
        public string ColumnName { get; set; }
        public object? Value { get; set; }
        public string Operator { get; set; } = "=";
    }
}
