using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

namespace TORRELIO.Space.Base.Extensions
{
    /// <summary>
    /// Classe para encontrar aninhamento de tags.
    /// </summary>
    public static class XDocumentExtensions
    {
        /// <summary>
        /// Never assigned or read by any member of this class; it stays null.
        /// </summary>
        public static object StringBuffer { get; private set; }

        /// <summary>
        /// Localiza um elemento por nome nos descentes da Tag informada.
        /// </summary>
        /// <param name="container">Container que será pesquisado.</param>
        /// <param name="nomeLocal">Nome da Tag a ser pesquisada.</param>
        /// <returns>Retorna um elemento XElement da tag informada.</returns>
        public static XElement EncontrarElementoPorNome(this XContainer container, string nomeLocal)
        {
            // Matches on local name only, so a tag in any namespace qualifies; returns the first
            // match in document order, or null when none exists.
            return container.Descendants()
                             .FirstOrDefault(p => p.Name.LocalName == nomeLocal);
        }

        /// <summary>
        /// Localiza um elemento por nome nos descentes da tag informada.
        /// </summary>
        /// <param name="container">Container que será pesquisado.</param>
        /// <param name="busca">Método anônimo expecificando o filtro da busca.</param>
        /// <returns>Retorna um elemento XElement da tag informada.</returns>
        public static XElement EncontrarElementoPorNome(this XContainer container, Func<XElement, bool> busca)
        {
            // The filter runs over every descendant in document order and the first one it accepts
            // wins; null when it accepts none.
            return container.Descendants()
                             .FirstOrDefault(p => busca(p));
        }

        /// <summary>
        /// Localiza um elemento por nome utilizando um filtro customizado para pesquisa da tag descendente.
        /// Caso seja filho direto, acaba sendo realizado o filtro de tag pai.Tag --> Tag.
        /// </summary>
        /// <param name="container">Container que será pesquisado.</param>
        /// <param name="nomeLocal">Nome da Tag a ser pesquisada.</param>
        /// <param name="stringDeComparacao">Tipo de comparação da tag.</param>
        /// <returns></returns>
        public static XElement EncontrarElementoPorNome(this XContainer container, string nomeLocal, StringComparison stringDeComparacao)
        {
            // Same search as the plain name overload, but the comparison rule is chosen by the
            // caller, e.g. OrdinalIgnoreCase to match "infNFe" against "INFNFE".
            return container.Descendants()
                             .Where(p => String.Equals(p.Name.LocalName, nomeLocal, stringDeComparacao))
                             .FirstOrDefault();
        }

        /// <summary>
        /// Localiza um elemento por nome nos descentes da Tag informada.
        /// </summary>
        /// <param name="container">Container que será pesquisado.</param>
        /// <param name="nomeLocal">Nome da Tag a ser pesquisada.</param>
        /// <returns>Retorna um enumerável de elementos XElement da tag informada.</returns>
        public static IEnumerable<XElement> EncontrarElementosPorNome(this XContainer container, string nomeLocal)
        {
            // Lazily evaluated: the document is searched each time the result is enumerated, so
            // removing found elements while enumerating it needs a ToList first.
            return container.Descendants()
                             .Where(p => p.Name.LocalName == nomeLocal);
        }

        /// <summary>
        /// Localiza um elemento por um nome de tag irmã informado.
        /// </summary>
        /// <param name="container">Container que será pesquisado.</param>
        /// <param name="nomeLocal">Nome do elemento irmão a ser pesquisado.</param>
        /// <returns>Retorna um elemento XElement da tag irmã de nome igual a nomeLocal informado.</returns>
        public static IEnumerable<XElement> EncontrarElementosIrmãosPorNome(this XContainer container, string nomeLocal)
        {
            // Only direct children of the container are looked at, not deeper descendants, matched
            // by local name.
            return container.Elements().Where(p => p.Name.LocalName == nomeLocal);
        }

        /// <summary>
        /// Localiza um atributo a partir do nome do atributo.
        /// </summary>
        /// <param name="elemento">Elemento que contém o atriburo.</param>
        /// <param name="nomeLocal">Nome do atributo.</param>
        /// <returns>Retorna um XAttribute contendo o elemento do Atributo pesquisado.</returns>
        public static XAttribute EncontrarAtributoPorNome(this XElement elemento, string nomeLocal)
        {
            // Namespace declarations are attributes too, so a name such as "xmlns" can match here.
            return elemento.Attributes()
                            .FirstOrDefault(p => p.Name.LocalName == nomeLocal);
        }

        /// <summary>
        /// Reads the element text as T using invariant culture, so "1.5" parses as one and a half
        /// whatever the machine locale.
        /// </summary>
        public static T ValorOuPadrao<T>(this XElement elemento)
        {
            // A missing element or blank text gives default(T), e.g. 0 for int, instead of an
            // error.
            if (elemento == null || String.IsNullOrWhiteSpace(elemento.Value))
                return default(T);

            try
            {
                return (T)Convert.ChangeType(elemento.Value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // Any conversion failure also yields default(T), so "abc" read as int gives 0, the
                // same as an empty tag.
                return default(T);
            }
        }

        /// <summary>
        /// Obtém uma string formatada a partir de um XContainer recebido.
        /// </summary>
        /// <param name="container">Container para obter o XML formatado.</param>
        /// <returns>String formatada do XML do obeto XContainer.</returns>
        public static string NormalizarParaUmaStringXml(this XContainer container)
        {
            var resultado = new StringBuilder();

            // The writer must be disposed before reading the builder; disposing flushes the
            // buffered output.
            using (var escritor = XmlWriter.Create(resultado))
            {
                container.WriteTo(escritor);
            }

            return resultado.ToString();
        }


        /// <summary>
        /// Remove a tag do documento informado.
        /// </summary>
        /// <param name="documento">Documento XDocument de onde ocorrerá a remoção.</param>
        /// <param name="nomeTag">Nome da tag a ser removida.</param>
        public static void RemoverTag(this XDocument documento, string nomeTag)
        {
            // A null document or a missing tag leaves nothing to remove and nothing happens; only
            // the first matching tag is removed.
            documento?.EncontrarElementoPorNome(nomeTag)?.Remove();
        }

        /// <summary>
        /// Altera o valor de uma tag a partir do nome da mesma.
        /// </summary>
        /// <param name="documento">Documento XDocument de onde será alterada a tag.</param>
        /// <param name="nomeTag">Nome da tag para ser alterada.</param>
        /// <param name="valor">Valor que será alterado na tag.</param>
        /// <param name="ignorarElementoNaoEncontrado">Caso seja true, não ocorrerá erros em caso
        /// do elemento que será alterado não seja encontrado.</param>
        public static void AlterarValorTag(this XDocument documento, string nomeTag, string valor, bool ignorarElementoNaoEncontrado = false)
        {
            // A null value becomes an empty string, which empties the tag's text.
            valor = valor ?? string.Empty;

            // When true, a null document or missing tag is skipped quietly; otherwise either case
            // throws a NullReferenceException.
            if (ignorarElementoNaoEncontrado)
            {
                if (documento != null)
                    documento.EncontrarElementoPorNome(nomeTag)?.SetValue(valor);
            }
            else
                documento.EncontrarElementoPorNome(nomeTag).SetValue(valor);
        }

        /// <summary>
        /// Altera o valor de uma tag a partir do nome da mesma.
        /// </summary>
        /// <param name="elemento">Elemento XElement de onde ocorrerá a alteração.</param>
        /// <param name="nomeTag">Nome da tag que será alterada.</param>
        /// <param name="valor">Valor que será alterado na tag.</param>
        /// <param name="ignorarElementoNaoEncontrado">Caso seja true, não ocorrerá erros em caso
        /// do elemento que será alterado não seja encontrado.</param>
        public static void AlterarValorTag(this XElement elemento, string nomeTag, string valor, bool ignorarElementoNaoEncontrado = false)
        {
            // Same rules as the document overload; the search covers only the descendants of this
            // element, not the element itself.
            valor = valor ?? string.Empty;

            if (ignorarElementoNaoEncontrado)
            {
                if (elemento != null)
                    elemento.EncontrarElementoPorNome(nomeTag)?.SetValue(valor);
            }
            else
                elemento.EncontrarElementoPorNome(nomeTag)
                        .SetValue(valor);
        }

        /// <summary>
        /// Altera o valor de um atributo a partir do nome da tag na qual o mesmo está inserido.
        /// </summary>
        /// <param name="documento">Documento XDocument de onde ocorrerá a alteração.</param>
        /// <param name="nomeTag">Nome da tag que contém o atributo que será alterado.</param>
        /// <param name="nomeAtributo">Nome do atributo que terá seu valor alterado.</param>
        /// <param name="valor">Novo valor que será atribuído ao atributo</param>
        /// <param name="ignorarElementoNaoEncontrado">Caso seja true, não ocorrerá erros em caso
        /// do elemento que será alterado não seja encontrado.</param>
        public static void AlterarValorAtributo(this XDocument documento, string nomeTag, string nomeAtributo, string valor,
                                                bool ignorarElementoNaoEncontrado = false)
        {
            // Missing document, tag or attribute is skipped only when the flag is true; the
            // attribute is never created when absent.
            valor = valor ?? string.Empty;

            if (ignorarElementoNaoEncontrado)
            {
                if (documento == null)
                    return;

                XElement tag = documento.EncontrarElementoPorNome(nomeTag);

                if (tag == null)
                    return;

                tag.EncontrarAtributoPorNome(nomeAtributo)?.SetValue(valor);
            }
            else
            {
                // Any missing step in this chain throws a NullReferenceException.
                documento.EncontrarElementoPorNome(nomeTag)
                             .EncontrarAtributoPorNome(nomeAtributo)
                             .SetValue(valor);
            }
        }

        /// <summary>
        /// Adiciona um elemento filho dentro de uma tag no caso a tag informada.
        /// </summary>
        /// <param name="documento">Documento XDocument de onde ocorrerá a alteração.</param>
        /// <param name="nomeTag">Nome da tag que será alterada.</param>
        /// <param name="nomeFilho">Nome do novo filho que será criado dentro da The Tag.</param>
        ///  /// <param name="valorFilho">valor do novo elemento.</param>
        public static void AdicionaElementoFilho(this XDocument documento, string nomeTag, string nomeFilho, string valorFilho)
        {
            XElement elementoPai = documento.EncontrarElementoPorNome(nomeTag);
            // The new child takes the root's default namespace so it serializes without an empty
            // xmlns="" declaration inside a namespaced document.
            XElement novoElemento = new XElement(documento.Root.GetDefaultNamespace() + nomeFilho);
            novoElemento.SetValue(valorFilho);
            elementoPai.Add(novoElemento);
        }

        ///<summary>   
        /// Remove todos elementos descendentes da tag informada.
        ///</summary>   
        /// <param name="documento">Documento XDocument de onde ocorrerá a alteração.</param>
        ///<param name="nomeTag">Nome da tag que será removida.</param>   
        public static void RemoveTodosElementosFilhos(this XDocument documento, string nomeTag)
        {
            XElement elementoPai = documento.EncontrarElementoPorNome(nomeTag);
            // Copying to a list first is needed because removing nodes while enumerating the live
            // DescendantNodes sequence would break the enumeration.
            elementoPai.DescendantNodes().ToList().ForEach(a => a.Remove());
        }

        ///<summary>   
        /// Recebe uma tag de um elemento pai, e verifica se já existe um filho com o mesmo nome.
        /// Se já existir, atualiza o valor, caso contrário, cria esse filho e seta valor.
        ///</summary>   
        ///<param name="elementoPai">Elemento XElement pai.</param>   
        ///<param name="nomeElemento">Nome do elemento que será criado.</param>   
        ///<param name="valorElemento">Valor do novo elemento.</param>   
        public static void AdicionarOuAtualizarElemento(this XElement elementoPai, string nomeElemento, string valorElemento)
        {
            // ElementoExiste searches all descendants, not only direct children, so a deeper tag
            // of that name gets updated instead of a new child being added.
            if (elementoPai.ElementoExiste(nomeElemento))
                elementoPai.AlterarValorTag(nomeElemento, valorElemento);
            else
                elementoPai.AdicionarElementoFilho(nomeElemento, valorElemento);
        }

        ///<summary>   
        /// Adiciona um novo Elemento Filho.   
        ///</summary>   
        ///<param name="elementoPai">Elemento XElement pai.</param>   
        ///<param name="nomeNovoElemento">Nome do novo Elemento Filho.</param>   
        ///<param name="valorNovoElemento">Valor para o Novo Elemento.</param>   
        public static void AdicionarElementoFilho(this XElement elementoPai, string nomeNovoElemento, string valorNovoElemento)
        {
            // Needs the element to belong to a document with a root; a detached element throws
            // here.
            elementoPai.Add(new XElement(XName.Get(nomeNovoElemento, elementoPai.Document.Root.GetDefaultNamespace().NamespaceName), valorNovoElemento));
        }

        /// <summary>   
        /// Valida se um elemento existe na coleção de filhos.   
        /// </summary>   
        /// <param name="container">Container que será pesquisado.</param>   
        /// <param name="nomeElemento">Nome do Elemento que será validado.</param>   
        /// <returns></returns>   
        public static bool ElementoExiste(this XContainer container, string nomeElemento)
        {
            // Compares local names only, at any depth below the container.
            return container.Descendants().Any(p => p.Name.LocalName == nomeElemento);
        }
    }
}
