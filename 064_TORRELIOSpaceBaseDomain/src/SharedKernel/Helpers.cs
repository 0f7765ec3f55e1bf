using System;

namespace TORRELIO.Space.Base.Domain.SharedKernel;

public static class Helpers
{
    /// <summary>
    /// Never assigned, so it keeps the default of its type.
    /// </summary>
    public static readonly NoneType None;
    private static readonly Unit unit = default;

    /// <summary>
    /// Converte uma função de dois parâmetros (TA, TB) → TResult 
    /// em uma versão curried: TA → (TB → TResult).
    /// Cada chamada consome um parâmetro e retorna uma nova função
    /// até que todos os argumentos sejam fornecidos.
    /// 
    /// Exemplo:
    /// Func&lt;int, int, int&gt; soma = (a, b) => a + b;
    /// Func&lt;int, Func&lt;int, int&gt;&gt; somaCurried = soma.Curry();
    /// int resultado = somaCurried(5)(3); // 8
    /// </summary>
    /// <typeparam name="TA">Tipo do primeiro parâmetro.</typeparam>
    /// <typeparam name="TB">Tipo do segundo parâmetro.</typeparam>
    /// <typeparam name="TResult">Tipo do valor de retorno.</typeparam>
    /// <param name="func">Função original de dois parâmetros.</param>
    /// <returns>Função curried equivalente.</returns>
    public static Func<TA, Func<TB, TResult>> Curry<TA, TB, TResult>(this Func<TA, TB, TResult> func)
    {
        return a => b => func(a, b);
    }

    /// <summary>
    /// Converte uma função de três parâmetros em uma cadeia de funções
    /// que consomem um parâmetro por vez (estilo curried).
    /// A aplicação parcial retorna funções até que o último parâmetro
    /// seja fornecido, executando a função original nesse ponto.
    /// </summary>
    /// <typeparam name="TA">Tipo do primeiro parâmetro.</typeparam>
    /// <typeparam name="TB">Tipo do segundo parâmetro.</typeparam>
    /// <typeparam name="TC">Tipo do terceiro parâmetro.</typeparam>
    /// <typeparam name="TResult">Tipo do valor de retorno.</typeparam>
    /// <param name="func">Função original de três parâmetros que será convertida.</param>
    /// <returns>Função curried equivalente à original.</returns>
    public static Func<TA, Func<TB, Func<TC, TResult>>> Curry<TA, TB, TC, TResult>(this Func<TA, TB, TC, TResult> func)
    {
        return a => b => c => func(a, b, c);
    }

    public static Option<T> Some<T>(T value)
        => Option.Of(value);

    public static Unit Unit() => unit;

    /// <summary>
    /// Adapts an Action to a Func returning Unit, so side effects fit APIs that expect a return
    /// value.
    /// </summary>
    public static Func<T, Unit> ToFunc<T>(Action<T> action) =>
        (o) =>
        {
            action(o);
            return Unit();
        };

    public static Func<Unit> ToFunc(Action action) =>
        () =>
        {
            action();
            return Unit();
        };
}
